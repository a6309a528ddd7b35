using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes;

/// <summary>
/// Builds the site designer data of a model for AllaZaExportCommand: one project named after the
/// document, and one child a placed top-level device.
/// </summary>
public class SiteDesignerDataCollector
{
    public SiteDesignerData.SiteDesignerData GetData(UIDocument uiDocument)
    {
        var doc = uiDocument.Document;
        var now = DateTimeOffset.UtcNow;
        var project = new Project { Id = Guid.NewGuid().ToString(), Name = doc.Title, Type = "project", CreationDate = now, UpdatedDate = now, Children = new List<string>() };
        var data = new SiteDesignerData.SiteDesignerData { FileVersion = 1, FileType = "project", Application = "PelteDex", Project = project };

        // Devices are the security devices and electrical equipment of the model, top level only,
        // as the export collects them.
        var categories = new List<BuiltInCategory> { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };
        var devices = doc.GetElements(categories, true)
            .OfType<FamilyInstance>()
            .Where(a => AxisCamera.IsZenneRia(a) && a.SuperComponent == null);
        foreach (var device in devices)
        {
            var child = new Child
            {
                Id = device.Id.GetValue().ToString(),
                ParentId = project.Id,
                Type = device.Category?.Name,
                Name = device.Name,
                ProductId = AxisCamera.GetPIAIDFromFamilySymbol(device.Symbol),
                Quantity = 1,
                Path = new List<string> { project.Id },
                CreationDate = now,
                UpdatedDate = now,
            };
            project.Children.Add(child.Id);
            data.Children.Add(child);
        }
        return data;
    }
}
