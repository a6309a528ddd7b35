// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// A plain three-coordinate value; each axis defaults to zero when it is not set.
/// </summary>
public class Point
{
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
}
