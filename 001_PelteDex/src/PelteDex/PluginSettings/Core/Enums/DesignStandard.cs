/*
 * Lists design standards as fixed integers with None = 0, so an unset value is None; DIN and ANSI
 * carry no Display attribute.
 */
using PelteDex.PluginSettings.Core.Attributes;
using System.ComponentModel;

namespace PelteDex.PluginSettings.Core.Enums
{
    public enum DesignStandard
    {
        [Display("Not Set", Description = "No design standard specified")]
        None = 0,

        [Display("IEC 62676-4:2014", Description = "Current IEC standard for surveillance systems")]
        Dori = 1,

        [Display("IEC 62676-4:2025", Description = "New IEC standard for surveillance systems")]
        Iec62676Standard2025 = 2,

        /// <summary>
        /// This has the same label as Dori; only the number tells them apart.
        /// </summary>
        [Display("IEC 62676-4:2014", Description = "Current IEC standard for surveillance systems")]
        DoriLegacy = 3,

        // Written from DesignStandardHelper, which derives these from metric / imperial display units.
        DIN = 4,
        ANSI = 5,
    }
}
