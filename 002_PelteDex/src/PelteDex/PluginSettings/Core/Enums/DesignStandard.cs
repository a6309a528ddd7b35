/*
 * Maps design standards to display labels and descriptions through Display attributes, with None =
 * 0 as the unset value.
 */
using PelteDex.PluginSettings.Core.Attributes;

namespace PelteDex.PluginSettings.Core.Enums
{
    /// <summary>
    /// Design standard enumeration for products
    /// </summary>
    public enum DesignStandard
    {
        [Display("Not Set", Description = "No design standard specified")]
        None = 0,

        [Display("IEC 62676-4:2014", Description = "Current IEC standard for surveillance systems")]
        Dori = 1,

        [Display("IEC 62676-4:2025", Description = "New IEC standard for surveillance systems")]
        Pcvs = 2,

        /// <summary>
        /// Shares Dori's label and description, so only the value 3 tells it apart.
        /// </summary>
        [Display("IEC 62676-4:2014", Description = "Current IEC standard for surveillance systems")]
        DoriLegacy = 3
    }
}
