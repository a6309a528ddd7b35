/*
 * One door side with a rex flag and a reader list that starts null.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class DoorSide
    {
        public bool rex { get; set; }

        public System.Collections.Generic.List<SettingsItem> readers { get; set; }
    }
}
