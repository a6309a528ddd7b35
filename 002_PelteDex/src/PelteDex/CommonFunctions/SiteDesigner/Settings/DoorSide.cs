/*
 * One door side, with a rex flag and an optional list of reader items.
 */
using System.Collections.Generic;

#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class DoorSide
{
	public bool rex { get; set; }

	public List<SettingsItem>? readers { get; set; }
}
