/*
 * Three-dimensional coordinate held as X, Y and Z doubles.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Point
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
}
