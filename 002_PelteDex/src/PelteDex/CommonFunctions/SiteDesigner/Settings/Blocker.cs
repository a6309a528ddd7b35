/*
 * A coloured blocker shape made of a list of Polyline entries, which is empty by default.
 */
using System.Collections.Generic;

#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Blocker
{
	public string color { get; set; }

	public List<Polyline> polyline { get; set; } = new List<Polyline>();
}
