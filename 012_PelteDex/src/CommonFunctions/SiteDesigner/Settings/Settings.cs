/*
 * The top-level settings document: identity fields, schedules, items, zones, maps and an export
 * date.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Settings
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
        public string notes { get; set; }
        /// <summary>
        /// The collections and items start empty rather than null, so callers can add to them
        /// directly.
        /// </summary>
        public List<Schedule> schedules { get; set; } = new List<Schedule>();
        public Items items { get; set; } = new Items();
        public List<Zone> zones { get; set; } = new List<Zone>();
        /// <summary>
        /// If never set, this holds DateTime.MinValue.
        /// </summary>
        public DateTime exportDate { get; set; }
        public List<Map> maps { get; set; } = new List<Map>();
    }
}
