/*
 * Connects newly placed site-designer items into Revit power circuits with related devices already
 * in the model. LinkSettingsItem sorts an item into one of four cases and hands it to a Process
 * method. The cases come from the item's ItemType and from whether its linkedId appears among the
 * settings' physical access controllers or main units. Each Process method finds the related
 * instances by scanning security-device and electrical-equipment elements, reading their
 * CameraItemInfo and matching link ids, then passes each child/panel pair to a Create…Connection
 * method. That method first runs a Does…Exist check and, only when nothing is found, builds a
 * power circuit on the child and assigns the parent as its panel inside one transaction. Failures
 * are caught and logged as warnings rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

internal static class ConnectorLinker
{
    // Initialize logger at the top
    private static readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger log = new ProductSelectorLogger(typeof(ConnectorLinker));
    /// <summary>
    /// Handles one placed item. It returns without doing anything when any argument is null, and it
    /// does nothing when none of the four flags below is true. placedCamera is the instance created
    /// for item; depending on the case it becomes either the circuit's child or its panel.
    /// </summary>
    public static void LinkSettingsItem(UIDocument uidoc, SettingsItem item, FamilyInstance placedCamera, SiteDesignerSettings settings)
    {
        if (uidoc == null || item == null || placedCamera == null || settings == null)
        {
            return;
        }
        try
        {
            bool isPhysicalAccessController = string.Equals(item.ItemType, "PhysicalAccessController", StringComparison.OrdinalIgnoreCase);
            
            // The null-conditional chain yields false when Settings, items or the list is missing,
            // so an absent section counts as no match instead of throwing. The match is on
            // linkedId equality between the item and the list entries.
            bool hasPhysicalAccessController = settings.Settings?.items?.physicalAccessControllers?.Any(pac => pac.linkedId == item.linkedId) ?? false;
            
            bool isServer = string.Equals(item.ItemType, "Server", StringComparison.OrdinalIgnoreCase);
            bool hasMainUnit = settings.Settings?.items?.mainUnits?.Any(unit => unit.linkedId == item.linkedId) ?? false;
            
            log.Debug($"Processing item '{item.name}': IsPhysicalAccessController={isPhysicalAccessController}, HasPhysicalAccessController={hasPhysicalAccessController}, IsServer={isServer}, HasMainUnit={hasMainUnit}");
            
            // The branches are tested in this order and only the first true one runs. An item
            // whose ItemType is PhysicalAccessController is handled that way even if its linkedId
            // is also listed. For example, an item with ItemType "Server" whose linkedId is in
            // both physicalAccessControllers and mainUnits goes to ProcessMainUnit. The same item
            // with its linkedId only in mainUnits goes to ProcessHardwarePhysicalAccessController.
            if (isPhysicalAccessController)
            {
                ProcessPhysicalAccessController(uidoc, item, placedCamera, settings);
            }
            else if (hasPhysicalAccessController)
            {
                ProcessMainUnit(uidoc, item, placedCamera, settings);
            }
            else if (isServer)
            {
                ProcessHardwarePhysicalAccessController(uidoc, item, placedCamera, settings);
            }
            else if (hasMainUnit)
            {
                ProcessHardwareMainUnit(uidoc, item, placedCamera, settings);
            }
        }
        catch (Exception ex)
        {
            // Catching here means a failure anywhere in the dispatch, including inside the Process
            // methods, surfaces only as this warning carrying ex.Message.
            log.Warning($"Error processing activate hierarchy elements for '{item.name}': {ex.Message}");
        }
    }
    /// <summary>
    /// The placed item is the child here. The method looks up the instance whose SiteDesignerLinkId
    /// equals item.ParentLinkId and makes it the panel of a new circuit on placedCamera. An empty
    /// or unmatched ParentLinkId ends in a debug log with no model change.
    /// </summary>
    private static void ProcessPhysicalAccessController(UIDocument uidoc, SettingsItem item, FamilyInstance placedCamera, SiteDesignerSettings settings)
    {
        if (string.IsNullOrEmpty(item.ParentLinkId))
        {
            log.Debug($"Skipping PhysicalAccessController processing for '{item.name}' - no parent LinkedID specified");
            return;
        }
        FamilyInstance parentCamera = FindCameraInstanceByLinkedId(uidoc, item.ParentLinkId);
        if (parentCamera == null)
        {
            log.Debug($"Parent camera not found for PhysicalAccessController '{item.name}' with ParentLinkedID '{item.ParentLinkId}'");
        }
        else
        {
            log.Info($"Creating electrical connection for PhysicalAccessController '{item.name}' to parent camera '{parentCamera.Name}'");
            CreateElectricalConnection(uidoc, placedCamera, parentCamera);
        }
    }
    /// <summary>
    /// Works in the reverse direction of ProcessPhysicalAccessController: placedCamera becomes the
    /// panel. Every existing instance whose CameraItemInfo has ParentLinkId equal to item.linkedId
    /// and ItemType PhysicalAccessController (case-insensitive) gets its own circuit to it.
    /// </summary>
    private static void ProcessMainUnit(UIDocument uidoc, SettingsItem item, FamilyInstance placedCamera, SiteDesignerSettings settings)
    {
        try
        {
            List<Element> allPhysicalAccessControllers = new List<Element>();
            List<BuiltInCategory> elecCategories = new List<BuiltInCategory>();
            elecCategories.Add(BuiltInCategory.OST_SecurityDevices);
            elecCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
            List<Element> electricalElements = uidoc.Document.GetElements(elecCategories, true);
            // The as cast passes null to AxisCamera.IsZenneRia for elements that are not family
            // instances; AxisCamera decides how those are treated.
            allPhysicalAccessControllers = electricalElements.Where(e => AxisCamera.IsZenneRia(e as FamilyInstance)).ToList();
            if (allPhysicalAccessControllers.Count == 0)
            {
                log.Debug($"No PhysicalAccessController elements found for MainUnit '{item.name}'");
                return;
            }
            // Infos are read for all candidates in one call and filtered afterwards. Entries with
            // a null info are dropped, and so are ids that no longer resolve to a FamilyInstance.
            Dictionary<ElementId, CameraItemInfo> pacCameraMap = CameraInfoLookup.ReadCameraInfos(uidoc, allPhysicalAccessControllers.Select(e => e.Id).ToList(), null);
            List<FamilyInstance> pacFamilyInstances = pacCameraMap.Where(kvp => 
                kvp.Value != null && 
                kvp.Value.ParentLinkId == item.linkedId && 
                string.Equals(kvp.Value.ItemType, "PhysicalAccessController", StringComparison.OrdinalIgnoreCase))
                .Select(kvp => uidoc.Document.GetElement(kvp.Key) as FamilyInstance)
                .Where(fi => fi != null)
                .ToList();
            log.Debug($"Found {pacFamilyInstances.Count} PhysicalAccessController elements for MainUnit '{item.name}'");
            // Incremented after each call returns. The Create method catches its own errors, so
            // this counts every instance passed to it, including pairs skipped as already
            // connected or rolled back.
            int successfulConnections = 0;
            foreach (FamilyInstance pacInstance in pacFamilyInstances)
            {
                log.Info($"Creating electrical connection from PhysicalAccessController '{pacInstance.Name}' to MainUnit '{placedCamera.Name}'");
                CreateElectricalConnection(uidoc, pacInstance, placedCamera);
                successfulConnections++;
            }
            log.Info($"MainUnit '{item.name}': Created {successfulConnections}/{pacFamilyInstances.Count} electrical connections to PhysicalAccessControllers");
        }
        catch (Exception ex)
        {
            log.Warning($"Error processing MainUnit '{item.name}': {ex.Message}");
        }
    }
    /// <summary>
    /// Resolves a link id to the instance whose CameraItemInfo.SiteDesignerLinkId equals it. It
    /// returns null for an empty id, for no candidates, for no match, or on any exception. When
    /// several instances match, the first in the dictionary's enumeration order is returned.
    /// </summary>
    private static FamilyInstance FindCameraInstanceByLinkedId(UIDocument uidoc, string linkedId)
    {
        if (string.IsNullOrEmpty(linkedId))
            return null;
        try
        {
            List<BuiltInCategory> categories = new List<BuiltInCategory>();
            categories.Add(BuiltInCategory.OST_SecurityDevices);
            categories.Add(BuiltInCategory.OST_ElectricalEquipment);
            List<Element> allElements = uidoc.Document.GetElements(categories, true);
            List<Element> cameraElements = allElements.Where(e => AxisCamera.IsZenneRia(e as FamilyInstance)).ToList();
            if (cameraElements.Count == 0)
                return null;
            Dictionary<ElementId, CameraItemInfo> cameraInfos = CameraInfoLookup.ReadCameraInfos(uidoc, cameraElements.Select(e => e.Id).ToList(), null);
            // FirstOrDefault on a dictionary yields a default KeyValuePair when nothing matches,
            // and that pair's Value is null. This is why the next check tests Value rather than
            // the pair itself.
            KeyValuePair<ElementId, CameraItemInfo> targetCamera = cameraInfos.FirstOrDefault(kvp => kvp.Value?.SiteDesignerLinkId == linkedId);
            if (targetCamera.Value == null)
                return null;
            return uidoc.Document.GetElement(targetCamera.Key) as FamilyInstance;
        }
        catch (Exception ex)
        {
            log.Warning($"Error finding camera instance by LinkedID '{linkedId}': {ex.Message}");
            return null;
        }
    }
    /// <summary>
    /// Follows the same flow as ProcessPhysicalAccessController and is reached for Server items.
    /// The circuit is made through CreateHardwareElectricalConnection instead.
    /// </summary>
    private static void ProcessHardwarePhysicalAccessController(UIDocument uidoc, SettingsItem item, FamilyInstance placedCamera, SiteDesignerSettings settings)
    {
        if (string.IsNullOrEmpty(item.ParentLinkId))
        {
            log.Debug($"Skipping hardware PhysicalAccessController processing for '{item.name}' - no parent LinkedID specified");
            return;
        }
        FamilyInstance parentCamera = FindCameraInstanceByLinkedId(uidoc, item.ParentLinkId);
        if (parentCamera == null)
        {
            log.Debug($"Parent camera not found for hardware PhysicalAccessController '{item.name}' with ParentLinkedID '{item.ParentLinkId}'");
        }
        else
        {
            log.Info($"Creating electrical connection for hardware PhysicalAccessController '{item.name}' to parent camera '{parentCamera.Name}'");
            CreateHardwareElectricalConnection(uidoc, placedCamera, parentCamera);
        }
    }
    /// <summary>
    /// Runs the same scan as ProcessMainUnit, but the children kept are those whose ItemType is
    /// Server rather than PhysicalAccessController. Each kept instance is linked to placedCamera
    /// through CreateHardwareElectricalConnection.
    /// </summary>
    private static void ProcessHardwareMainUnit(UIDocument uidoc, SettingsItem item, FamilyInstance placedCamera, SiteDesignerSettings settings)
    {
        try
        {
            List<Element> allPhysicalAccessControllers = new List<Element>();
            List<BuiltInCategory> elecCategories = new List<BuiltInCategory>();
            elecCategories.Add(BuiltInCategory.OST_SecurityDevices);
            elecCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
            List<Element> electricalElements = uidoc.Document.GetElements(elecCategories, true);
            allPhysicalAccessControllers = electricalElements.Where(e => AxisCamera.IsZenneRia(e as FamilyInstance)).ToList();
            if (allPhysicalAccessControllers.Count == 0)
            {
                log.Debug($"No PhysicalAccessController elements found for hardware MainUnit '{item.name}'");
                return;
            }
            Dictionary<ElementId, CameraItemInfo> pacCameraMap = CameraInfoLookup.ReadCameraInfos(uidoc, allPhysicalAccessControllers.Select(e => e.Id).ToList(), null);
            List<FamilyInstance> pacFamilyInstances = pacCameraMap.Where(kvp => 
                kvp.Value != null && 
                kvp.Value.ParentLinkId == item.linkedId && 
                string.Equals(kvp.Value.ItemType, "Server", StringComparison.OrdinalIgnoreCase))
                .Select(kvp => uidoc.Document.GetElement(kvp.Key) as FamilyInstance)
                .Where(fi => fi != null)
                .ToList();
            
            log.Debug($"Found {pacFamilyInstances.Count} PhysicalAccessController elements for hardware MainUnit '{item.name}'");
            
            int successfulConnections = 0;
            foreach (FamilyInstance pacInstance in pacFamilyInstances)
            {
                log.Info($"Creating electrical connection from hardware PhysicalAccessController '{pacInstance.Name}' to hardware MainUnit '{placedCamera.Name}'");
                CreateHardwareElectricalConnection(uidoc, pacInstance, placedCamera);
                successfulConnections++;
            }
            
            log.Info($"Hardware MainUnit '{item.name}': Created {successfulConnections}/{pacFamilyInstances.Count} electrical connections to PhysicalAccessControllers");
        }
        catch (Exception ex)
        {
            log.Warning($"Error processing hardware MainUnit '{item.name}': {ex.Message}");
        }
    }
    /// <summary>
    /// Makes parentCamera the panel for a new power circuit on childCamera, unless
    /// DoesElectricalConnectionExist already reports one. Repeated calls for a pair the check
    /// recognises therefore add nothing. Errors are logged, not thrown.
    /// </summary>
    private static void CreateElectricalConnection(UIDocument uidoc, FamilyInstance childCamera, FamilyInstance parentCamera)
    {
        try
        {
            bool connectionExists = DoesElectricalConnectionExist(childCamera, parentCamera);
            if (connectionExists)
            {
                log.Debug($"Electrical connection already exists between '{childCamera.Name}' and '{parentCamera.Name}' - skipping creation");
                return;
            }
            // Revit accepts model changes only inside an open transaction. Creation and panel
            // selection share this one, so if SelectPanel throws, the rollback also removes the
            // system just created instead of leaving a circuit with no panel.
            using (Transaction transaction = new Transaction(uidoc.Document, "Create Electrical Connection"))
            {
                transaction.Start();
                try
                {
                    // The new circuit is given only the child's id; the parent joins it only
                    // through SelectPanel.
                    List<ElementId> connectorIds = new List<ElementId> { childCamera.Id };
                    ElectricalSystem electricalSystem = ElectricalSystem.Create(
                        uidoc.Document, 
                        connectorIds, 
                        ElectricalSystemType.PowerCircuit);
                    electricalSystem.SelectPanel(parentCamera);
                    transaction.Commit();
                    log.Info($"Successfully created electrical connection from '{childCamera.Name}' to '{parentCamera.Name}'");
                }
                catch (Exception ex)
                {
                    transaction.RollBack();
                    log.Warning($"Error creating electrical connection between '{childCamera.Name}' and '{parentCamera.Name}': {ex.Message}");
                }
            }
        }
        catch (Exception ex)
        {
            // Reached by exceptions outside the inner block, such as one thrown by constructing or
            // starting the transaction; in that case no rollback is attempted here.
            log.Warning($"Error in CreateElectricalConnection: {ex.Message}");
        }
    }
    /// <summary>
    /// Returns true when a power circuit on childCamera names parentCamera as its panel
    /// (case-insensitive name match) or references a connector owned by parentCamera. For example,
    /// a circuit whose PanelName is "Panel A" matches a parent named "panel a". Other system types
    /// are ignored. A null MEPModel, a null system set or any exception gives false, which lets the
    /// caller go on to create a circuit.
    /// </summary>
    private static bool DoesElectricalConnectionExist(FamilyInstance childCamera, FamilyInstance parentCamera)
    {
        try
        {
            if (childCamera.MEPModel == null)
            {
                return false;
            }
            ISet<ElectricalSystem> electricalSystems = childCamera.MEPModel.GetElectricalSystems();
            if (electricalSystems == null)
            {
                return false;
            }
            foreach (ElectricalSystem system in electricalSystems)
            {
                if (system.SystemType != ElectricalSystemType.PowerCircuit)
                    continue;
                if (string.Equals(system.PanelName, parentCamera.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                // Covers circuits whose panel name does not equal the parent's name. It walks each
                // connector of the system and every connector that connector references, looking
                // for one whose owner has parentCamera's id.
                if (system.ConnectorManager != null)
                {
                    foreach (Connector connector in system.ConnectorManager.Connectors)
                    {
                        foreach (Connector connectedTo in connector.AllRefs)
                        {
                            if (connectedTo.Owner?.Id == parentCamera.Id)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }
    /// <summary>
    /// Matches CreateElectricalConnection step for step, including the transaction name and log
    /// texts. Only the existence check it calls and the outer warning text differ.
    /// </summary>
    private static void CreateHardwareElectricalConnection(UIDocument uidoc, FamilyInstance childCamera, FamilyInstance parentCamera)
    {
        try
        {
            bool connectionExists = DoesHardwareElectricalConnectionExist(childCamera, parentCamera);
            if (connectionExists)
            {
                log.Debug($"Electrical connection already exists between '{childCamera.Name}' and '{parentCamera.Name}' - skipping creation");
                return;
            }
            using (Transaction transaction = new Transaction(uidoc.Document, "Create Electrical Connection"))
            {
                transaction.Start();
                try
                {
                    List<ElementId> connectorIds = new List<ElementId> { childCamera.Id };
                    ElectricalSystem electricalSystem = ElectricalSystem.Create(uidoc.Document, connectorIds, ElectricalSystemType.PowerCircuit);
                    electricalSystem.SelectPanel(parentCamera);
                    transaction.Commit();
                    log.Info($"Successfully created electrical connection from '{childCamera.Name}' to '{parentCamera.Name}'");
                }
                catch (Exception ex)
                {
                    transaction.RollBack();
                    log.Warning($"Error creating electrical connection between '{childCamera.Name}' and '{parentCamera.Name}': {ex.Message}");
                }
            }
        }
        catch (Exception ex)
        {
            log.Warning($"Error in CreateHardwareElectricalConnection: {ex.Message}");
        }
    }
    /// <summary>
    /// Same logic as DoesElectricalConnectionExist: the same power-circuit filter, panel-name
    /// comparison, connector-owner walk and false result on any exception.
    /// </summary>
    private static bool DoesHardwareElectricalConnectionExist(FamilyInstance childCamera, FamilyInstance parentCamera)
    {
        try
        {
            if (childCamera.MEPModel == null)
            {
                return false;
            }
            ISet<ElectricalSystem> electricalSystems = childCamera.MEPModel.GetElectricalSystems();
            if (electricalSystems == null)
            {
                return false;
            }
            foreach (ElectricalSystem system in electricalSystems)
            {
                if (system.SystemType != ElectricalSystemType.PowerCircuit)
                    continue;
                if (string.Equals(system.PanelName, parentCamera.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                if (system.ConnectorManager != null)
                {
                    foreach (Connector connector in system.ConnectorManager.Connectors)
                    {
                        foreach (Connector connectedTo in connector.AllRefs)
                        {
                            if (connectedTo.Owner?.Id == parentCamera.Id)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }
}
