/*
 * Holds one geographic point as latitude and longitude doubles.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings

{
    public class Location

    {

        public double lat { get; set; }

        public double lng { get; set; }

    }

}
