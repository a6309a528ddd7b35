/*
 * A position plus width, height and angle, used by Image as its geoLocation.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Geolocation
    {
        public Position position { get; set; }

        public double width { get; set; }

        public double height { get; set; }

        public double angle { get; set; }
    }
}
