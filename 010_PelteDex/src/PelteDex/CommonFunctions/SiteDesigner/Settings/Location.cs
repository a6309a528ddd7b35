/*
 * Geographic position as latitude and longitude.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Location
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
