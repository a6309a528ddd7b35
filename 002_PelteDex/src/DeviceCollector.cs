using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions;

/// <summary>
/// Collects the devices whose extent the floor plan export (FloorPlanExporter) frames. The
/// exporter asks the sources in turn and takes the first that finds anything.
/// </summary>
internal static class DeviceCollector
{
    private static readonly List<BuiltInCategory> DeviceCategories = new List<BuiltInCategory>
    {
        BuiltInCategory.OST_SecurityDevices,
        BuiltInCategory.OST_ElectricalEquipment
    };

    /// <summary>
    /// The Axis devices placed in the model: top-level instances of the device categories that
    /// AxisCamera recognises, the same selection the site designer import works on.
    /// </summary>
    public static List<Element> CollectDevices(Document doc)
    {
        return doc.GetElements(DeviceCategories, true)
            .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance))
            .Where(x => (x as FamilyInstance).SuperComponent == null)
            .ToList();
    }

    /// <summary>
    /// Every family instance of the device categories, Axis or not.
    /// </summary>
    public static List<Element> CollectDevicesFallback(Document doc)
    {
        return doc.GetElements(DeviceCategories, true)
            .Where(x => x is FamilyInstance)
            .ToList();
    }

    /// <summary>
    /// Every family instance in the model, whatever its category.
    /// </summary>
    public static List<Element> CollectDevicesSecondFallback(Document doc)
    {
        return new FilteredElementCollector(doc)
            .OfClass(typeof(FamilyInstance))
            .ToElements()
            .ToList();
    }
}
