/*
 * One day's time window, given as optional start and end strings.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Day
{
	public string? start { get; set; }

	public string? end { get; set; }
}
