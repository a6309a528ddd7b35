/*
 * Plain data holder with no logic: every property stays false, null or the enum's zero value until
 * a caller sets it.
 */
using PelteDex.PluginSettings.Core.Enums;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class DesignStandardAdoptionResult
    {
        public bool InstancePlacedInModel { get; set; }
        public bool NeedsAdoption { get; set; }
        public DesignStandard FamilyDesignStandard { get; set; }
        public DesignStandard DocumentDesignStandard { get; set; }
        public bool IsLegacyFamily { get; set; }
        /// <summary>
        /// Free text with no format enforced here; it is null unless a caller fills it.
        /// </summary>
        public string Reason { get; set; }
        public string FamilySymbolName { get; set; }
        public string FamilyName { get; set; }
    }
}
