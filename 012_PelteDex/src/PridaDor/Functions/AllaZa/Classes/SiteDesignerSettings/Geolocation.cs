/*
 * Places a shape by a position, a width, a height and an angle. All four are plain settable values
 * with no range checks.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Geolocation
    {
        public Position position
        {
            get;
            set;
            
        }

        public double width
        {
            get;
            set;
            
        }

        public double height
        {
            get;
            set;
        }
        public double angle
        {
            get;
            set;
        }
    }
}
