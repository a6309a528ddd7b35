/*
 * Wires Revit family instances into electrical power circuits by following the parent and child
 * links recorded in site-designer settings. ApplySettings classifies an item by its ItemType and
 * by whether its linkedId appears among the settings' physical access controllers or main units.
 * It then either connects the instance to its parent or connects the instance's children to it.
 * Candidates come from security-device and electrical-equipment instances that pass IsZenneRia,
 * read through CameraInfoLookup. A parent is the instance whose SiteDesignerLinkId equals the
 * item's ParentLinkId; children are those whose ParentLinkId equals the item's linkedId. Each link
 * runs in its own transaction, and errors are logged as warnings rather than thrown.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

internal static class SiteDesignerApplier
{
    /// <summary>
    /// Shared by every method here; the [CHILD] and [MU] tags in messages separate the
    /// child-controller and main-unit paths in the log.
    /// </summary>
    private static readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger Log = new PelteDex.RenraBex.Infrastructure.Logger.ProductSelectorLogger(typeof(SiteDesignerApplier));

    public static void ApplySettings(UIDocument uiDocument, SettingsItem item, FamilyInstance instance, SiteDesignerSettings settings)
    {
        // Any null argument ends the call silently, with no log entry and no connection attempt.
        if (uiDocument == null || item == null || instance == null || settings == null) return;

        try
        {
            // The ItemType tests ignore case, so "AccessController" and "accesscontroller" both
            // match.
            bool isAccessController = string.Equals(item.ItemType, "accesscontroller", StringComparison.OrdinalIgnoreCase);
            // Comparing to true turns a null anywhere in the Settings.items chain into false
            // instead of throwing.
            bool matchesAccessController = settings.Settings?.items?.physicalAccessControllers?.Any(p => p.linkedId == item.linkedId) == true;
            bool isMainUnit = string.Equals(item.ItemType, "mainunit", StringComparison.OrdinalIgnoreCase);
            bool matchesMainUnit = settings.Settings?.items?.mainUnits?.Any(h => h.linkedId == item.linkedId) == true;

            Log.Debug($"[PowerX] {item.name} debug: AccessController={isAccessController}, AC_Match={matchesAccessController}, MainUnit={isMainUnit}, MU_Match={matchesMainUnit}");

            // The branches are exclusive and checked in this order. For example, an item with
            // ItemType "accesscontroller" whose linkedId is also in physicalAccessControllers only
            // gets connected to its parent. It never gets its children connected here.
            if (isAccessController)
            {
                ConnectAccessControllerToParent(uiDocument, item, instance, settings);
            }
            else if (matchesAccessController)
            {
                ConnectChildAccessControllers(uiDocument, item, instance, settings);
            }
            else if (isMainUnit)
            {
                ConnectMainUnitToParent(uiDocument, item, instance, settings);
            }
            else if (matchesMainUnit)
            {
                ConnectMainUnitChildren(uiDocument, item, instance, settings);
            }
        }
        catch (Exception ex)
        {
            // Catches failures from the classification step or from a helper that escape the
            // helpers' own handling; the item is skipped and the caller continues.
            Log.Warning($"[PowerX] Ошибка обработки {item.name}: {ex.Message}");
        }
    }

    private static void ConnectAccessControllerToParent(
        UIDocument uiDocument,
        SettingsItem item,
        FamilyInstance instance,
        SiteDesignerSettings settings)
    {
        // Without a ParentLinkId there is nothing to look up, so the instance is left unconnected.
        if (string.IsNullOrEmpty(item.ParentLinkId))
        {
            Log.Debug($"[PowerX] {item.name} не имеет ParentLinkId для электропитания");
            return;
        }

        var parent = FindParentDevice(uiDocument, item.ParentLinkId);
        if (parent == null)
        {
            Log.Debug($"[PowerX] {item.name}: материнское устройство с LinkId {item.ParentLinkId} не найдено");
            return;
        }

        Log.Info($"[PowerX] {item.name} электропитается от {parent.Name}");
        // The instance is the device and the found parent acts as the panel of the new circuit.
        ConnectToPanel(uiDocument, instance, parent);
    }

    private static void ConnectChildAccessControllers(
        UIDocument uiDocument,
        SettingsItem item,
        FamilyInstance instance,
        SiteDesignerSettings settings)
    {
        try
        {
            // The search covers both security devices and electrical equipment, because a parent
            // or child may be modelled in either category. Only objects that pass IsZenneRia are
            // considered.
            var elements = uiDocument.Document.GetElements(
                new List<BuiltInCategory> {
                    BuiltInCategory.OST_SecurityDevices,
                    BuiltInCategory.OST_ElectricalEquipment
                }, true)
                .Where(e => AxisCamera.IsZenneRia(e as FamilyInstance))
                .ToList();

            if (elements.Count == 0)
            {
                Log.Debug($"[PowerX][CHILD] {item.name}: обратные устройства не найдены");
                return;
            }

            // Keeps only entries that have camera info, name this item's linkedId as their
            // ParentLinkId, and have ItemType "accesscontroller" in any case. Those entries are
            // then resolved back to family instances, and ids that no longer give a FamilyInstance
            // are dropped.
            var children = CameraInfoLookup.ReadCameraInfos(uiDocument, elements.Select(e => e.Id).ToList(), null)
                .Where(kvp => kvp.Value != null && kvp.Value.ParentLinkId == item.linkedId && string.Equals(kvp.Value.ItemType, "accesscontroller", StringComparison.OrdinalIgnoreCase))
                .Select(kvp => uiDocument.Document.GetElement(kvp.Key) as FamilyInstance)
                .Where(fi => fi != null)
                .ToList();

            Log.Debug($"[PowerX][CHILD] {item.name}: найдено {children.Count} дочерних контроллеров/DPS");

            // ConnectToPanel handles its own errors, so this count equals children.Count; the
            // final log reports attempts, not confirmed circuits.
            int connected = 0;
            foreach (var child in children)
            {
                Log.Info($"[PowerX][CHILD] Подключаем {child.Name} к {instance.Name}");
                // Direction is the reverse of ConnectAccessControllerToParent: each child is the
                // device and this item's instance is the panel.
                ConnectToPanel(uiDocument, child, instance);
                connected++;
            }

            Log.Info($"[PowerX][CHILD] {item.name}: обработано {connected}/{children.Count} дочерних устройств");
        }
        catch (Exception ex)
        {
            Log.Warning($"[PowerX][CHILD] {item.name} ошибка: {ex.Message}");
        }
    }

    private static void ConnectMainUnitToParent(
        UIDocument uiDocument,
        SettingsItem item,
        FamilyInstance instance,
        SiteDesignerSettings settings)
    {
        if (string.IsNullOrEmpty(item.ParentLinkId))
        {
            Log.Debug($"[PowerX][MU] {item.name} не имеет ParentLinkId для электропитания");
            return;
        }

        var parent = FindParentDevice(uiDocument, item.ParentLinkId);
        if (parent == null)
        {
            Log.Debug($"[PowerX][MU] {item.name}: материнское устройство с LinkId {item.ParentLinkId} не найдено");
            return;
        }

        Log.Info($"[PowerX][MU] {item.name} электропитается от {parent.Name}");
        // Same lookup as the access-controller path, but the circuit is made through
        // ConnectToMainUnit.
        ConnectToMainUnit(uiDocument, instance, parent);
    }

    private static void ConnectMainUnitChildren(
        UIDocument uiDocument,
        SettingsItem item,
        FamilyInstance instance,
        SiteDesignerSettings settings)
    {
        try
        {
            var categories = new List<BuiltInCategory> {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };
            var elements = uiDocument.Document.GetElements(categories, true)
                .Where(e => AxisCamera.IsZenneRia(e as FamilyInstance))
                .ToList();

            if (elements.Count == 0)
            {
                Log.Debug($"[PowerX][MU] {item.name}: дочерние камеры не найдены");
                return;
            }

            // Same filter as for child access controllers, except that children must have ItemType
            // "mainunit".
            var children = CameraInfoLookup.ReadCameraInfos(uiDocument, elements.Select(e => e.Id).ToList(), null)
                .Where(kvp => kvp.Value != null && kvp.Value.ParentLinkId == item.linkedId && string.Equals(kvp.Value.ItemType, "mainunit", StringComparison.OrdinalIgnoreCase))
                .Select(kvp => uiDocument.Document.GetElement(kvp.Key) as FamilyInstance)
                .Where(fi => fi != null)
                .ToList();

            Log.Debug($"[PowerX][MU] {item.name}: найдено {children.Count} дочерних камер");

            int connected = 0;
            foreach (var child in children)
            {
                Log.Info($"[PowerX][MU] Подключаем {child.Name} к {instance.Name}");
                // Each matching child is the device and this main unit is the panel.
                ConnectToMainUnit(uiDocument, child, instance);
                connected++;
            }

            Log.Info($"[PowerX][MU] {item.name}: обработано {connected}/{children.Count} камер");
        }
        catch (Exception ex)
        {
            Log.Warning($"[PowerX][MU] {item.name} ошибка: {ex.Message}");
        }
    }

    /// <summary>
    /// Rescans the document and rereads camera infos on every call. Returns null for an empty
    /// linkId, when no candidate matches, or when the lookup throws.
    /// </summary>
    private static FamilyInstance FindParentDevice(UIDocument uiDocument, string linkId)
    {
        if (string.IsNullOrEmpty(linkId)) return null;

        try
        {
            var categories = new List<BuiltInCategory> { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };
            var elements = uiDocument.Document.GetElements(categories, true)
                .Where(e => AxisCamera.IsZenneRia(e as FamilyInstance))
                .ToList();

            if (elements.Count == 0) return null;

            var symbols = CameraInfoLookup.ReadCameraInfos(uiDocument, elements.Select(e => e.Id).ToList(), null);
            // Matches on SiteDesignerLinkId, not linkedId; if several instances share the id, the
            // first in enumeration order is used.
            var match = symbols.FirstOrDefault(kvp =>
                kvp.Value != null &&
                kvp.Value.SiteDesignerLinkId == linkId);

            // FirstOrDefault on key/value pairs yields a default pair with a null Value when
            // nothing matches, so Value is tested rather than the pair itself.
            if (match.Value == null)
            {
                return null;
            }

            // The cast gives null if the matched element is not a FamilyInstance.
            return uiDocument.Document.GetElement(match.Key) as FamilyInstance;
        }
        catch (Exception ex)
        {
            Log.Warning($"[PowerX] Ошибка поиска материнского устройства {linkId}: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Creates a power circuit holding only the device and assigns the panel to it, inside one
    /// named transaction.
    /// </summary>
    private static void ConnectToPanel(UIDocument uiDocument, FamilyInstance device, FamilyInstance panel)
    {
        try
        {
            // Checked before the transaction opens, so an existing link causes no document change
            // and no second circuit.
            if (IsAlreadyConnected(device, panel))
            {
                Log.Debug($"[PowerX] {device.Name}: уже подключен к {panel.Name}, пропускаем");
                return;
            }

            using (var transaction = new Transaction(uiDocument.Document, "PowerX Connect Electrical"))
            {
                transaction.Start();

                try
                {
                    var deviceIds = new List<ElementId> { device.Id };
                    // Creating the circuit and selecting the panel must both succeed before
                    // Commit; otherwise the created system is discarded by the rollback below.
                    var system = ElectricalSystem.Create(uiDocument.Document, deviceIds, ElectricalSystemType.PowerCircuit);

                    system.SelectPanel(panel);
                    transaction.Commit();

                    Log.Info($"[PowerX] {device.Name} подключен к {panel.Name}");
                }
                catch (Exception ex)
                {
                    // Rolling back inside the using block keeps a half-built circuit out of the
                    // document; the failure is logged and the caller carries on.
                    transaction.RollBack();
                    Log.Warning($"[PowerX] Ошибка подключения {device.Name} к {panel.Name}: {ex.Message}");
                }
            }
        }
        catch (Exception ex)
        {
            // Covers failures outside the inner block, such as in creating or starting the
            // transaction.
            Log.Warning($"[PowerX] Ошибка электроподключения: {ex.Message}");
        }
    }

    /// <summary>
    /// Follows the same steps as ConnectToPanel, with its own transaction name and the [MU] tag on
    /// the outer error message.
    /// </summary>
    private static void ConnectToMainUnit(UIDocument uiDocument, FamilyInstance device, FamilyInstance panel)
    {
        try
        {
            if (IsAlreadyConnected(device, panel))
            {
                Log.Debug($"[PowerX] {device.Name}: уже подключен к {panel.Name}, пропускаем");
                return;
            }

            using (var transaction = new Transaction(uiDocument.Document, "PowerX Connect MainUnit Electrical"))
            {
                transaction.Start();

                try
                {
                    var deviceIds = new List<ElementId> { device.Id };
                    var system = ElectricalSystem.Create(uiDocument.Document, deviceIds, ElectricalSystemType.PowerCircuit);

                    system.SelectPanel(panel);
                    transaction.Commit();

                    Log.Info($"[PowerX] {device.Name} подключен к {panel.Name}");
                }
                catch (Exception ex)
                {
                    transaction.RollBack();
                    Log.Warning($"[PowerX] Ошибка подключения {device.Name} к {panel.Name}: {ex.Message}");
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning($"[PowerX][MU] Ошибка электроподключения: {ex.Message}");
        }
    }

    /// <summary>
    /// Reports a link when any power-circuit system of the device names the panel or has a
    /// connector reference owned by it. Any exception is swallowed and gives false, so a connection
    /// is then attempted.
    /// </summary>
    private static bool IsAlreadyConnected(FamilyInstance device, FamilyInstance panel)
    {
        try
        {
            if (device.MEPModel == null) return false;

            var systems = device.MEPModel.GetElectricalSystems();
            if (systems == null) return false;

            foreach (var system in systems)
            {
                // Only power circuits count; other electrical system types on the device are
                // ignored.
                if (system.SystemType != ElectricalSystemType.PowerCircuit)
                    continue;

                // A panel-name match ignores case. Two distinct panels with the same name would
                // therefore both count as connected.
                if (string.Equals(system.PanelName, panel.Name, StringComparison.OrdinalIgnoreCase))
                    return true;

                if (system.ConnectorManager == null) continue;

                // Falls back to the connector graph: any connector of the system referencing an
                // element with the panel's id proves the link.
                foreach (Connector connector in system.ConnectorManager.Connectors)
                {
                    foreach (Connector reference in connector.AllRefs)
                    {
                        if (reference.Owner?.Id == panel.Id)
                            return true;
                    }
                }
            }
        }
        catch (Exception)
        {
        }

        // Reached when no system matched, when the device has no MEP model or systems, or after an
        // exception.
        return false;
    }
}
