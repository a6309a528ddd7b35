/*
 * Describes one installation point by its height, id, revision, color, item id and location,
 * together with the image sensors, radars and speakers it holds.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
		public class Installationpoint
		{

				public double height { get; set; }

				public string id { get; set; }

				public string revision { get; set; }

				public Location location { get; set; }

				public string color { get; set; }

				public string itemId { get; set; }

				/// <summary>
				/// The device lists start empty rather than null, so callers can add to them or
				/// iterate them without a null check unless something assigns null.
				/// </summary>
				public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();

				public List<Radar> radars { get; set; } = new List<Radar>();

				public List<Speaker> speakers { get; set; } = new List<Speaker>();
		}
}
