/*
 * Holds one side of a door: a flag and its list of reader items.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class DoorSide
    {
        public bool rex { get; set; }
        public List<SettingsItem> readers { get; set; }
    }
}
