// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Latitude and longitude pair, written under the lowercase keys lat and lng.
/// </summary>
public class Location
{
    public double lat { get; set; }
    public double lng { get; set; }
}
