/*
 * Latitude and longitude pair, shaped like Location but kept as a separate type.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Position
{
    public double lat { get; set; }
    public double lng { get; set; }
}
