using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.PluginSettings.Core.Enums;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Static helper class for checking design standard adoption status of Axis product families.
    /// </summary>
    public static class DesignStandardAdoptionChecker
    {
        /// <summary>
        /// Created lazily on first use and kept for the process lifetime; the null check is not
        /// locked, so concurrent first calls can each create an instance.
        /// </summary>
        private static IDesignStandardAdoption _service;

        /// <summary>
        /// Gets or creates the adoption service instance.
        /// </summary>
        private static IDesignStandardAdoption GetService()
        {
            if (_service == null)
            {
                _service = new AdoptionCache();
            }
            return _service;
        }

        /// <summary>
        /// Checks if a document has Axis families that need adoption to its current design standard.
        /// </summary>
        /// <param name="document">The Revit document to check.</param>
        /// <returns>True if adoption options should be shown.</returns>
        public static bool HasFamiliesNeedingAdoption(Document document)
        {
            // A null document reports no adoption needed instead of throwing.
            if (document == null)
                return false;

            var summary = GetService().GetAdoptionSummary(document);
            return summary.HasAdoptionRequired;
        }

        /// <summary>
        /// Gets detailed adoption information for a document.
        /// </summary>
        /// <param name="document">The Revit document to check.</param>
        /// <returns>Summary with adoption statistics.</returns>
        public static DesignStandardAdoptionSummary GetAdoptionSummary(Document document)
        {
            if (document == null)
                return new DesignStandardAdoptionSummary { DocumentDesignStandard = DesignStandard.DoriLegacy };

            return GetService().GetAdoptionSummary(document);
        }

        /// <summary>
        /// Builds a map of all Axis family types needing adoption in the document.
        /// </summary>
        /// <param name="document">The Revit document to analyze.</param>
        /// <returns>Dictionary mapping ElementId to adoption result for families needing adoption.</returns>
        public static Dictionary<ElementId, DesignStandardAdoptionResult> BuildAdoptionMap(Document document)
        {
            if (document == null)
                return new Dictionary<ElementId, DesignStandardAdoptionResult>();

            return GetService().GetAllAdoptionResults(document);
        }

        /// <summary>
        /// Quick check to see if a specific family symbol needs adoption.
        /// </summary>
        /// <param name="familySymbol">The family symbol to check.</param>
        /// <param name="document">The document containing the symbol.</param>
        /// <returns>Adoption result if the symbol is an Axis family, null otherwise.</returns>
        public static DesignStandardAdoptionResult CheckFamilySymbol(FamilySymbol familySymbol, Document document)
        {
            if (familySymbol == null || document == null)
                return null;

            return GetService().GetSymbolAdoptionResult(familySymbol, document);
        }

        /// <summary>
        /// Checks if a family symbol needs adoption using an element reference.
        /// </summary>
        /// <param name="element">The element (instance or type) to check.</param>
        /// <returns>Adoption result if the element is an Axis family, null otherwise.</returns>
        public static DesignStandardAdoptionResult CheckElement(Element element)
        {
            if (element == null)
                return null;

            return GetService().GetElementAdoptionResult(element);
        }

        /// <summary>
        /// Gets the design standard for a document.
        /// </summary>
        /// <param name="document">The document to check.</param>
        /// <returns>The design standard of the document.</returns>
        public static DesignStandard GetDocumentDesignStandard(Document document)
        {
            // Same DoriLegacy fallback as GetAdoptionSummary for a null document.
            if (document == null)
                return DesignStandard.DoriLegacy;

            return GetService().DetectDesignStandard(document);
        }

        /// <summary>
        /// Gets the list of family names that need adoption in a document.
        /// </summary>
        /// <param name="document">The document to check.</param>
        /// <returns>List of formatted family names (FamilyName - TypeName).</returns>
        public static List<string> GetFamiliesNeedingAdoption(Document document)
        {
            if (document == null)
                return new List<string>();

            // The map is keyed by ElementId, so several entries can produce the same "Family -
            // Type" text; Distinct collapses them before sorting.
            var adoptionMap = BuildAdoptionMap(document);
            return adoptionMap.Values
                .Where(a => a.NeedsAdoption)
                .Select(a => $"{a.FamilyName} - {a.FamilySymbolName}")
                .Distinct()
                .OrderBy(name => name)
                .ToList();
        }

        /// <summary>
        /// Clears the adoption map cache.
        /// </summary>
        public static void ClearCache()
        {
            // Only affects cached data held by the shared service instance.
            GetService().ClearAdoptionCache();
        }

        /// <summary>
        /// Gets a user-friendly description of the adoption status for display purposes.
        /// </summary>
        /// <param name="document">The document to check.</param>
        /// <returns>Formatted string with adoption status information.</returns>
        public static string GetAdoptionMessage(Document document)
        {
            // Null documents are handled through the summary fallback, giving a message built from
            // that empty summary.
            var summary = GetAdoptionSummary(document);

            if (!summary.HasAdoptionRequired)
            {
                // Example: 12 checked products with no adoption required gives "All 12 Axis
                // products in this document are using the <standard> design standard."
                return $@"All {summary.TotalProductsChecked} Axis products in this document are using the {summary.DocumentDesignStandard} design standard.";
            }

            // The two parts are joined with no space, so "...adopted to X." is followed directly
            // by the legacy count sentence.
            return $@"{summary.ProductsNeedingAdoption} of {summary.TotalProductsChecked} Axis products need to be adopted to {summary.DocumentDesignStandard}." +
                   $@"{summary.LegacyProducts} legacy products require migration.";
        }
    }
}
