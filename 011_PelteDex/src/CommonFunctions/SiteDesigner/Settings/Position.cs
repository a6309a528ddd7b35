/*
 * Stores a position as latitude and longitude doubles.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Position
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

}
