/*
 * Describes an installation point by ids, height, location and color, and lists the image sensors,
 * radars, speakers and environmental sensors on it.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class Installationpoint
	{
		public double height { get; set; }

		public string id { get; set; }

		public string linkedId { get; set; }

		public string revision { get; set; }

		public Location location { get; set; }

		public string color { get; set; }

		public string itemId { get; set; }

		public string parentItemId { get; set; }

		public string parentInstallationPointId { get; set; }

		/// <summary>
		/// All four lists start empty, so they can be added to or looped over without a null check
		/// unless a setter assigns null.
		/// </summary>
		public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();

		public List<Radar> radars { get; set; } = new List<Radar>();

		public List<Speaker> speakers { get; set; } = new List<Speaker>();

		public List<EnvironmentalSensor> environmentalSensors { get; set; } = new List<EnvironmentalSensor>();
	}
}
