using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Handles coordinated creation of multiple elements (MainUnit + linked sensor units)
/// </summary>
internal static class SiteDesignerPlacer
{
    private static readonly ProductSelectorLogger Logger = new ProductSelectorLogger(typeof(SiteDesignerPlacer));

    /// <summary>
    /// Converts 150mm to internal Revit units (feet)
    /// </summary>
    private static double GetOffsetDistance()
    {
        // 0.15 m is converted to internal feet, about 0.492 ft. It is the gap unit for all spacing
        // below.
        return UnitUtils.ConvertToInternalUnits(0.15, UnitTypeId.Meters);
    }

    /// <summary>
    /// Creates the linked units of a main unit or sensor unit that are not yet in the document, with coordinated positioning
    /// </summary>
    /// <param name="uiDocument">Revit document</param>
    /// <param name="mainSettings">Settings of the unit being placed</param>
    /// <param name="mainLocationElement">Element the unit is placed at</param>
    /// <param name="settings">Site designer settings</param>
    /// <param name="productsObjective">Available products</param>
    /// <param name="sensorUnits">Available sensor products</param>
    /// <param name="xmlInstalledProducts">Current selected products in XML</param>
    /// <param name="template">Family template</param>
    /// <param name="resultIE">Import/Export log</param>
    /// <param name="settingsGroups">Settings groups</param>
    public static void PlaceItemWithCameras(UIDocument uiDocument, SettingsItem mainSettings, FamilyInstance mainLocationElement, SiteDesignerSettings settings, List<ProductNew> productsObjective, List<ProductNew> sensorUnits, string xmlInstalledProducts, Family template, ref ImportExportLog2 resultIE, ref List<SettingsGroup> settingsGroups)
    {
        if (uiDocument is null || mainSettings is null || mainLocationElement is null || settings is null)
        {
            return;
        }


        try
        {
            // Get main settings items
            var arrayOfMainUnits = settings.Settings?.items?.mainUnits;

            if (arrayOfMainUnits is null)
                return;

            // Encontrar el mainUnitSetting de la cámara actual
            var mainUnitSetting = arrayOfMainUnits.Any(x => x.linkedId == mainSettings.linkedId);

            // Only main units and sensor units are handled
            if (!mainUnitSetting && !string.Equals(mainSettings.ItemType, "sensorUnit", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Buscar si esta cámara está vinculada a otra como sensorUnit
            ItemGroup relationship = GetElementRelationship(mainSettings, settings);

            if (relationship is null)
                return;

            // A combined family already holds the linked sensors. Adding them separately would
            // place them twice, so the method stops before anything is created.
            if (IsPlacedAsCombinedFamily(uiDocument, relationship.GetMainItem(), resultIE))
            {
                SettingsItem mainItem = relationship.GetMainItem();
                Logger.Warning("Main unit " + mainItem.name + " is already placed as a combined family.");
                resultIE.AddEntry(SDImportExportLogItemType.Warning, "Main unit " + mainItem.name + " is already placed as a combined family; linked units were not added.", 0L);
                MessageBox.Show(
                    $"The main unit {mainItem.name ?? mainItem.modelShortName} is already placed in the model as a combined family.\n" +
                    $"Product id: {mainItem.piaId}\n" +
                    "Linked units were not added.",
                    "Linked Elements",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Get all related elements that are not yet placed
            List<SettingsItem> allElements = GetAllRelatedElements(uiDocument, relationship);

            // An empty list means every linked unit is already in the model, so there is nothing
            // to confirm or place.
            if (allElements.Count == 0)
                return;

            if (!ConfirmMoveTogether(relationship, allElements))
                return;

            Dictionary<string, XYZ> newPositions = CalculateNewPositions(relationship, mainSettings, mainLocationElement, allElements);

            // Create elements at their calculated positions, main unit first
            foreach (var element in allElements.OrderBy(x => x.linkedId == relationship.GetMainItem().linkedId ? 0 : 1))
            {
                // Elements with no computed position are skipped. This covers the reference unit
                // itself and any unit when the reference has no location point or bounding box.
                if (!newPositions.TryGetValue(element.linkedId, out XYZ offsetPoint))
                    continue;

                Logger.Info($"Placing {element.name ?? element.modelShortName} at ({offsetPoint.X:F2}, {offsetPoint.Y:F2}, {offsetPoint.Z:F2})");
                FamilyInstance linkedElement = CameraFamilyFactory.CreateCameraInstanceAtPoint(uiDocument, settings, element, offsetPoint, productsObjective, sensorUnits, xmlInstalledProducts, template, ref resultIE, ref settingsGroups);
                // Settings are applied only to elements the factory actually returned. A failed
                // creation leaves that unit out without stopping the rest.
                if (linkedElement != null)
                {
                    SiteDesignerApplier.ApplySettings(uiDocument, element, linkedElement, settings);
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception ends the whole placement. Units created before the failure stay in the
            // model.
            Logger.Error("Error in CreateCoordinatedElement: " + ex.Message);
        }
    }

    /// <summary>
    /// Gets all relationship information for an element
    /// </summary>
    private static ItemGroup GetElementRelationship(SettingsItem settingsItem, SiteDesignerSettings settings)
    {
        var arrayOfMainUnits = settings.Settings?.items?.mainUnits;

        if (arrayOfMainUnits is null || arrayOfMainUnits.Count == 0)
            return null;

        // Buscar el mainUnitSetting de la cámara actual
        var mainUnitSetting = arrayOfMainUnits.FirstOrDefault(x => x.linkedId == settingsItem.linkedId);

        if (mainUnitSetting != null)
        {
            return CreateRelationshipForMainUnit(mainUnitSetting);
        }
        else
        {
            // Buscar la cámara principal vinculada al sensor
            if (!string.IsNullOrEmpty(settingsItem.ParentLinkId))
            {
                mainUnitSetting = arrayOfMainUnits.FirstOrDefault(x => x.linkedId == settingsItem.ParentLinkId);
                if (mainUnitSetting != null)
                {
                    return CreateRelationshipForMainUnit(mainUnitSetting);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Crea un objeto de relación para una cámara principal y sus sensores vinculados
    /// </summary>
    private static ItemGroup CreateRelationshipForMainUnit(MainUnit mainUnitSetting)
    {
        var relationship = new ItemGroup();
        relationship.SetMainItem(mainUnitSetting);

        if (mainUnitSetting.sensorUnits != null && mainUnitSetting.sensorUnits.Count > 0)
        {
            // The sensor list is copied into the group. Changing the group later does not change
            // the settings.
            relationship.GetSensorItems().AddRange(mainUnitSetting.sensorUnits);
        }

        return relationship;
    }

    /// <summary>
    /// Gets all logically related elements that are not yet present in the document
    /// </summary>
    private static List<SettingsItem> GetAllRelatedElements(UIDocument uiDocument, ItemGroup relationship)
    {
        var allElements = new List<SettingsItem>();

        // Check if main unit actually exists in Revit (not just in XML)
        bool mainUnitExists = IsElementActuallyPresent(uiDocument, relationship.GetMainItem());
        if (!mainUnitExists)
        {
            // The main unit is listed first when missing. The confirmation text for the main-only
            // case reads its name from the first entry.
            allElements.Add(relationship.GetMainItem());
        }

        // Check each associated element to see if it exists in Revit
        foreach (var element in relationship.GetSensorItems())
        {
            bool elementExists = IsElementActuallyPresent(uiDocument, element);
            if (!elementExists)
            {
                allElements.Add(element);
            }
        }

        return allElements;
    }

    /// <summary>
    /// Checks if the element linked to the settings item is placed as a combined family
    /// </summary>
    private static bool IsPlacedAsCombinedFamily(UIDocument uIDocument, SettingsItem settingsItem, ImportExportLog2 resultIE)
    {
        if (string.IsNullOrEmpty(settingsItem.linkedId))
            return false;

        try
        {
            var builtInCategories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            var zenneRiasInDoc = uIDocument.Document.GetElements(builtInCategories, true)
                .Where(e => AxisCamera.IsZenneRia(e as FamilyInstance))
                .ToList();

            if (zenneRiasInDoc.Count == 0)
                return false;

            var cameraItemsInfo = CameraInfoLookup.ReadCameraInfos(uIDocument, zenneRiasInDoc.Select(x => x.Id).ToList(), null);

            // The match must have the same SiteDesignerLinkId. When an ElementId is also stored,
            // it must equal the element's own id, so copies that carry a stale link id do not
            // count.
            var elementInDoc = cameraItemsInfo.FirstOrDefault(kvp =>
                kvp.Value?.SiteDesignerLinkId == settingsItem.linkedId &&
                (kvp.Value.ElementId == null || kvp.Value.ElementId == kvp.Key.GetValue()));

            if (elementInDoc.Key == null)
                return false;

            if (uIDocument.Document.GetElement(elementInDoc.Key) is FamilyInstance familyInstance)
            {
                string familyName = familyInstance.Symbol?.Family?.Name ?? string.Empty;
                // Any family name containing "Combined" counts, case-insensitively. This already
                // covers the exact "CombinedUnit" test.
                bool isCombined = familyName.Equals("CombinedUnit", StringComparison.OrdinalIgnoreCase) ||
                                  familyName.IndexOf("Combined", StringComparison.OrdinalIgnoreCase) >= 0;

                if (isCombined)
                {
                    Logger.Info("Main unit " + settingsItem.name + " found in family: " + familyName);
                }

                return isCombined;
            }

            return false;
        }
        catch (Exception ex)
        {
            Logger.Error("Error checking the placed family: " + ex.Message, ex);
            // A failed check counts as "not combined", so placement goes ahead.
            return false;
        }
    }

    /// <summary>
    /// Checks if an element defined in settings actually exists in the Revit document
    /// </summary>
    private static bool IsElementActuallyPresent(UIDocument uIDocument, SettingsItem settingsItem)
    {
        if (string.IsNullOrEmpty(settingsItem.linkedId))
            return false;

        try
        {
            // Get all Axis objects in the document using the same logic as the rest of the code
            var builtInCategories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            var zenneRiasInDoc = uIDocument.Document.GetElements(builtInCategories, true)
                .Where(e => AxisCamera.IsZenneRia(e as FamilyInstance))
                .ToList();

            if (zenneRiasInDoc.Count == 0)
                return false;

            // Get camera items info for all Axis objects
            var cameraItemsInfo = CameraInfoLookup.ReadCameraInfos(uIDocument, zenneRiasInDoc.Select(x => x.Id).ToList(), null);

            // Find if any Zenneria has the SiteDesignerLinkId matching our element (and ElementId if available)
            return cameraItemsInfo.Any(kvp =>
                kvp.Value?.SiteDesignerLinkId == settingsItem.linkedId &&
                (kvp.Value.ElementId == null || kvp.Value.ElementId == kvp.Key.GetValue()));
        }
        catch
        {
            // If any error occurs, assume element doesn't exist
            return false;
        }
    }

    /// <summary>
    /// Shows confirmation dialog to user about adding linked elements together
    /// </summary>
    private static bool ConfirmMoveTogether(ItemGroup relationship, List<SettingsItem> allElements)
    {
        var message = new System.Text.StringBuilder("This element is logically linked with other elements.");
        message.AppendLine();
        message.AppendLine();

        bool hasMainUnit = allElements.Any(x => x.linkedId == relationship.GetMainItem().linkedId);
        bool hasSensorUnits = allElements.Any(x => string.Equals(x.ItemType, "sensorUnit", StringComparison.OrdinalIgnoreCase));

        // Non-short-circuit & is harmless here, since both operands are plain booleans computed
        // above.
        if (hasMainUnit & hasSensorUnits)
        {
            // The count is the full sensor list from the settings, not only the missing ones
            // listed below.
            message.AppendLine($"This main unit has {relationship.GetSensorItems().Count} associated sensor unit(s) that will also be moved:");
            message.AppendLine();
            message.AppendLine("Do you want to move all linked elements together?");
        }
        else if (hasMainUnit)
        {
            message.AppendLine($"The main unit {allElements.First().name ?? allElements.First().modelShortName} will also be added.");
            message.AppendLine();
            message.AppendLine("Do you want to add it together with this unit?");
        }
        else if (hasSensorUnits)
        {
            message.AppendLine($"This sensor unit is associated with main unit: {relationship.GetMainItem().name ?? relationship.GetMainItem().modelShortName}");
            message.AppendLine();
            message.AppendLine("Do you want to move it together with its main unit?");
        }
        else
        {
            // Returning false is treated as a refusal, so nothing is placed.
            return false;
        }

        // List elements that will move
        message.AppendLine();
        foreach (var element in allElements)
        {
            string role = element.linkedId == relationship.GetMainItem().linkedId ? "Main Unit" : "Sensor Unit";
            message.AppendLine($" Adding product: {element.name ?? element.modelShortName} ({role})");
        }

        var result = MessageBox.Show(
            message.ToString(),
            "This element is logically linked with other elements.",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question);

        return result == DialogResult.Yes;
    }


    /// <summary>
    /// Calculates new positions for elements maintaining relative positioning
    /// </summary>
    private static Dictionary<string, XYZ> CalculateNewPositions(ItemGroup relationship, SettingsItem mainSettings, FamilyInstance mainLocationElement, List<SettingsItem> allElements)
    {
        var newPositions = new Dictionary<string, XYZ>();
        // Only point-based instances can serve as the reference. For a line-based or unplaced
        // element the map stays empty and nothing is created.
        XYZ mainNewPoint = (mainLocationElement.Location as LocationPoint)?.Point;

        if (mainNewPoint == null)
            return newPositions;

        // Calculate bounding box comparison (Max.X)
        var mainBoundingBox = mainLocationElement.get_BoundingBox(null);

        if (mainBoundingBox == null)
            return newPositions;

        double offsetDistance = GetOffsetDistance();

        // Calculate positions based on bounding box Max.X comparison
        if (mainSettings.linkedId == relationship.GetMainItem().linkedId)
        {
            // Main unit is the reference element
            double currentX = mainBoundingBox.Max.X + offsetDistance; // Start positioning to the right

            // Position sensor units to the right
            foreach (var sensorUnit in allElements.Where(x => string.Equals(x.ItemType, "sensorUnit", StringComparison.OrdinalIgnoreCase)))
            {
                newPositions[sensorUnit.linkedId] = new XYZ(currentX, mainNewPoint.Y, mainNewPoint.Z);
                // Each step advances by three offsets (0.45 m), leaving two offsets of room for
                // the unit just placed plus one gap. With the main box Max.X at 10 ft, sensors
                // land at about 10.49, 11.97 and 13.44 ft.
                currentX += GetOffsetDistance() * 2 + offsetDistance; // Move right for next sensor
            }
        }
        else
        {
            // Sensor unit is the reference element - position main unit to the left
            if (allElements.Contains(relationship.GetMainItem()))
            {
                // The main unit goes three offsets (0.45 m, about 1.48 ft) left of the reference
                // box's Min.X. The Min.X edge is used so that it clears the sensor just placed.
                double mainUnitX = mainBoundingBox.Min.X - offsetDistance - GetOffsetDistance() * 2;
                newPositions[relationship.GetMainItem().linkedId] = new XYZ(mainUnitX, mainNewPoint.Y, mainNewPoint.Z);
            }

            // Position other sensor units to the right of the reference sensor
            double currentX = mainBoundingBox.Max.X + offsetDistance; // Start positioning to the right

            // The reference sensor is already placed, so it is excluded and gets no position. If
            // it is also in allElements, the placement loop finds no key for it and skips it.
            foreach (var sensorUnit in allElements.Where(x => string.Equals(x.ItemType, "sensorUnit", StringComparison.OrdinalIgnoreCase) && x.linkedId != mainSettings.linkedId))
            {
                newPositions[sensorUnit.linkedId] = new XYZ(currentX, mainNewPoint.Y, mainNewPoint.Z);
                currentX += GetOffsetDistance() * 2 + offsetDistance; // Move right for next sensor
            }
        }

        return newPositions;
    }


    /// <summary>
    /// Represents relationship between elements
    /// </summary>
    private sealed class ItemGroup
    {
        SettingsItem SettingsItemMain { get; set; }
        List<SettingsItem> SettingsItemRelated { get; set; }

        public ItemGroup()
        {
            SettingsItemRelated = new List<SettingsItem>();
        }

        public SettingsItem GetMainItem()
        {
            return SettingsItemMain;
        }

        public void SetMainItem(SettingsItem item)
        {
            this.SettingsItemMain = item;
        }

        public List<SettingsItem> GetSensorItems()
        {
            return this.SettingsItemRelated;
        }

        public void SetSensorItems(List<SettingsItem> item)
        {
            this.SettingsItemRelated = item;
        }
    }
}
