/*
 * Connects placed devices to their parent equipment as power circuits, driven by link identifiers
 * read from site-designer settings items. ProcessSettingsItem classifies an item and sends it one
 * of two ways. Upward, a child panel or camera looks up its parent by ParentLinkId. Downward, a
 * controller or main unit gathers every child whose ParentLinkId equals its own linkedId. Both
 * ways scan the document's security-device and electrical-equipment elements, keep those passing
 * AxisCamera.IsZenneRia, and read their item data through CameraItemIndex; each attachment creates
 * a circuit in its own transaction unless one already links the pair, and errors are logged as
 * warnings.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using System.Collections.Generic;
using System.Linq;

internal static class SiteDesignerElectrics
{
    /// <summary>
    /// Shared by every member; failure paths report here instead of throwing to the caller.
    /// </summary>
    private static readonly ILogger logger = new ProductSelectorLogger(typeof(SiteDesignerElectrics));

    /// <summary>
    /// Handles one settings item and the family instance placed for it, and does nothing when any
    /// of the four arguments is null. All four flags are computed, but only the first true one, in
    /// the order panel, controller link, positioned camera, camera link, picks the path. So an item
    /// of panel type whose linkedId also appears among the controllers is treated as a panel.
    /// </summary>
    public static void ProcessSettingsItem(
        UIDocument uiDocument,
        SettingsItem settingsItem,
        FamilyInstance familyInstance,
        SiteDesignerSettings settings)
    {
        if (uiDocument == null || settingsItem == null || familyInstance == null || settings == null)
            return;

        try
        {
            // Item type strings compare ignoring case, so a value such as
            // "axisphysicalaccesspanel" still matches.
            var isPanel = string.Equals(settingsItem.ItemType, "AxisPhysicalAccessPanel", System.StringComparison.OrdinalIgnoreCase);
            // A missing settings tree at any level yields false through the null-conditional chain
            // and the ?? false fallback.
            var isControllerLink = settings.Settings?.items?.physicalAccessControllers?.Any(controller => controller.linkedId == settingsItem.linkedId) ?? false;
            var isPositionedCamera = string.Equals(settingsItem.ItemType, "AllaZaAxisCamera", System.StringComparison.OrdinalIgnoreCase);
            // Same membership test as for controllers, but against the main units' linkedId
            // values.
            var isCameraLink = settings.Settings?.items?.mainUnits?.Any(mainUnit => mainUnit.linkedId == settingsItem.linkedId) ?? false;

            logger.Debug($"Processing link {settingsItem.name}: isPanel={isPanel}, isControllerLink={isControllerLink}, isPositioningSystem={isPositionedCamera}, isCameraLink={isCameraLink}");

            if (isPanel)
            {
                AttachPanelToParentController(uiDocument, settingsItem, familyInstance, settings);
            }
            else if (isControllerLink)
            {
                AttachPanelsToController(uiDocument, settingsItem, familyInstance, settings);
            }
            else if (isPositionedCamera)
            {
                AttachCameraToParentPositioningSystem(uiDocument, settingsItem, familyInstance, settings);
            }
            else if (isCameraLink)
            {
                AttachCamerasToMainUnit(uiDocument, settingsItem, familyInstance, settings);
            }
        }
        catch (System.Exception ex)
        {
            // Anything the chosen helper lets escape is caught and logged, so no exception leaves
            // this method.
            logger.Warning("Error processing link " + settingsItem.name + ": " + ex.Message);
        }
    }

    /// <summary>
    /// Upward path for a panel. It finds the device whose SiteDesignerLinkId equals the panel's
    /// ParentLinkId and attaches the given instance to it. An empty ParentLinkId or a missing
    /// parent is only logged at debug level.
    /// </summary>
    private static void AttachPanelToParentController(
        UIDocument uiDocument,
        SettingsItem settingsItem,
        FamilyInstance familyInstance,
        SiteDesignerSettings settings)
    {
        if (string.IsNullOrEmpty(settingsItem.ParentLinkId))
        {
            logger.Debug("Panel link " + settingsItem.name + " has no parent controller");
            return;
        }

        var controller = FindParentByLinkId(uiDocument, settingsItem.ParentLinkId);

        if (controller == null)
        {
            logger.Debug("Parent controller not found for panel link " + settingsItem.name + " (parent ID: " + settingsItem.ParentLinkId + ")");
            return;
        }

        logger.Info("Auto-attaching panel " + settingsItem.name + " to controller " + controller.Name);

        AttachToController(uiDocument, familyInstance, controller);
    }

    /// <summary>
    /// Downward path for a controller. It attaches every qualifying device whose item data names
    /// this item's linkedId as ParentLinkId and has the panel item type. For example, with three
    /// matching entries where one key no longer resolves to a FamilyInstance, two panels are
    /// attached.
    /// </summary>
    private static void AttachPanelsToController(
        UIDocument uiDocument,
        SettingsItem settingsItem,
        FamilyInstance controller,
        SiteDesignerSettings settings)
    {
        try
        {
            var categories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            // Candidates come from both categories and are narrowed by AxisCamera.IsZenneRia; the
            // as-cast hands it null for elements that are not family instances.
            var devices = uiDocument.Document.GetElements(categories, true)
                .Where(element => AxisCamera.IsZenneRia(element as FamilyInstance))
                .ToList();

            if (devices.Count == 0)
            {
                logger.Debug("No Axis devices found for controller link " + settingsItem.name);
                return;
            }

            // Item data is read for all candidates in one call, with null passed as the third
            // argument. Each resulting pair's key is the element id resolved back through
            // GetElement below.
            var itemInfos = CameraItemIndex.ReadCameraItems(uiDocument, devices.Select(element => element.Id).ToList(), null);
            // Both tests must hold: ParentLinkId must equal linkedId by ordinal, case-sensitive
            // comparison, and the item type must match ignoring case. Pairs with null data fail
            // through the null-conditional checks.
            var panels = itemInfos
                .Where(pair => pair.Value?.ParentLinkId == settingsItem.linkedId && string.Equals(pair.Value?.ItemType, "AxisPhysicalAccessPanel", System.StringComparison.OrdinalIgnoreCase))
                .Select(pair => uiDocument.Document.GetElement(pair.Key) as FamilyInstance)
                .Where(panel => panel != null)
                .ToList();

            logger.Debug(string.Format("Found {0} panel devices belonging to controller {1}", settingsItem.name, panels.Count));

            int attached = 0;
            foreach (var item in panels)
            {
                logger.Info("Auto-attaching panel " + item.Name + " to controller " + controller.Name);
                AttachToController(uiDocument, item, controller);
                attached++;
            }

            logger.Info(string.Format("Completed auto-attachment for controller link {0}: {1}/{2} panels attached",
                settingsItem.name, attached, panels.Count));
        }
        catch (System.Exception ex)
        {
            logger.Warning("Error processing controller link " + settingsItem.name + ": " + ex.Message);
        }
    }

    /// <summary>
    /// Returns the device whose item data carries SiteDesignerLinkId equal to linkId, searching the
    /// same filtered device set as the downward paths. The document is scanned again on every call.
    /// If several devices share the id, the first pair in the returned order wins. Any exception is
    /// logged and reported as not found, so callers only need a null check.
    /// </summary>
    private static FamilyInstance FindParentByLinkId(UIDocument uiDocument, string linkId)
    {
        if (string.IsNullOrEmpty(linkId))
        {
            return null;
        }

        try
        {
            var categories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            var devices = uiDocument.Document.GetElements(categories, true)
                .Where(element => AxisCamera.IsZenneRia(element as FamilyInstance))
                .ToList();

            if (devices.Count == 0)
            {
                return null;
            }

            var itemInfos = CameraItemIndex.ReadCameraItems(uiDocument, devices.Select(element => element.Id).ToList(), null);
            // The parent is matched on SiteDesignerLinkId, not on linkedId, which is what the
            // settings flags above compare.
            var match = itemInfos.FirstOrDefault(pair => pair.Value?.SiteDesignerLinkId == linkId);

            // When nothing matches, FirstOrDefault yields a default pair whose Value is null, so
            // this test separates "no match" from a found entry.
            if (match.Value == null)
            {
                return null;
            }

            return uiDocument.Document.GetElement(match.Key) as FamilyInstance;
        }
        catch (System.Exception ex)
        {
            logger.Warning("Error finding parent controller with link ID " + linkId + ": " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Creates a power circuit holding only the device and selects the controller as its panel. The
    /// existence check runs first so that processing the same item again does not add a second
    /// circuit.
    /// </summary>
    private static void AttachToController(
        UIDocument uiDocument,
        FamilyInstance device,
        FamilyInstance controller)
    {
        try
        {
            bool exists = IsAttachedToController(device, controller);
            if (exists)
            {
                logger.Debug("System already exists: Panel " + device.Name + " attached to controller " + controller.Name);
                return;
            }

            // Revit only accepts model changes inside a started transaction; the using block
            // disposes it after commit or rollback.
            using (Transaction transaction = new Transaction(uiDocument.Document, "Attach device to controller"))
            {
                transaction.Start();
                try
                {
                    var electricalSystem = ElectricalSystem.Create(
                        uiDocument.Document,
                        new List<ElementId> {
                            device.Id
                        },
                        ElectricalSystemType.PowerCircuit);

                    // If SelectPanel throws, the catch below rolls back, which also discards the
                    // circuit just created in the same transaction.
                    electricalSystem.SelectPanel(controller);
                    transaction.Commit();
                    logger.Info("Successfully attached panel " + device.Name + " to controller " + controller.Name);
                }
                catch (System.Exception ex)
                {
                    transaction.RollBack();
                    logger.Warning("Failed to attach panel " + device.Name + " to controller " + controller.Name + ": " + ex.Message);
                }
            }
        }
        catch (System.Exception ex)
        {
            // Covers failures outside the inner try, such as constructing or starting the
            // transaction.
            logger.Warning("Error in ciu: " + ex.Message);
        }
    }

    /// <summary>
    /// Tells whether the device already has a power circuit fed by the controller. A circuit
    /// matches when its panel name equals the controller's name ignoring case, or when any
    /// connector reference on it is owned by the controller element. No MEP model, other circuit
    /// types and any exception all give false, so the caller goes on to create a circuit.
    /// </summary>
    private static bool IsAttachedToController(FamilyInstance device, FamilyInstance controller)
    {
        try
        {
            if (device.MEPModel == null)
                return false;

            var electricalSystems = device.MEPModel.GetElectricalSystems();
            if (electricalSystems == null)
                return false;

            foreach (var electricalSystem in electricalSystems)
            {
                if (electricalSystem.SystemType != ElectricalSystemType.PowerCircuit)
                    continue;

                if (string.Equals(electricalSystem.PanelName, controller.Name, System.StringComparison.OrdinalIgnoreCase))
                    return true;

                // Alternatif olarak: sistem balant noktalarna gidip kontrol ederiz.
                if (electricalSystem.ConnectorManager == null)
                    continue;

                // Unlike the name test, comparing owner ids identifies the controller element
                // itself.
                foreach (Connector connector in electricalSystem.ConnectorManager.Connectors)
                {
                    foreach (Connector reference in connector.AllRefs)
                    {
                        if (reference.Owner?.Id == controller.Id)
                            return true;
                    }
                }
            }
        }
        catch (System.Exception)
        {
            // Hatalarda yoksayalm.
        }
        return false;
    }


    /// <summary>
    /// Upward path for a positioned camera, mirroring the panel path. The parent found through
    /// ParentLinkId is treated as a positioning system and the camera instance is attached to it.
    /// </summary>
    private static void AttachCameraToParentPositioningSystem(
        UIDocument uiDocument,
        SettingsItem settingsItem,
        FamilyInstance familyInstance,
        SiteDesignerSettings settings)
    {
        if (string.IsNullOrEmpty(settingsItem.ParentLinkId))
        {
            logger.Debug("Camera link " + settingsItem.name + " has no parent controller");
            return;
        }

        var positioningSystem = FindParentByLinkId(uiDocument, settingsItem.ParentLinkId);

        if (positioningSystem == null)
        {
            logger.Debug("Parent positioning system not found for camera link " + settingsItem.name + " (parent ID: " + settingsItem.ParentLinkId + ")");
            return;
        }

        logger.Info("Auto-attaching camera " + settingsItem.name + " to positioning system " + positioningSystem.Name);

        AttachCameraToPositioningSystem(uiDocument, familyInstance, positioningSystem);
    }

    /// <summary>
    /// Downward path for a main unit. It gathers devices whose ParentLinkId equals this item's
    /// linkedId and whose type is the positioned-camera type, and attaches each to the given
    /// main-unit instance. Discovery and filtering follow the same rules as the controller path.
    /// </summary>
    private static void AttachCamerasToMainUnit(
        UIDocument uiDocument,
        SettingsItem settingsItem,
        FamilyInstance mainUnit,
        SiteDesignerSettings settings)
    {
        try
        {
            var categories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            var devices = uiDocument.Document.GetElements(categories, true)
                .Where(element => AxisCamera.IsZenneRia(element as FamilyInstance))
                .ToList();

            if (devices.Count == 0)
            {
                logger.Debug("No Axis camera devices found for Position System  " + settingsItem.name);
                return;
            }

            var itemInfos = CameraItemIndex.ReadCameraItems(uiDocument, devices.Select(element => element.Id).ToList(), null);
            // The item type test ignores case, while the ParentLinkId test is an exact ordinal
            // comparison.
            var cameras = itemInfos
                .Where(pair => pair.Value?.ParentLinkId == settingsItem.linkedId && string.Equals(pair.Value?.ItemType, "AllaZaAxisCamera", System.StringComparison.OrdinalIgnoreCase))
                .Select(pair => uiDocument.Document.GetElement(pair.Key) as FamilyInstance)
                .Where(camera => camera != null)
                .ToList();

            logger.Debug(string.Format("Found {0} camera devices belonging to Position system {1}", settingsItem.name, cameras.Count));

            int attached = 0;
            foreach (var item in cameras)
            {
                logger.Info("Auto-attaching camera " + item.Name + " to positioning system " + mainUnit.Name);
                AttachCameraToPositioningSystem(uiDocument, item, mainUnit);
                attached++;
            }

            logger.Info(string.Format("Completed auto-attachment for camera link {0}: {1}/{2} cameras attached",
                settingsItem.name, attached, cameras.Count));
        }
        catch (System.Exception ex)
        {
            logger.Warning("Error processing Main unit link " + settingsItem.name + ": " + ex.Message);
        }
    }


    /// <summary>
    /// Same circuit creation as for controllers, with the camera as the only circuit member and the
    /// positioning system as its panel.
    /// </summary>
    private static void AttachCameraToPositioningSystem(
        UIDocument uiDocument,
        FamilyInstance camera,
        FamilyInstance positioningSystem)
    {
        try
        {
            bool exists = IsAttachedToPositioningSystem(camera, positioningSystem);
            if (exists)
            {
                logger.Debug("System already exists: Panel " + camera.Name + " attached to controller " + positioningSystem.Name);
                return;
            }

            // Each camera gets its own transaction. A failed camera rolls back alone, while
            // cameras attached earlier in the loop stay committed.
            using (Transaction transaction = new Transaction(uiDocument.Document, "Attach camera to Positioning System"))
            {
                transaction.Start();
                try
                {
                    var electricalSystem = ElectricalSystem.Create(
                        uiDocument.Document,
                        new List<ElementId> {
                            camera.Id
                        },
                        ElectricalSystemType.PowerCircuit);

                    electricalSystem.SelectPanel(positioningSystem);
                    transaction.Commit();
                    logger.Info("Successfully attached panel " + camera.Name + " to controller " + positioningSystem.Name);
                }
                catch (System.Exception ex)
                {
                    transaction.RollBack();
                    logger.Warning("Failed to attach panel " + camera.Name + " to controller " + positioningSystem.Name + ": " + ex.Message);
                }
            }
        }
        catch (System.Exception ex)
        {
            logger.Warning("Error in vev: " + ex.Message);
        }
    }

    /// <summary>
    /// Same detection as for controllers, applied to a camera and a positioning system. It tries a
    /// panel-name match ignoring case, then connector owners by element id. Any exception or a
    /// missing MEP model yields false.
    /// </summary>
    private static bool IsAttachedToPositioningSystem(FamilyInstance camera, FamilyInstance positioningSystem)
    {
        try
        {
            if (camera.MEPModel == null)
                return false;

            var electricalSystems = camera.MEPModel.GetElectricalSystems();
            if (electricalSystems == null)
                return false;

            foreach (var electricalSystem in electricalSystems)
            {
                if (electricalSystem.SystemType != ElectricalSystemType.PowerCircuit)
                    continue;

                if (string.Equals(electricalSystem.PanelName, positioningSystem.Name, System.StringComparison.OrdinalIgnoreCase))
                    return true;

                if (electricalSystem.ConnectorManager == null)
                    continue;

                foreach (Connector connector in electricalSystem.ConnectorManager.Connectors)
                {
                    foreach (Connector reference in connector.AllRefs)
                    {
                        if (reference.Owner?.Id == positioningSystem.Id)
                            return true;
                    }
                }
            }
        }
        catch (System.Exception)
        {
            // Hatalarda yoksayalm.
        }
        return false;
    }
}
