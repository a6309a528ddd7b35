/*
 * Holds a position plus a width, height and angle as plain settable properties.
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
