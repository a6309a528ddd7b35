/*
 * Places the missing parts of a main-unit group (the main unit and its sensor units) around a
 * family instance that has just been placed for one of them. PlaceSiteItem finds the owning main
 * unit and builds an ItemGroup from it. It stops if the main unit's placed instance uses a nested
 * family. It then drops items that already have a matching instance in the document and asks the
 * user to confirm. Target points come from CalculateSyncPositions, based on the placed instance's
 * bounding box, and each item is placed through ElementUpdater, main unit first. Exceptions are
 * logged and swallowed, so a failed sync leaves whatever was already placed.
 */
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

internal static class CameraPlacer
{
    private static readonly ProductSelectorLogger Logger = new(typeof(CameraPlacer));
    /// <summary>
    /// 0.15 m in Revit internal units (about 0.492 ft), recomputed on every read; doubled, it forms
    /// part of the spacing between synced positions.
    /// </summary>
    private static double _horZOffset => UnitUtils.ConvertToInternalUnits(0.15, UnitTypeId.Meters);

    /// <summary>
    /// Main sync method - determines if nested FamilyInstances should be synced, then syncs both MainUnit and child SensorUnit FamilyInstances.
    /// </summary>
    public static void PlaceSiteItem(UIDocument uidoc, SettingsItem changedItem, FamilyInstance siteDesignerFamilyInstance,
        SiteDesignerSettings siteDesignerSettingsMain, List<ProductNew> productsList, List<ProductNew> zenneRiaProduct, string filePath, Family loadedFamily, ref ImportExportLogger siteDesignerImportLog, ref List<FamilyInstanceDataFile> mainUnitDataFiles)
    {
        // A null argument ends the sync silently, with nothing logged.
        if (uidoc == null || changedItem == null || siteDesignerFamilyInstance == null || siteDesignerSettingsMain == null)
            return;

        try
        {
            List<MainUnit> allMainUnits = siteDesignerSettingsMain.Settings?.items?.mainUnits;
            // Sync continues when the changed item's linkedId matches a main unit, or when it is a
            // SensorUnit (case-insensitive); any other item returns here.
            bool hasExistingMainUnits = allMainUnits != null && allMainUnits.Any(mu => mu.linkedId == changedItem.linkedId);
            bool isSensorUnit = string.Equals(changedItem.ItemType, "SensorUnit", StringComparison.OrdinalIgnoreCase);
            bool shouldSync = hasExistingMainUnits || isSensorUnit;
            if (!shouldSync)
            {
                return;
            }
            // Null when neither the item's own linkedId nor its ParentLinkId matches a main unit,
            // for example a sensor whose parent is not listed.
            ItemGroup mainUnitCommand = BuildMainUnitSyncCommand(changedItem, siteDesignerSettingsMain);
            if (mainUnitCommand == null)
            {
                return;
            }

            // Only the main unit's placed instance is checked; a nested-family hit cancels the
            // sync for the whole group.
            if (HasNestedSiteDesignerFamilyInstances(uidoc, mainUnitCommand.GetItem(), siteDesignerImportLog))
            {
                Logger.Warning("Main unit: " + mainUnitCommand.GetItem().name + " has nested SD Family Instances.");
                siteDesignerImportLog.AddLogItem(SDImportExportLogItemType.Warning, "Main unit: " + mainUnitCommand.GetItem().name + " has nested SD Family Instances.", 0L);
                MessageBox.Show("Main unit: " + (mainUnitCommand.GetItem().name ?? mainUnitCommand.GetItem().modelShortName) + " has nested SD Family Instances. Please manually delete these Family Instances and their SD JSON before syncing.\n\n" + string.Format("Tracking Id: {0}", mainUnitCommand.GetItem().piaId) + "\n\nSync operation cancelled.", "Site Designer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Items that already have a matching instance are left out; an empty list means the
            // group is complete and nothing is asked.
            List<SettingsItem> itemsToSync = GetItemsToSync(mainUnitCommand, uidoc);
            if (itemsToSync.Count == 0)
            {
                return;
            }
            bool syncConfirmed = ShowSyncConfirmationDialog(mainUnitCommand, itemsToSync);
            if (!syncConfirmed)
            {
                return;
            }

            // Positions are keyed by linkedId; items without an entry are skipped below, including
            // the changed sensor itself and every item when the placed instance has no point
            // location or bounding box.
            Dictionary<string, XYZ> syncPositions = CalculateSyncPositions(mainUnitCommand, changedItem, siteDesignerFamilyInstance, itemsToSync);

            // OrderBy is stable, so the main unit moves to the front while the sensors keep their
            // stored order.
            List<SettingsItem> sortedItems = itemsToSync.OrderBy(item => string.Equals(item.linkedId, mainUnitCommand.GetItem().linkedId) ? 0 : 1).ToList();

            foreach (SettingsItem item in sortedItems)
            {
                if (!syncPositions.TryGetValue(item.linkedId, out XYZ targetPosition))
                {
                    continue;
                }

                Logger.Info(string.Format("Sync Position: {0}, X: {1}, Y: {2}, Z: {3}", item.name ?? item.modelShortName, targetPosition.X, targetPosition.Y, targetPosition.Z));

                // The log and the data-file list are passed by ref, so they accumulate across
                // every item placed in this loop.
                FamilyInstance syncedFamilyInstance = ElementUpdater.AddFamilyInstance(uidoc, siteDesignerSettingsMain, item, targetPosition, productsList, zenneRiaProduct, filePath, loadedFamily, ref siteDesignerImportLog, ref mainUnitDataFiles);

                // Electrical processing runs only for items that actually produced an instance.
                if (syncedFamilyInstance != null)
                {
                    SiteDesignerElectrics.ProcessSettingsItem(uidoc, item, syncedFamilyInstance, siteDesignerSettingsMain);
                }
            }
        }
        catch (Exception ex)
        {
            // Only the message is logged and the user gets no dialog; items placed before the
            // exception stay in the model.
            Logger.Error("Error syncing nested FamilyInstance: " + ex.Message);
        }
    }

    /// <summary>
    /// Builds the main unit sync command from the changed item.
    /// </summary>
    private static ItemGroup BuildMainUnitSyncCommand(SettingsItem changedItem, SiteDesignerSettings siteDesignerSettingsMain)
    {
        List<MainUnit> mainUnits = siteDesignerSettingsMain.Settings?.items?.mainUnits;
        if (mainUnits == null || mainUnits.Count == 0)
        {
            return null;
        }

        // The item is first tried as a main unit, then as a child through ParentLinkId; with
        // duplicate linkedIds the first match wins.
        MainUnit mainUnit = mainUnits.FirstOrDefault(mu => mu.linkedId == changedItem.linkedId);
        if (mainUnit != null)
        {
            return BuildCommandFromMainUnit(mainUnit);
        }

        if (!string.IsNullOrEmpty(changedItem.ParentLinkId))
        {
            mainUnit = mainUnits.FirstOrDefault(mu => mu.linkedId == changedItem.ParentLinkId);
            if (mainUnit != null)
            {
                return BuildCommandFromMainUnit(mainUnit);
            }
        }

        return null;
    }

    /// <summary>
    /// Builds a sync command from a main unit.
    /// </summary>
    private static ItemGroup BuildCommandFromMainUnit(MainUnit mainUnit)
    {
        ItemGroup command = new();
        command.SetItem(mainUnit);

        if (mainUnit.sensorUnits != null && mainUnit.sensorUnits.Count > 0)
        {
            // AddRange copies the references into the group's own list, so changing the group's
            // children leaves mainUnit.sensorUnits untouched.
            command.GetChildren().AddRange(mainUnit.sensorUnits);
        }

        return command;
    }

    /// <summary>
    /// Gets list of items that will be synced.
    /// </summary>
    private static List<SettingsItem> GetItemsToSync(ItemGroup command, UIDocument uidoc)
    {
        List<SettingsItem> itemsToSync = new();

        // The main unit is added before its sensors; the confirmation dialog's First() call
        // depends on this order.
        if (!HasPlacedSensors(command.GetItem(), uidoc))
        {
            itemsToSync.Add(command.GetItem());
        }

        foreach (SettingsItem sensorUnit in command.GetChildren())
        {
            if (!HasPlacedSensors(sensorUnit, uidoc))
            {
                itemsToSync.Add(sensorUnit);
            }
        }

        return itemsToSync;
    }

    /// <summary>
    /// Checks if the FamilyInstance placed for the item belongs to a nested Site Designer family.
    /// </summary>
    private static bool HasNestedSiteDesignerFamilyInstances(UIDocument uidoc, SettingsItem item, ImportExportLogger siteDesignerImportLog)
    {
        // An item without a linkedId cannot be matched to an instance and is treated as not
        // nested.
        if (string.IsNullOrEmpty(item.linkedId))
        {
            return false;
        }

        try
        {
            List<BuiltInCategory> builtInCategories = new()
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            // Collects elements of the two device categories that pass the IsZenneRia check, then
            // reads their stored camera data keyed by element id.
            var sdFamilyInstancesOnView = uidoc.Document.GetElements(builtInCategories, true)
                .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance))
                .ToList();

            if (sdFamilyInstancesOnView.Count == 0)
            {
                return false;
            }

            var sdFamilyInstanceDictionary = CameraItemIndex.ReadCameraItems(uidoc, sdFamilyInstancesOnView.Select(x => x.Id).ToList(), null);

            // An entry matches when its link id equals the item's and its recorded element id is
            // either absent or equal to the element that holds it; an entry recording a different
            // element is ignored.
            var matchingEntry = sdFamilyInstanceDictionary.FirstOrDefault(x => x.Value?.SiteDesignerLinkId == item.linkedId && (!x.Value.ElementId.HasValue || x.Value.ElementId.Value == x.Key.GetValue()));
            // FirstOrDefault on a dictionary yields a default pair with a null Key when nothing
            // matches.
            if (matchingEntry.Key == null)
            {
                return false;
            }

            FamilyInstance familyInstance = uidoc.Document.GetElement(matchingEntry.Key) as FamilyInstance;
            if (familyInstance != null)
            {
                string familyName = familyInstance.Symbol?.Family?.Name ?? string.Empty;
                // The family counts as nested when its name equals one table string or contains
                // another, both compared case-insensitively.
                bool isNested = familyName.Equals(StringTable.Get(-510954816), StringComparison.OrdinalIgnoreCase) || familyName.IndexOf(StringTable.Get(-510943351), StringComparison.OrdinalIgnoreCase) >= 0;
                if (isNested)
                {
                    Logger.Info(StringTable.Get(-510943233) + item.name + StringTable.Get(-510943292) + familyName);
                }
                return isNested;
            }

            return false;
        }
        catch (Exception ex)
        {
            // A lookup failure is logged and reported as not nested, so the sync goes on.
            Logger.Error(StringTable.Get(-510944221) + ex.Message, ex);
            return false;
        }
    }

    /// <summary>
    /// Checks if a FamilyInstance with the item's linkId is already placed.
    /// </summary>
    private static bool HasPlacedSensors(SettingsItem item, UIDocument uidoc)
    {
        // Used for the main unit and for sensors alike; the matching rule is the same as in
        // HasNestedSiteDesignerFamilyInstances.
        if (string.IsNullOrEmpty(item.linkedId))
        {
            return false;
        }

        try
        {
            List<BuiltInCategory> builtInCategories = new()
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            var sdFamilyInstancesOnView = uidoc.Document.GetElements(builtInCategories, true)
                .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance))
                .ToList();

            if (sdFamilyInstancesOnView.Count == 0)
            {
                return false;
            }

            var sdFamilyInstanceDictionary = CameraItemIndex.ReadCameraItems(uidoc, sdFamilyInstancesOnView.Select(x => x.Id).ToList(), null);

            return sdFamilyInstanceDictionary.Any(x => x.Value?.SiteDesignerLinkId == item.linkedId && (!x.Value.ElementId.HasValue || x.Value.ElementId.Value == x.Key.GetValue()));
        }
        catch
        {
            // Any exception reports the item as not placed, so it is kept in the sync list.
            return false;
        }
    }

    /// <summary>
    /// Shows a confirmation dialog to the user asking if they want to sync.
    /// Returns true if user clicks Yes, false if they click No.
    /// </summary>
    private static bool ShowSyncConfirmationDialog(ItemGroup command, List<SettingsItem> itemsToSync)
    {
        StringBuilder message = new StringBuilder("You are about to sync the following items:\n\n");
        message.AppendLine();
        message.AppendLine();

        // The three branches below choose the summary line. The count in the first one uses every
        // child of the group, so 3 sensors with 1 already placed still shows 3.
        bool hasMainUnit = itemsToSync.Any(x => x.linkedId == command.GetItem().linkedId);
        bool hasSensorUnits = itemsToSync.Any(x => string.Equals(x.ItemType, "SensorUnit", StringComparison.OrdinalIgnoreCase));

        if (hasMainUnit && hasSensorUnits)
        {
            message.AppendLine(string.Format("Main Unit with {0} sensor units", command.GetChildren().Count));
            message.AppendLine();
            message.AppendLine("Do you want to continue?");
        }
        else if (hasMainUnit)
        {
            // First() is the main unit here, because GetItemsToSync always adds it before any
            // sensors.
            message.AppendLine("Main Unit: " + (itemsToSync.First().name ?? itemsToSync.First().modelShortName) + " (1 camera)");
            message.AppendLine();
            message.AppendLine("Do you want to continue?");
        }
        else if (hasSensorUnits)
        {
            message.AppendLine("Main Unit: " + (command.GetItem().name ?? command.GetItem().modelShortName) + StringTable.Get(-510943929));
            message.AppendLine();
            message.AppendLine("Do you want to continue?");
        }
        else
        {
            // With no main unit and no SensorUnit-typed item, no dialog is shown and false cancels
            // the sync.
            return false;
        }

        message.AppendLine();
        foreach (SettingsItem item in itemsToSync)
        {
            // The label is based on linkedId matching the group's item, not on ItemType.
            string itemType = (item.linkedId == command.GetItem().linkedId) ? "Main Unit" : "Sensor Unit";
            message.AppendLine("• " + (item.name ?? item.modelShortName) + " (" + itemType + ")");
        }

        DialogResult dialogResult = MessageBox.Show(message.ToString(), "You are about to sync the following items:\n\n", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        // Only Yes confirms; No returns false and PlaceSiteItem stops before placing anything.
        return dialogResult == DialogResult.Yes;
    }

    /// <summary>
    /// Calculates where each item should be positioned for sync.
    /// </summary>
    private static Dictionary<string, XYZ> CalculateSyncPositions(ItemGroup command, SettingsItem changedItem, FamilyInstance mainFamilyInstance, List<SettingsItem> itemsToSync)
    {
        Dictionary<string, XYZ> positions = new();

        // Without a point location or bounding box an empty dictionary is returned, so nothing
        // gets placed.
        XYZ mainPosition = (mainFamilyInstance.Location as LocationPoint)?.Point;
        if (mainPosition == null)
        {
            return positions;
        }

        // A null view gives the model-space bounding box.
        var boundingBox = mainFamilyInstance.get_BoundingBox(null);
        if (boundingBox == null)
        {
            return positions;
        }

        double boxOffset = UnitUtils.ConvertToInternalUnits(0.15, UnitTypeId.Meters);

        bool changedIsMainUnit = command.GetItem().linkedId == changedItem.linkedId;

        // When the changed item is the main unit, only sensors get positions, in a row along +X.
        // Example: with Max.X = 10 ft and both offsets at 0.492 ft, the sensors land at X 10.492,
        // 11.969 and 13.445. Each step is 2·0.492 + 0.492 = 1.476 ft. Y and Z are copied from the
        // placed instance.
        if (changedIsMainUnit)
        {
            double currentX = boundingBox.Max.X + boxOffset;

            foreach (SettingsItem item in itemsToSync.Where(i => string.Equals(i.ItemType, "SensorUnit", StringComparison.OrdinalIgnoreCase)))
            {
                positions[item.linkedId] = new XYZ(currentX, mainPosition.Y, mainPosition.Z);
                currentX += _horZOffset * 2 + boxOffset;
            }
        }
        else
        {
            // Contains depends on itemsToSync holding the group's own item object, which
            // GetItemsToSync adds directly. The main unit goes left of the box: with Min.X = 8 ft
            // it lands at 8 − 0.492 − 0.984 = 6.524 ft.
            if (itemsToSync.Contains(command.GetItem()))
            {
                double mainUnitX = boundingBox.Min.X - boxOffset - _horZOffset * 2;
                positions[command.GetItem().linkedId] = new XYZ(mainUnitX, mainPosition.Y, mainPosition.Z);
            }

            double currentX = boundingBox.Max.X + boxOffset;

            // The changed sensor is excluded because its own instance already exists; the other
            // sensors line up to the right as in the main-unit case.
            foreach (SettingsItem item in itemsToSync.Where(i => string.Equals(i.ItemType, "SensorUnit", StringComparison.OrdinalIgnoreCase) && i.linkedId != changedItem.linkedId))
            {
                positions[item.linkedId] = new XYZ(currentX, mainPosition.Y, mainPosition.Z);
                currentX += _horZOffset * 2 + boxOffset;
            }
        }

        return positions;
    }

    /// <summary>
    /// Pairs one settings item with its child items. The children list starts empty, so GetChildren
    /// returns a list unless SetChildren replaced it with null.
    /// </summary>
    private sealed class ItemGroup
    {
        private SettingsItem item;
        private List<SettingsItem> children = new();

        public SettingsItem GetItem()
        {
            return item;
        }

        public void SetItem(SettingsItem value)
        {
            item = value;
        }

        public List<SettingsItem> GetChildren()
        {
            return children;
        }

        public void SetChildren(List<SettingsItem> value)
        {
            children = value;
        }
    }
}
