/*
 * Holds a position as lat and lng doubles, which default to 0.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Position
{
    public double lat { get; set; }
    public double lng { get; set; }

}
