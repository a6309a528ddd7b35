/*
 * Describes one site map by id, name, type and revision. Its images, blockers and installation
 * points sit in lists that start empty, so they are never null on a new map.
 */
using System.Collections.Generic;



namespace PelteDex.CommonFunctions.SiteDesigner.Settings

{

    public class Map

    {

        public string id { get; set; }

        public string name { get; set; }

        public string type { get; set; }

        public List<Image> images { get; set; } = new List<Image>();

        public List<Blocker> blockers { get; set; }= new List<Blocker>();

        public List<Installationpoint> installationPoints { get; set; }= new List<Installationpoint>();

        public string revision { get; set; }

    }

}
