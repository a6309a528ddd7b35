/*
 * Holds one installation point: height, location, color, string ids and revision, and lists of
 * attached sensors, radars and speakers.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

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
	/// The four lists start empty, not null, so items can be added at once unless a setter assigns
	/// null.
	/// </summary>
	public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();

	public List<Radar> radars { get; set; } = new List<Radar>();

	public List<Speaker> speakers { get; set; } = new List<Speaker>();

	public List<EnvironmentalSensor> environmentalSensors { get; set; } = new List<EnvironmentalSensor>();
}
