/*
 * Routes design-standard adoption queries for a Revit document to one lazily created AdoptionCache
 * shared by every caller in the process. Each entry point rejects a null document or element with
 * a fixed fallback: false, null, an empty collection, or the DoriLegacy standard. Only non-null
 * input reaches the service. Results come from that shared instance until ClearCache is called.
 * GetAdoptionMessage builds on GetAdoptionSummary, so it gets the same null handling.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.PluginSettings.Core.Enums;

namespace PelteDex.RenraBex.Functions
{
    public static class DesignStandardAdoptionChecker
    {
        /// <summary>
        /// Created on the first use of AdoptionService and then kept for the life of the process.
        /// This is what lets cached adoption data carry over between calls.
        /// </summary>
        private static IDesignStandardAdoption _adoptionService;

        private static IDesignStandardAdoption AdoptionService
        {
            get
            {
                if (_adoptionService == null)
                {
                    _adoptionService = new AdoptionCache();
                }
                return _adoptionService;
            }
        }

        public static bool HasFamiliesNeedingAdoption(Document document)
        {
            if (document == null)
            {
                return false;
            }
            var summary = AdoptionService.GetAdoptionSummary(document);
            return summary.HasAdoptionRequired;
        }

        /// <summary>
        /// For a null document, returns a summary with the DoriLegacy standard. Every other field
        /// keeps its default value.
        /// </summary>
        public static DesignStandardAdoptionSummary GetAdoptionSummary(Document document)
        {
            if (document == null)
            {
                return new DesignStandardAdoptionSummary { DocumentDesignStandard = DesignStandard.DoriLegacy };
            }
            return AdoptionService.GetAdoptionSummary(document);
        }

        public static Dictionary<ElementId, DesignStandardAdoptionResult> BuildAdoptionMap(Document document)
        {
            if (document == null)
            {
                return new Dictionary<ElementId, DesignStandardAdoptionResult>();
            }
            return AdoptionService.GetAdoptionMap(document);
        }

        public static DesignStandardAdoptionResult CheckFamilySymbol(FamilySymbol familySymbol, Document document)
        {
            if (familySymbol == null || document == null)
            {
                return null;
            }
            return AdoptionService.GetSymbolAdoptionResult(familySymbol, document);
        }

        public static DesignStandardAdoptionResult CheckElement(Element element)
        {
            if (element == null)
            {
                return null;
            }
            return AdoptionService.CheckElementAdoption(element);
        }

        /// <summary>
        /// DoriLegacy is also the fallback standard used by GetAdoptionSummary, so both paths
        /// report the same standard for a null document.
        /// </summary>
        public static DesignStandard GetDocumentDesignStandard(Document document)
        {
            if (document == null)
            {
                return DesignStandard.DoriLegacy;
            }
            return AdoptionService.DetectDesignStandard(document);
        }

        public static List<string> GetFamiliesNeedingAdoption(Document document)
        {
            if (document == null)
            {
                return new List<string>();
            }
            var adoptionMap = AdoptionService.GetAdoptionMap(document);
            // Several element ids can map to the same family and type. For example, two entries
            // for family Dome with type A both yield "Dome-A", and Distinct keeps only one.
            // OrderBy then sorts the names using the default string comparer.
            return adoptionMap.Values.Where(a => a.NeedsAdoption).Select(a => a.FamilyName + "-" + a.FamilySymbolName).Distinct().OrderBy(f => f).ToList();
        }

        /// <summary>
        /// If nothing has been cached yet, calling this still creates the service first and then
        /// clears it.
        /// </summary>
        public static void ClearCache()
        {
            AdoptionService.ClearAdoptionCache();
        }

        public static string GetAdoptionMessage(Document document)
        {
            var summary = GetAdoptionSummary(document);
            // A null document takes the fallback summary from GetAdoptionSummary, so the message
            // is built from that summary's default values.
            if (!summary.HasAdoptionRequired)
            {
                return $"All {summary.TotalProductsChecked} products in current standard {summary.DocumentDesignStandard}.";
            }
            return $"{summary.ProductsNeedingAdoption} of {summary.TotalProductsChecked} products using legacy content. Current standard: {summary.DocumentDesignStandard}. Legacy products found: {summary.LegacyProducts}";
        }
    }
}
