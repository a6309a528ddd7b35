/*
 * Holds a name with two Revit points, Far and Near.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions;

public class ZoneXYZ
{
    public XYZ Far { get; set; }

    public string Name { get; set; }

    public XYZ Near { get; set; }
}
