/*
 * An image entry with integer width and height, a key, optional bounds, an optional geolocation
 * and an optional image string.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Image
{
	public int height { get; set; }

	public Imagebounds? imageBounds { get; set; }

	public int width { get; set; }

	public string key { get; set; }

	public Geolocation? geoLocation { get; set; }

	public string? image { get; set; }
}
