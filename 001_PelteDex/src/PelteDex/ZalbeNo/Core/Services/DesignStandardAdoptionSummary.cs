/*
 * Counters for a design-standard check, with no logic beyond three alias properties and one
 * derived flag. Nothing here keeps the placed and unplaced counts adding up to the totals.
 */
using System.Collections.Generic;
using PelteDex.PluginSettings.Core.Enums;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class DesignStandardAdoptionSummary
    {
        public int TotalProductsChecked { get; set; }
        public int ProductsNeedingAdoption { get; set; }
        public int LegacyProducts { get; set; }
        public int PlacedProducts { get; set; }
        public int UnplacedProducts { get; set; }
        public int PlacedProductsNeedingAdoption { get; set; }
        public int UnplacedProductsNeedingAdoption { get; set; }
        
        /// <summary>
        /// This and the next two properties have no storage of their own: each reads and writes its
        /// matching Products property, so the last value written through either name wins.
        /// </summary>
        public int TotalFamilySymbolsChecked 
        { 
            get => TotalProductsChecked; 
            set => TotalProductsChecked = value; 
        }
        public int FamilySymbolsNeedingAdoption 
        { 
            get => ProductsNeedingAdoption; 
            set => ProductsNeedingAdoption = value; 
        }
        public int LegacyFamilySymbols 
        { 
            get => LegacyProducts; 
            set => LegacyProducts = value; 
        }
        public DesignStandard DocumentDesignStandard { get; set; }
        /// <summary>
        /// Starts as an empty dictionary so callers can add keys without a null check, unless the
        /// setter replaces it.
        /// </summary>
        public Dictionary<DesignStandard, int> FamilyStandardBreakdown { get; set; } = new Dictionary<DesignStandard, int>();
        
        /// <summary>
        /// True only for a count above zero; zero or a negative value set through either alias
        /// gives false.
        /// </summary>
        public bool HasAdoptionRequired => ProductsNeedingAdoption > 0;
    }
}
