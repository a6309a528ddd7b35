#nullable enable

using Autodesk.Revit.DB;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.DoriTagHandler;
using PelteDex.PluginSettings.Core.Enums;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Static helper for Design Standard adoption checking in Product Browser
    /// </summary>
    public static class DesignStandardAdoptionChecker
    {
        /// <summary>
        /// Reference to shared adoption checker instance
        /// </summary>
        private static DesignStandardAdoptionService? s_adoptionChecker;

        /// <summary>
        /// Initialize adoption checker if needed
        /// </summary>
        private static DesignStandardAdoptionService GetAdoptionChecker()
        {
            // The service is created on first use and then shared by every call, so its cache
            // lasts across documents until ClearCache is called.
            if (s_adoptionChecker == null)
            {
                s_adoptionChecker = new DesignStandardAdoptionService();
            }
            return s_adoptionChecker;
        }

        /// <summary>
        /// Checks if the document has any families that need Design Standard adoption
        /// </summary>
        /// <param name="document">The Revit document to check</param>
        /// <returns>True if there are families needing adoption</returns>
        public static bool HasFamiliesNeedingAdoption(Document document)
        {
            // A null document counts as "nothing needs adoption" and no service is created.
            if (document == null)
                return false;

            var summary = GetAdoptionChecker().CheckDocumentAdoptionStatus(document);
            return summary.HasAdoptionRequired;
        }

        /// <summary>
        /// Gets detailed adoption summary for the document
        /// </summary>
        /// <param name="document">The Revit document to check</param>
        /// <returns>Summary of adoption status</returns>
        public static DesignStandardAdoptionSummary GetAdoptionSummary(Document document)
        {
            // A null document produces an empty summary marked DoriLegacy, the same standard
            // GetDocumentDesignStandard returns for null.
            if (document == null)
            {
                return new DesignStandardAdoptionSummary
                {
                    DocumentDesignStandard = DesignStandard.DoriLegacy
                };
            }

            return GetAdoptionChecker().CheckDocumentAdoptionStatus(document);
        }

        /// <summary>
        /// Gets adoption information for specific families in the document
        /// </summary>
        /// <param name="document">The Revit document to check</param>
        /// <returns>Dictionary mapping family type IDs to adoption information</returns>
        public static Dictionary<ElementId, DesignStandardAdoptionResult> BuildAdoptionMap(Document document)
        {
            // Returns an empty map in place of null, so callers can enumerate the result without a
            // check.
            if (document == null)
            {
                return new Dictionary<ElementId, DesignStandardAdoptionResult>();
            }

            return GetAdoptionChecker().BuildAdoptionMap(document);
        }

        /// <summary>
        /// Checks if a specific family type needs adoption in the current document
        /// </summary>
        /// <param name="familySymbol">The family symbol to check</param>
        /// <param name="document">The Revit document context</param>
        /// <returns>Adoption result for the family</returns>
        public static DesignStandardAdoptionResult? CheckFamilySymbol(FamilySymbol familySymbol, Document document)
        {
            // Returns null when either argument is missing; callers must treat null as "not
            // checked", not as "needs no adoption".
            if (familySymbol == null || document == null)
                return null;

            return GetAdoptionChecker().CheckFamilyCategory(familySymbol, document);
        }

        /// <summary>
        /// Checks if a specific element needs adoption in the current document
        /// </summary>
        /// <param name="element">The element to check</param>
        /// <returns>Adoption result for the element</returns>
        public static DesignStandardAdoptionResult? CheckElement(Element element)
        {
            if (element == null)
                return null;

            return GetAdoptionChecker().CheckElementParameters(element);
        }

        /// <summary>
        /// Gets the Design Standard from a document
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <returns>The document's Design Standard</returns>
        public static DesignStandard GetDocumentDesignStandard(Document document)
        {
            // DoriLegacy is the fallback standard when there is no document.
            if (document == null)
                return DesignStandard.DoriLegacy;

            return GetAdoptionChecker().GetDocumentDesignStandard(document);
        }

        /// <summary>
        /// Gets list of families that need adoption
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <returns>List of family names that need adoption</returns>
        public static List<string> GetFamiliesNeedingAdoption(Document document)
        {
            if (document == null)
                return new List<string>();

            // Builds a new map on each call, so the service's cache is all that prevents a
            // repeated full scan.
            var adoptionMap = GetAdoptionChecker().BuildAdoptionMap(document);
            
            // Several map entries can share one family and type name, so Distinct merges them
            // before the sort; for example "Cam: A" appears once even when two type ids give that
            // name.
            return adoptionMap.Values
                .Where(a => a.NeedsAdoption)
                .Select(a => $"{a.FamilyName}: {a.FamilySymbolName}")
                .Distinct()
                .OrderBy(name => name)
                .ToList();
        }

        /// <summary>
        /// Clears the adoption checker cache
        /// Call this if you need to force fresh analysis
        /// </summary>
        public static void ClearCache()
        {
            // This also creates the shared service when it does not yet exist, so calling it first
            // is harmless.
            GetAdoptionChecker().ClearCache();
        }

        /// <summary>
        /// Gets a user-friendly message about adoption status
        /// </summary>
        /// <param name="document">The Revit document to check</param>
        /// <returns>User-friendly adoption status message</returns>
        public static string GetAdoptionMessage(Document document)
        {
            // Also works with a null document and then reports counts from the empty DoriLegacy
            // summary.
            var summary = GetAdoptionSummary(document);
            
            if (!summary.HasAdoptionRequired)
            {
                return $"All {summary.TotalProductsChecked} products are already {summary.DocumentDesignStandard} compatible";
            }

            return $"{summary.ProductsNeedingAdoption} of {summary.TotalProductsChecked} products need adoption. " +
                   $"In {summary.DocumentDesignStandard} document: " + $"Legacy products: {summary.LegacyProducts}";
        }
    }
}
