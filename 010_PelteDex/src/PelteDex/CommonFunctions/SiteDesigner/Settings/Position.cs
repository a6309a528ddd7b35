/*
 * Holds one latitude and longitude pair as doubles.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Position
{
    public double lat { get; set; }
    public double lng { get; set; }
}
