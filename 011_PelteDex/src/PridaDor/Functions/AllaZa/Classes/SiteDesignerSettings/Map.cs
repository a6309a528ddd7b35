/*
 * Describes a map by ids, name, type and revision, and keeps its images, blockers and installation
 * points in lists.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Map
    {
        /// <summary>
        /// Does nothing itself. The property initializers still make each of the three lists
        /// non-null and empty.
        /// </summary>
        public Map()
        {
        }

        public string id { get; set; }
        public string linkedId { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public List<Image> images { get; set; } = new List<Image>();
        public List<Blocker> blockers { get; set; } = new List<Blocker>();
        public List<Installationpoint> installationPoints { get; set; } = new List<Installationpoint>();
        public string revision { get; set; }
    }
}
