/*
 * Holds an image with integer width and height, its bounds, a key, a geolocation, and the image
 * content as a string.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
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
