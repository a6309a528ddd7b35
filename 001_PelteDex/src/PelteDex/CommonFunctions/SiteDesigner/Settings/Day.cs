/*
 * Start and end of one day's time window, both kept as strings.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Day
    {
        public string start { get; set; }

        public string end { get; set; }
    }
}
