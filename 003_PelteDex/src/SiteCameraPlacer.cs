/*
 * Finds the main-unit group that a selected main unit or scan-child item from the site-designer
 * settings belongs to, and places the group members that are not yet in the Revit document.
 * PlaceCameras drives the flow. It resolves the group and stops with a warning if the main unit
 * already exists as a matching family instance. Otherwise it collects the members that no element
 * carries the link id of, asks the user to confirm, and works out X offsets beside the given
 * instance's bounding box. It then places and links each member, main unit first. The document
 * lookups read link data from security-device and electrical-equipment instances.
 */
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

internal static class SiteCameraPlacer
{
    private static readonly ProductSelectorLogger Logger = new(typeof(SiteCameraPlacer));

    /// <summary>
    /// Returns 0.15 m in Revit internal units (feet, about 0.492 ft). CalculatePositions doubles it
    /// to get each camera's width in the row.
    /// </summary>
    private static double GetCameraRadius()
    {
        return UnitUtils.ConvertToInternalUnits(0.15, UnitTypeId.Meters);
    }

    /// <summary>
    /// Returns silently if any of the four core arguments is null. Placement continues only when
    /// the item is a main unit or a SCAN_CHILD. The log and familyTypes are passed by ref through
    /// to each placement call.
    /// </summary>
    public static void PlaceCameras(
      UIDocument uiDocument,
      SettingsItem item,
      FamilyInstance instance,
      SiteDesignerSettings settings,
      List<ProductNew> products,
      List<ProductNew> additionalProducts,
      string path,
      Family family,
      ref ImportExportLog log,
      ref List<FamilyTypeEntry> familyTypes)
    {
        if (uiDocument == null || item == null || instance == null || settings == null)
            return;
        try
        {
            List<MainUnit> mainUnits = settings.Settings?.items?.mainUnits;
            // Main-unit status is decided by matching linkedId against the settings' main units.
            // Missing settings branches give false rather than an exception.
            bool isMainUnit = mainUnits?.Any(unit => unit.linkedId == item.linkedId) ?? false;
            bool isScanChild = string.Equals(item.ItemType, "SCAN_CHILD", StringComparison.OrdinalIgnoreCase);
            if (!isMainUnit && !isScanChild)
                return;
            CameraItemGroup group = FindCameraItemGroup(item, settings);
            if (group == null)
                return;
            // If the main unit is already in the document, nothing is placed, even when some of
            // its children are missing. The user is told through the logger, the import/export log
            // and a dialog.
            if (ParentExistsInDocument(uiDocument, group.MainItem(), log))
            {
                Logger.Warning(StringLookup.cob(996035769) + group.MainItem().name + StringLookup.cob(996035683));
                log.AddLogItem(SDImportExportLogItemType.Warning, StringLookup.cob(996035639) + group.MainItem().name + StringLookup.cob(996036038), 0L);
                MessageBox.Show($"The parent '{(group.MainItem().name ?? group.MainItem().modelShortName)}' " +
                                $"already exists in the document with ID " +
                                $"{group.MainItem().piaId} and will not be created.\n\n" +
                                "Please check the Import/Export log for details.",
                    "Scan Parent Already Exists",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An empty list means every member is already present. Declining the dialog also
            // cancels the whole placement.
            List<SettingsItem> source = GetMissingItems(group, uiDocument);
            if (source.Count == 0 || !ConfirmAddMissingItems(group, source))
                return;
            Dictionary<string, XYZ> positions = CalculatePositions(group, item, instance, source);
            // The sort key is 0 for the main item and 1 for every other item. OrderBy is stable,
            // so the main unit is placed first and the children keep their settings order.
            foreach (SettingsItem missingItem in source.OrderBy(x => x.linkedId != group.MainItem().linkedId ? 1 : 0))
            {
                // Items with no computed position are skipped. These are missing children that are
                // not SCAN_CHILD, and every item when the instance lacks a point location or a
                // bounding box.
                if (!positions.TryGetValue(missingItem.linkedId, out XYZ position))
                    continue;
                Logger.Info("Placing " + (missingItem.name ?? missingItem.modelShortName) + " at position: (" +
                            position.X.ToString("F2") + ", " + position.Y.ToString("F2") + ", " + position.Z.ToString("F2") + ")");
                FamilyInstance placedInstance = CameraInstancePlacer.blc(uiDocument, settings, missingItem, position, products, additionalProducts, path, family, ref log, ref familyTypes);
                // Linking runs only for items that the placer actually returned an instance for.
                if (placedInstance != null)
                    ConnectorLinker.LinkSettingsItem(uiDocument, missingItem, placedInstance, settings);
            }
        }
        catch (Exception ex)
        {
            // Only the message is logged. Items placed before the exception remain in the
            // document.
            Logger.Error("Error adding missing siblings: " + ex.Message);
        }
    }

    /// <summary>
    /// Checks first whether the item is itself a main unit, then whether it names a main unit
    /// through ParentLinkId. Returns null when there are no main units or neither lookup matches.
    /// </summary>
    private static CameraItemGroup FindCameraItemGroup(SettingsItem item, SiteDesignerSettings settings)
    {
        List<MainUnit> mainUnits = settings.Settings?.items?.mainUnits;
        if (mainUnits == null || mainUnits.Count == 0)
            return null;
        MainUnit mainUnit = mainUnits.FirstOrDefault(x => x.linkedId == item.linkedId);
        if (mainUnit != null)
            return CreateCameraItemGroup(mainUnit);
        if (!string.IsNullOrEmpty(item.ParentLinkId))
        {
            mainUnit = mainUnits.FirstOrDefault(y => y.linkedId == item.ParentLinkId);
            if (mainUnit != null)
                return CreateCameraItemGroup(mainUnit);
        }

        return null;
    }

    /// <summary>
    /// The main unit becomes the group's main item and its sensorUnits become the children.
    /// AddRange copies the references into the group's own list.
    /// </summary>
    private static CameraItemGroup CreateCameraItemGroup(MainUnit mainUnit)
    {
        CameraItemGroup group = new CameraItemGroup();
        group.SetMainItem(mainUnit);
        if (mainUnit.sensorUnits != null && mainUnit.sensorUnits.Count > 0)
            group.Children().AddRange(mainUnit.sensorUnits);
        return group;
    }

    /// <summary>
    /// The main item is checked first, so when it is missing it is always element 0, which
    /// ConfirmAddMissingItems relies on. Each check re-collects and re-reads every candidate
    /// element.
    /// </summary>
    private static List<SettingsItem> GetMissingItems(CameraItemGroup group, UIDocument uiDocument)
    {
        List<SettingsItem> list = new List<SettingsItem>();
        if (!ExistsInDocument(group.MainItem(), uiDocument))
            list.Add(group.MainItem());
        foreach (SettingsItem siteDesignerSettingsItem in group.Children())
        {
            if (!ExistsInDocument(siteDesignerSettingsItem, uiDocument))
                list.Add(siteDesignerSettingsItem);
        }
        return list;
    }

    /// <summary>
    /// Uses the same link-id lookup as ExistsInDocument, but also requires the matching element to
    /// be a FamilyInstance whose family name passes the name test below.
    /// </summary>
    private static bool ParentExistsInDocument(UIDocument uiDocument, SettingsItem item, ImportExportLog log)
    {
        if (string.IsNullOrEmpty(item.linkedId))
            return false;
        try
        {
            List<BuiltInCategory> categories =
                new List<BuiltInCategory>
                {
                    BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment
                };
            List<Element> elements = uiDocument.Document.GetElements(categories, true)
                .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance))
                .ToList();
            if (elements.Count == 0)
                return false;
            Dictionary<ElementId, CameraItemInfo> dictionary = CameraInfoReader.aia(uiDocument,
                elements.Select(id => id.Id)
                    .ToList(), null);
            // A row matches when its link id equals the item's and its stored ElementId is either
            // absent or equal to the element's own id. When nothing matches, FirstOrDefault
            // returns a default pair with a null Key, which the next check catches.
            var linkId = dictionary.FirstOrDefault(
                row => row.Value?.SiteDesignerLinkId == item.linkedId &&
                       (!row.Value.ElementId.HasValue ||
                        row.Value.ElementId.Value == row.Key.GetValue())
            );
            if (linkId.Key == null)
                return false;
            Element element = uiDocument.Document.GetElement(linkId.Key);
            if (!(element is FamilyInstance familyInstance))
                return false;
            string familyName = familyInstance.Symbol?.Family?.Name ?? string.Empty;
            // The comparison ignores case, and any family name that contains the substring passes.
            bool isMatch = familyName.Equals("AXIS P3818-PE PRISM", StringComparison.OrdinalIgnoreCase) ||
                           familyName.IndexOf("AXIS", StringComparison.OrdinalIgnoreCase) >= 0;
            if (isMatch)
            {
                 Logger.Info($"Found parent '{item.name}' in the document with the family Name '{familyName}");
            }
            return isMatch;
        }
        catch (Exception ex)
        {
            Logger.Error("Error checking for existing parent: " + ex.Message, ex);
            // An error counts as "not present", so the caller goes on to place the group.
            return false;
        }
    }

    /// <summary>
    /// An empty linkedId, or any exception while reading the elements, counts as missing, so that
    /// item is offered for placement.
    /// </summary>
    private static bool ExistsInDocument(SettingsItem item, UIDocument uiDocument)
    {
        if (string.IsNullOrEmpty(item.linkedId))
            return false;
        try
        {
            List<BuiltInCategory> categories = new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };
            List<Element> elements = uiDocument.Document.GetElements(categories, true)
                .Where(y => AxisCamera.IsZenneRia(y as FamilyInstance))
                .ToList();
            if (elements.Count == 0)
                return false;
            Dictionary<ElementId, CameraItemInfo> dictionary = CameraInfoReader.aia(uiDocument, elements.Select(id => id.Id).ToList(), null);
            return dictionary.Any(row => row.Value?.SiteDesignerLinkId == item.linkedId && (!row.Value.ElementId.HasValue || row.Value.ElementId.Value == row.Key.GetValue()));
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Builds the prompt from which kinds of items are missing, lists each item with its role, and
    /// returns true only on Yes. If neither the main item nor any SCAN_CHILD is missing, it returns
    /// false without showing a dialog.
    /// </summary>
    private static bool ConfirmAddMissingItems(CameraItemGroup group, List<SettingsItem> missingItems)
    {
        StringBuilder message = new StringBuilder(StringLookup.cob(996032681));
        message.AppendLine();
        message.AppendLine();
        bool containsMainItem = missingItems.Any(popup => popup.linkedId == group.MainItem().linkedId);
        bool containsScanChildren = missingItems.Any(child => string.Equals(child.ItemType, "SCAN_CHILD", StringComparison.OrdinalIgnoreCase));
        if (containsMainItem && containsScanChildren)
        {
            message.AppendLine($"The selected scan item '{group.Children().Count}' has multiple scan children infront.");
            message.AppendLine();
            message.AppendLine("Would you like to add the nominal cameras belonging to this scan item?");
        }
        else if (containsMainItem)
        {
            // First() is the main item here, because GetMissingItems adds the main item before any
            // child.
            message.AppendLine(StringLookup.cob(996032570) + (missingItems.First().name ?? missingItems.First().modelShortName) + StringLookup.cob(996032988));
            message.AppendLine();
            message.AppendLine(StringLookup.cob(996033021));
        }
        else if (containsScanChildren)
        {
            message.AppendLine(StringLookup.cob(996032931) + (group.MainItem().name ?? group.MainItem().modelShortName) + StringLookup.cob(996032955));
            message.AppendLine();
            message.AppendLine(StringLookup.cob(996032877));
        }
        else
            return false;
        message.AppendLine();
        foreach (SettingsItem missingItem in missingItems)
        {
            // The role label depends only on whether the item's linkedId equals the main item's.
            string role = missingItem.linkedId == group.MainItem().linkedId ? StringLookup.cob(996032816) : StringLookup.cob(996032806);
            message.AppendLine(StringLookup.cob(996034240) + (missingItem.name ?? missingItem.modelShortName) + StringLookup.cob(996077517) + role + StringLookup.cob(996077524));
        }
        return MessageBox.Show(message.ToString(), StringLookup.cob(996032681), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }

    /// <summary>
    /// Every position reuses the instance's Y and Z, and only X varies. The dictionary is keyed by
    /// linkedId and stays empty when the instance has no point location or no bounding box.
    /// </summary>
    private static Dictionary<string, XYZ> CalculatePositions(
      CameraItemGroup group,
      SettingsItem item,
      FamilyInstance instance,
      List<SettingsItem> missingItems)
    {
        Dictionary<string, XYZ> dictionary = new Dictionary<string, XYZ>();
        XYZ xyz = (instance.Location as LocationPoint)?.Point;
        if (xyz == null)
            return dictionary;
        BoundingBoxXYZ boundingBoxXyz = instance.get_BoundingBox(null);
        if (boundingBoxXyz == null)
            return dictionary;
        double internalUnits = UnitUtils.ConvertToInternalUnits(0.15, UnitTypeId.Meters);
        // Placing from the main unit lines its scan children up to the right. The first child sits
        // one gap (0.15 m) past Max.X, and each next child moves by 2r plus the gap, which is 0.45
        // m. With Max.X = 10 ft and a gap of 0.492 ft, children land at 10.492 ft, then 11.969 ft.
        if (group.MainItem().linkedId == item.linkedId)
        {
            double x1 = boundingBoxXyz.Max.X + internalUnits;
            foreach (SettingsItem settingsItem in missingItems.Where(child => string.Equals(child.ItemType, "SCAN_CHILD", StringComparison.OrdinalIgnoreCase)))
            {
                dictionary[settingsItem.linkedId] = new XYZ(x1, xyz.Y, xyz.Z);
                x1 = x1 + 2.0 * GetCameraRadius() + internalUnits;
            }
        }
        else
        {
            // When placing from a child whose main unit is missing, the main unit goes to the
            // left, at Min.X minus the gap minus 2r. That is 0.45 m (about 1.476 ft) left of the
            // bounding box.
            if (missingItems.Contains(group.MainItem()))
            {
                double x = boundingBoxXyz.Min.X - internalUnits - 2.0 * GetCameraRadius();
                dictionary[group.MainItem().linkedId] = new XYZ(x, xyz.Y, xyz.Z);
            }
            double x2 = boundingBoxXyz.Max.X + internalUnits;
            // The item the instance already represents is excluded, so it is not placed a second
            // time beside itself.
            foreach (SettingsItem settingsItem in missingItems.Where(snd => string.Equals(snd.ItemType, "SCAN_CHILD", StringComparison.OrdinalIgnoreCase) && snd.linkedId != item.linkedId))
            {
                dictionary[settingsItem.linkedId] = new XYZ(x2, xyz.Y, xyz.Z);
                x2 = x2 + 2.0 * GetCameraRadius() + internalUnits;
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Holds one main item and its children. Children() returns the live list, so callers such as
    /// CreateCameraItemGroup add to it directly.
    /// </summary>
    private sealed class CameraItemGroup
    {
        private SettingsItem mainItem;
        private List<SettingsItem> children = new List<SettingsItem>();

        public SettingsItem MainItem() => this.mainItem;

        public void SetMainItem(SettingsItem item) => this.mainItem = item;

        public List<SettingsItem> Children() => this.children;

        public void SetChildren(List<SettingsItem> items) => this.children = items;
    }
}
