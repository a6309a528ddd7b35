/*
 * Describes an image by its key and string content, integer width and height, corner bounds, and
 * geolocation.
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
