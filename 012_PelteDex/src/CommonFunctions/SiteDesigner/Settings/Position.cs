/*
 * A map coordinate as latitude and longitude, both doubles.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Position
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
