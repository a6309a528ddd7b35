/*
 * Describes one map by its id, name, type and revision, with its images, blockers and installation
 * points.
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

				public string revision { get; set; }

				public List<Blocker> blockers { get; set; } = new List<Blocker>();

				/// <summary>
				/// Each installation point carries its own location and devices, and the list
				/// starts empty.
				/// </summary>
				public List<Installationpoint> installationPoints { get; set; } = new List<Installationpoint>();
		}
}
