/*
 * Latitude and longitude pair held as two doubles.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Location
{
    public double lat { get; set; }
    public double lng { get; set; }
}
