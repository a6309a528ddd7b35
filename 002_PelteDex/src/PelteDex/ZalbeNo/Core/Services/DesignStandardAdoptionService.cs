/*
 * Plain data holders for design-standard adoption checks, download planning and export planning: a
 * per-family-symbol result, a document-wide summary, and statistics and validation results for
 * downloads and exports. They hold no logic beyond property aliases and one derived flag, so every
 * count and flag here is only what the code filling them sets.
 */
using System.Collections.Generic;
using System.Text.Json;
using Autodesk.Revit.DB;
using PelteDex.PluginSettings.Core.Enums;

namespace PelteDex.ZalbeNo.Core.Services
{
    /// <summary>
    /// The outcome for one symbol; its three string properties start empty rather than null, so
    /// reading an unset Reason or name never yields null.
    /// </summary>
    public class DesignStandardAdoptionResult
    {
        public bool InstancePlacedInModel { get; set; }
        public bool NeedsAdoption { get; set; }
        public DesignStandard FamilyDesignStandard { get; set; }
        public DesignStandard DocumentDesignStandard { get; set; }
        public bool IsLegacyFamily { get; set; }
        public string Reason { get; set; } = string.Empty;
        public string FamilySymbolName { get; set; } = string.Empty;
        public string FamilyName { get; set; } = string.Empty;
    }

    public class DesignStandardAdoptionSummary
    {
        public int TotalProductsChecked { get; set; }
        public int ProductsNeedingAdoption { get; set; }
        public int LegacyProducts { get; set; }
        public int PlacedProducts { get; set; }
        public int UnplacedProducts { get; set; }
        public int PlacedProductsNeedingAdoption { get; set; }
        public int UnplacedProductsNeedingAdoption { get; set; }
        
        // Legacy compatibility properties
        public int TotalFamilySymbolsChecked { get => TotalProductsChecked; set => TotalProductsChecked = value; }
        /// <summary>
        /// These aliases share storage with the product counters: setting
        /// FamilySymbolsNeedingAdoption to 2 sets ProductsNeedingAdoption to 2 and makes
        /// HasAdoptionRequired true.
        /// </summary>
        public int FamilySymbolsNeedingAdoption { get => ProductsNeedingAdoption; set => ProductsNeedingAdoption = value; }
        public int LegacyFamilySymbols { get => LegacyProducts; set => LegacyProducts = value; }
        
        public DesignStandard DocumentDesignStandard { get; set; }
        /// <summary>
        /// Starts as an empty dictionary, so counts can be added per standard without a null check.
        /// </summary>
        public Dictionary<DesignStandard, int> FamilyStandardBreakdown { get; set; } = new Dictionary<DesignStandard, int>();
        /// <summary>
        /// Computed on each read and never stored: a count of 0 gives false, any positive count
        /// gives true, and a negative count also gives false.
        /// </summary>
        public bool HasAdoptionRequired => ProductsNeedingAdoption > 0;
    }

    public class DownloadStatistics
    {
        public int TotalProducts { get; set; }
        public int ProductsRequiringDownload { get; set; }
        public int ProductsAlreadyLocal { get; set; }
        public long EstimatedDownloadSize { get; set; }
        public List<string> FilesToDownload { get; set; } = new List<string>();
    }

    public class DownloadValidationResult
    {
        /// <summary>
        /// IsValid defaults to false and is not derived from ValidationErrors, so the flag and the
        /// error list can disagree.
        /// </summary>
        public bool IsValid { get; set; }
        public List<string> ValidationErrors { get; set; } = new List<string>();
        public List<string> Warnings { get; set; } = new List<string>();
    }

    public class ExportStatistics
    {
        public int TotalProducts { get; set; }
        public int CategoryItems { get; set; }
        public int ExportableProducts { get; set; }
        public int ProductsWithSymbols { get; set; }
        public int ProductsWithoutSymbols { get; set; }
        public List<string> ProductFamilies { get; set; } = new List<string>();
    }

    public class ExportValidationResult
    {
        public bool IsValid { get; set; }
        public List<string> ValidationErrors { get; set; } = new List<string>();
        public List<string> Warnings { get; set; } = new List<string>();
    }
}
