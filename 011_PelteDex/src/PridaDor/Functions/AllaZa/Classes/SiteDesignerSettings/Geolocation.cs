/*
 * Holds a position plus width, height and angle values, and is used as Image.geoLocation.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Geolocation
    {
        public Position position { get; set; }
        public double width { get; set; }
        public double height { get; set; }
        public double angle { get; set; }
    }
}
