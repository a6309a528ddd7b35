/*
 * Bundles an image's integer size, key, string content, corner bounds and Geolocation, with
 * nothing validated.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class Image
	{
		public int height { get; set; }

		public Imagebounds imageBounds { get; set; }

		public int width { get; set; }

		public string key { get; set; }

		public Geolocation geoLocation { get; set; }

		public string image { get; set; }
	}
}
