// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Latitude and longitude pair, with the same shape as Location but kept as its own type.
/// </summary>
public class Position
{
    public double lat { get; set; }
    public double lng { get; set; }
}
