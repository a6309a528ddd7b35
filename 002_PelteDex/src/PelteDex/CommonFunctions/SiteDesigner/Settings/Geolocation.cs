/*
 * Geographic placement: an optional Position plus width, height and an angle, all as doubles.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Geolocation
{
	public Position? position { get; set; }

	public double width { get; set; }

	public double height { get; set; }

	public double angle { get; set; }
}
