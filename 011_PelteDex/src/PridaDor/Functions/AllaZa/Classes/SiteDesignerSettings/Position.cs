/*
 * Holds a lat and lng pair as doubles, the same shape as Location.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Position
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
