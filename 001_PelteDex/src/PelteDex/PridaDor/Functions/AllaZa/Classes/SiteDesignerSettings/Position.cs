/*
 * Plain latitude/longitude pairs; Position and Location share a shape but are separate types.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Position
{
    public double lat { get; set; }
    public double lng { get; set; }
}

public class Location
{
    public double lat { get; set; }
    public double lng { get; set; }
}
