/*
 * A named, revisioned schedule. Its timeData starts as an empty Timedata, so it is never null
 * after construction.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Schedule
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
        public Timedata timeData { get; set; } = new Timedata();
    }
}
