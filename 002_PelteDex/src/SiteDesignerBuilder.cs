/*
 * Turns the qualifying security and electrical equipment of an open Revit document into a
 * SiteDesignerData graph. Every device, accessory, relationship, scenario, folder and filter in
 * that graph is a Child whose Path lists the ids of the entries above it. CreateSiteDesignerData
 * maps each canvas name to a profile id and then builds one product entry for each element whose
 * PIAID is nonzero. It fills each entry's Properties through PopulateMembers and the per-type
 * helpers, and adds lens, placement, accessory and detector entries joined by relationship
 * entries. After that it regroups door controller trees, adds one scenario for each profile, and
 * ends with profile, folder and filter entries. Each build sets the UiDocument field first, and
 * the instance helpers read it to form the project id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using Newtonsoft.Json;
using Document = Autodesk.Revit.DB.Document;

/// <summary>
/// Its only state is UiDocument, and every call to Build overwrites it. One instance therefore
/// carries nothing from one build into the next.
/// </summary>
internal sealed class SiteDesignerBuilder
{
    /// <summary>
    /// Assigned at the start of CreateSiteDesignerData. The instance helpers read it to build the
    /// "PROJECT-" prefix of every Path, so calling them before a build would dereference null.
    /// </summary>
    public UIDocument UiDocument = null;
    public SiteDesignerBuilder()
    {
    }

    /// <summary>
    /// Each call builds a new graph with new GUID-based ids. Two builds of the same document share
    /// only the ids derived from element and project UniqueIds.
    /// </summary>
    public SiteDesignerData Build(UIDocument uiDocument)
    {
        return CreateSiteDesignerData(uiDocument);
    }

    private SiteDesignerData CreateSiteDesignerData(UIDocument uiDocument)
    {
        UiDocument = uiDocument;
        // One timestamp is taken up front, and every entry built in this call gets it as both its
        // creation and its update date.
        DateTime currentDateTime = DateTime.Now;
        // The three built-in profiles get random ids. The scenario, pre-calculation and output
        // scenario entries later reuse those ids as their own Ids, and product entries point to
        // them through AssociatedProfile.
        string currentProfile = $"PROFILE-{Guid.NewGuid()}";
        var currentDefinition = "Scenario";
        var preCalcProfile = $"PROFILE-{Guid.NewGuid()}";
        var preCalcDefinition = "PreCal";
        var outputProfile = $"PROFILE-{Guid.NewGuid()}";
        var outputDefinition = "Output";
        // Keys compare ignoring case, so a canvas named "precal" or "OUTPUT" maps to a built-in
        // profile instead of getting a new one.
        var canvasDefinitions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);


        // These three entries must go in before LoadCanvasDefinitions runs, because the Skip(3) at
        // the end of the build relies on them being the first three.
        canvasDefinitions.Add(currentDefinition, currentProfile);
        canvasDefinitions.Add(preCalcDefinition, preCalcProfile);
        canvasDefinitions.Add(outputDefinition, outputProfile);
        // One id serves two purposes: the Schedule of every scenario's triggered recording, and
        // the Id of the system-defined folder built at the end. The two stay linked only because
        // both use this same value.
        var schedule = $"DA-{Guid.NewGuid()}";
        var categories = new List<BuiltInCategory> { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };
        // Only elements that pass the camera wrapper's IsZenneRia check on their FamilyInstance
        // cast are kept. This same list feeds both LoadCanvasDefinitions and the element loop.
        var families = uiDocument.Document.GetElements(categories, true).Where(e => AxisCamera.IsZenneRia(e as FamilyInstance)).ToList();
        // This runs before the loop, whose GetUnitType calls look items up through the same cache.
        SDCache.GetItemCache();
        // Each canvas name not yet in the dictionary gets a new profile id. For example, elements
        // named "Lobby", "lobby" and "" add one "Lobby" entry, because the empty name falls back
        // to the existing "Scenario" key.
        LoadCanvasDefinitions(families, ref canvasDefinitions);
        var siteDesignerData = new SiteDesignerData();
        siteDesignerData.FileVersion = 1;
        siteDesignerData.FileType = "SiteDesignerData";
        siteDesignerData.Application = "DeviceAcademy";
        siteDesignerData.Project = new Project();
        siteDesignerData.Project.Archived = false;
        // New projects default to the profile of the "Scenario" definition.
        siteDesignerData.Project.DefaultProfile = currentProfile;
        siteDesignerData.Project.CreationDate = new DateTimeOffset(currentDateTime);
        siteDesignerData.Project.UpdatedDate = new DateTimeOffset(currentDateTime);
        siteDesignerData.Project.InstallationPiaLocationId = 230;
        // The "PROJECT-" plus UniqueId form built here is the first Path element of every entry
        // this class creates.
        siteDesignerData.Project.Id = "PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId;
        siteDesignerData.Project.Name = UiDocument.Document.ProjectInformation.Name;
        siteDesignerData.Project.Type = "ArchitectScene";
        siteDesignerData.Project.Path = new List<string>();
        siteDesignerData.Project.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
        siteDesignerData.Project.UniqueSoftwareId = UiDocument.Document.ProjectInformation.UniqueId;
        siteDesignerData.Project.Notes =
            "Project Template: AXIS Spaces in Archicad - NA - 090223\n\nResident Engineer: Alex Sample, asample@integrator.example\n\nAMS Rep: Robin Sample, rsample@integrator.example ";
        siteDesignerData.Project.EntityVersion = 13;
        siteDesignerData.Project.State = string.Empty;
        siteDesignerData.Project.PowerCalcMethod = "TotalPowerMethod";
        // Only metric and imperial are mapped, so any other display unit system leaves UnitSystem
        // at whatever a new Project holds.
        switch (uiDocument.Document.DisplayUnitSystem)
        {
            case DisplayUnit.METRIC:
                siteDesignerData.Project.UnitSystem = "Metric";
                break;
            case DisplayUnit.IMPERIAL:
                siteDesignerData.Project.UnitSystem = "Imperial";
                break;
        }

        // This list collects the ids of top-level entries: one for each product, and one for each
        // "Generic Detector" that GenericParent creates.
        siteDesignerData.Project.Children = new List<string>();

        foreach (var cameraElement in families)
        {
            // This is the fallback profile, used only when the lookup below finds nothing.
            var parameterValue = currentProfile;

            var camera = new AxisCamera(cameraElement);


            // GetParameterValue applies the same "Scenario" fallback that LoadCanvasDefinitions
            // used on this same list, so every name read here is already a key. For example, an
            // element with canvas "Lobby" gets the profile id generated for "Lobby".
            var canvasName = GetParameterValue(cameraElement);

            var keyExists = canvasDefinitions.ContainsKey(canvasName);

            if (keyExists)
            {
                var canvasProfile = string.Empty;
                var tryGetResult = canvasDefinitions.TryGetValue(canvasName, out canvasProfile);

                if (tryGetResult)
                {
                    parameterValue = canvasProfile;
                }
            }

            // Elements with a PIAID of 0 are skipped only after their canvas name has been
            // registered, so their canvas still gets a scenario entry even though no product is
            // written.
            if (camera.PIAID == 0)
            {
                continue;
            }

            // The project child list and the product entry share the id "FAMILY-" plus the element
            // UniqueId, which keeps ids stable across builds of the same model.
            siteDesignerData.Project.Children.Add("FAMILY-" + cameraElement.UniqueId);

            // Path is filled below without being created here, so a new Child must already provide
            // the list. Properties is used the same way in PopulateMembers.
            var child = new Child();
            child.CreationDate = new DateTimeOffset(currentDateTime);
            child.Type = "ProductInstance";
            child.EntityVersion = 13;
            child.Id = "FAMILY-" + cameraElement.UniqueId;
            child.UniqueSoftwareId = cameraElement.UniqueId;
            // This starts as [project, family]. SensorUnit and CardReader may insert a panel id at
            // index 1, and GenericParent may insert a detector id at index 2.
            child.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            child.Path.Add("FAMILY-" + cameraElement.UniqueId);
            child.UpdatedDate = new DateTimeOffset(currentDateTime);

            // The family name is the fallback. A name parameter "Cam A" with a number "12" gives
            // "Cam A - 12", a single non-empty value is used alone, and when both are empty the
            // family name stays.
            var name = camera.FamilySymbol.FamilyName;
            string parametervalueFromCodeName = string.Empty;
            string parametervalueFromSymbolName = string.Empty;

            var parameterFromCode = camera.FamilyInstance.GetNameParameter();
            if (parameterFromCode != null)
            {
                parametervalueFromCodeName = parameterFromCode.AsString() ?? string.Empty;
            }

            var parameterFromSymbol = camera.FamilyInstance.GetNumberParameter();

            if (parameterFromSymbol != null)
            {
                parametervalueFromSymbolName = parameterFromSymbol?.AsString() ?? string.Empty;
            }

            if (!string.IsNullOrEmpty(parametervalueFromCodeName) || !string.IsNullOrEmpty(parametervalueFromSymbolName))
            {
                if (!string.IsNullOrEmpty(parametervalueFromCodeName) && string.IsNullOrEmpty(parametervalueFromSymbolName))
                {
                    name = parametervalueFromCodeName ?? string.Empty;
                }
                else if (string.IsNullOrEmpty(parametervalueFromCodeName) && !string.IsNullOrEmpty(parametervalueFromSymbolName))
                {
                    name = parametervalueFromSymbolName ?? string.Empty;
                }
                else
                {
                    name = parametervalueFromCodeName + " - " + parametervalueFromSymbolName;
                }
            }

            child.Name = name;

            child.Description = string.Empty;
            child.Notes = string.Empty;
            child.ProductId = camera.PIAID;
            child.Quantity = 1;

            // The unit type comes from the cached product's category. When no cached item matches
            // the PIAID, the entry is treated as a camera.
            var unitType = GetUnitType(camera.PIAID);

            if (camera.GenericProductCategory)
            {
                // The test ignores case, so symbol names such as "AntiClimbing Kit" take this
                // branch and skip PopulateMembers entirely.
                if (camera.FamilySymbol.Name.ToLower().Contains("anticlimbing"))
                {
                    DoorController(parameterValue, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                }
                else
                {
                    PopulateMembers(parameterValue, camera, child, unitType);
                }
            }
            else
            {
                PopulateMembers(parameterValue, camera, child, unitType);
            }

            // The product is added before GenericParent runs. GenericParent searches Children and
            // must see the reader, but the reader's path does not yet hold a detector id at that
            // point.
            siteDesignerData.Children.Add(child);

            // Only card readers get a shared "Generic Detector" parent, which is found or created
            // under the reader's panel (or under the reader itself when no panel was found).
            if (unitType == UnitType.CardReader)
            {
                GenericParent(currentDateTime, siteDesignerData, camera, child);
            }

            // There are up to five lens slots, numbered 0 to 4. A slot produces a lens entry only
            // when its option is set and its ID contains "LENS" with exactly that case;
            // AddLensProduct may still skip a slot whose ID has no number.
            if (camera.LensOption.HasValue && !string.IsNullOrEmpty(camera.LensID) && camera.LensID.Contains("LENS"))
            {
                AddLensProduct(currentDateTime, siteDesignerData, camera, child, 0);
            }

            if (camera.LensOption1.HasValue && !string.IsNullOrEmpty(camera.LensID1) && camera.LensID1.Contains("LENS"))
            {
                AddLensProduct(currentDateTime, siteDesignerData, camera, child, 1);
            }

            if (camera.LensOption2.HasValue && !string.IsNullOrEmpty(camera.LensID2) && camera.LensID2.Contains("LENS"))
            {
                AddLensProduct(currentDateTime, siteDesignerData, camera, child, 2);
            }

            if (camera.LensOption3.HasValue && !string.IsNullOrEmpty(camera.LensID3) && camera.LensID3.Contains("LENS"))
            {
                AddLensProduct(currentDateTime, siteDesignerData, camera, child, 3);
            }

            if (camera.LensOption4.HasValue && !string.IsNullOrEmpty(camera.LensID4) && camera.LensID4.Contains("LENS"))
            {
                AddLensProduct(currentDateTime, siteDesignerData, camera, child, 4);
            }

            // PlacementParent repeats this zero check itself, so the guard here only avoids the
            // call.
            if (camera.PlacementPIA != 0)
            {
                PlacementParent(currentDateTime, siteDesignerData, camera, child);
            }

            // The accessory's UniqueSoftwareId is the product's element UniqueId plus a suffix, so
            // the four accessory kinds of one element stay distinct. Each kind is linked by its
            // own relation type.
            if (camera.MountingTypePIA != 0)
            {
                var childObject = AXIS(child.UniqueSoftwareId + "MountingType", currentDateTime,
                    siteDesignerData, child, camera.MountingTypePIA);
                AddRelationship(currentDateTime, siteDesignerData, child, childObject.Id,
                    "FlushIntegrationAccessory");
            }

            if (camera.HousingAccessoriesTypePIA != 0)
            {
                var childObject = AXIS(child.UniqueSoftwareId + "HousingAccessories", currentDateTime,
                    siteDesignerData, child, camera.HousingAccessoriesTypePIA);
                AddRelationship(currentDateTime, siteDesignerData, child, childObject.Id,
                    "FlushIntegrationProductChildren");
            }

            if (camera.MountingAccessoriesTypePIA != 0)
            {
                var childObject = AXIS(child.UniqueSoftwareId + "MountingAccessories", currentDateTime,
                    siteDesignerData, child, camera.MountingAccessoriesTypePIA);
                AddRelationship(currentDateTime, siteDesignerData, child, childObject.Id,
                    "FlushIntegrationProductMountKitChildren");
            }

            if (camera.AccessoriesTypePIA != 0)
            {
                var childObject = AXIS(child.UniqueSoftwareId + "Accessories", currentDateTime,
                    siteDesignerData, child, camera.AccessoriesTypePIA);
                AddRelationship(currentDateTime, siteDesignerData, child, childObject.Id,
                    "FlushIntegrationProductAccessoryChildren");
            }
        }

        // This must run after every product and relationship exists and before the scenarios,
        // folders and filters are appended, so that only device entries are regrouped.
        DataScenario(siteDesignerData);

        // The schedule id is passed into the parameter named currentDefinition and the definition
        // name into captureType. As a result the scenario's triggered recording points at the
        // schedule folder, and the scenario is named "Scenario".
        Scenariocapture(currentDateTime, currentProfile, schedule, siteDesignerData, currentDefinition);

        PreCalcCapture(currentDateTime, preCalcProfile, schedule, siteDesignerData, preCalcDefinition);

        OutputCapture(currentDateTime, outputProfile, schedule, siteDesignerData, outputDefinition);


        // The first three entries are the built-in definitions, which already have dedicated
        // scenarios. Each canvas name that LoadCanvasDefinitions added gets a standard scenario,
        // named after the canvas and carrying that canvas's profile id.
        foreach (var canvasDefinition in canvasDefinitions.Skip(3))
            Scenariocapture(currentDateTime, canvasDefinition.Value, schedule, siteDesignerData, canvasDefinition.Key);


        // This id is used only for the profile entry. It is replaced before the folder is built,
        // so the profile and the folder have different ids.
        var uniqueId = $"DA-{Guid.NewGuid().ToString()}";
        //Profile

        {
            var profile = new Child();
            // Profile, folder and filter entries set Properties to null, which keeps them out of
            // every Properties-based query in DataScenario.
            profile.Properties = null;
            profile.PricesByPartNumber = new CustomItemPrices();
            profile.CustomItemPrices = new CustomItemPrices();
            profile.Header = string.Empty;
            profile.Footer = string.Empty;
            profile.MsrpToQuoteMargin = 0;
            profile.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            profile.Path.Add(uniqueId);
            profile.Type = "Profile";
            profile.CreationDate = new DateTimeOffset(currentDateTime);
            profile.UpdatedDate = new DateTimeOffset(currentDateTime);
            profile.EntityVersion = 13;
            profile.Id = uniqueId;
            siteDesignerData.Children.Add(profile);

            var folder = new Child();
            // The folder takes a new id, and the filter below reuses it as its second Path
            // element, which nests the filter under this folder.
            uniqueId = $"DA-{Guid.NewGuid().ToString()}";
            folder.Properties = null;
            folder.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            folder.Path.Add(uniqueId);
            folder.Name = "Competitor";
            // UniqueSoftwareId repeats the folder name, so it is fixed text rather than an element
            // id.
            folder.UniqueSoftwareId = folder.Name;
            folder.SystemDefined = false;
            folder.Locked = false;
            folder.CreationDate = new DateTimeOffset(currentDateTime);
            folder.UpdatedDate = new DateTimeOffset(currentDateTime);
            folder.EntityVersion = 13;
            folder.Id = uniqueId;
            folder.Type = "Folder";
            siteDesignerData.Children.Add(folder);

            var filter = new Child();
            filter.Properties = null;
            // The filter's own id comes third in its Path, after the project id and the folder id.
            var filterId = $"DA-{Guid.NewGuid().ToString()}";
            filter.Type = "Filter";
            filter.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            filter.Path.Add(uniqueId);
            filter.Path.Add(filterId);
            filter.Start = "Axis";
            filter.End = "Axis";
            filter.Days = 124;
            filter.Locked = false;
            filter.CreationDate = new DateTimeOffset(currentDateTime);
            filter.UpdatedDate = new DateTimeOffset(currentDateTime);
            filter.EntityVersion = 13;
            filter.Id = filterId;
            siteDesignerData.Children.Add(filter);

            var axisFolder = new Child();
            axisFolder.Properties = null;
            axisFolder.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            // The "Axis" folder reuses the schedule id, and axisFilter nests under it.
            axisFolder.Path.Add(schedule);
            axisFolder.Name = "Axis";
            axisFolder.UniqueSoftwareId = axisFolder.Name;
            axisFolder.SystemDefined = true;
            axisFolder.Locked = false;
            axisFolder.CreationDate = new DateTimeOffset(currentDateTime);
            axisFolder.UpdatedDate = new DateTimeOffset(currentDateTime);
            axisFolder.EntityVersion = 13;
            axisFolder.Id = schedule;
            axisFolder.Type = "Folder";
            // This folder is the target of the Schedule that every scenario's triggered recording
            // holds, because its Id is the same schedule value.
            siteDesignerData.Children.Add(axisFolder);


            var axisFilter = new Child();
            axisFilter.Properties = null;
            var axisFilterId = $"DA-{Guid.NewGuid().ToString()}";
            axisFilter.Type = "Filter";
            axisFilter.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            axisFilter.Path.Add(schedule);
            axisFilter.Path.Add(axisFilterId);
            axisFilter.Start = "Bosch";
            axisFilter.End = "Pelco";
            axisFilter.Days = 127;
            axisFilter.Locked = false;
            axisFilter.CreationDate = new DateTimeOffset(currentDateTime);
            axisFilter.UpdatedDate = new DateTimeOffset(currentDateTime);
            axisFilter.EntityVersion = 13;
            axisFilter.Id = axisFilterId;
            siteDesignerData.Children.Add(axisFilter);
        }

        // The returned graph has products and relationships first, then scenarios, then profile,
        // folders and filters, in that order of addition.
        return siteDesignerData;
    }

    /// <summary>
    /// Regroups the door controller trees. Controllers, doors, detector relationships, accessories
    /// of the accessory category and matching accessory relationships are first taken out. Each
    /// controller is then appended again, followed by the items whose Path contains its id. An item
    /// of these kinds whose path holds no controller id is appended after all controllers.
    /// </summary>
    private void DataScenario(SiteDesignerData siteDesignerData)
    {
        // Only the DoorController check guards against null entries; the other four queries read
        // each entry without that guard.
        var doorControllers = siteDesignerData.Children
            .Where(e => e?.Properties?.DoorController != null).ToList();
        var doors = siteDesignerData.Children
            .Where(e => e.Properties?.Door != null).ToList();
        var detectorRelationships = siteDesignerData.Children
            .Where(e => e.RelationType == "FlushIntegrationEnvironmentalProduct").ToList();
        // Card reader products are caught here, because PopulateMembers gives them an accessory
        // with this category. Accessory entries from the accessory helper never set a category.
        var accessories = siteDesignerData.Children
            .Where(e => e.Properties?.Accessory?.Category == "AXIS_ACCESSORY").ToList();
        // Relation types are matched by substring against a marker string from StringTable. All
        // other matching in this method uses whole values.
        var accessoryRelationships = siteDesignerData.Children
            .Where(e => e.RelationType != null && e.RelationType.Contains(StringTable.bwk(-1962667182))).ToList();

        // Every gathered entry is taken out before any is put back, so the regrouped trees end up
        // at the end of Children. List.Remove takes out only the first matching occurrence.
        foreach (var doorController in doorControllers)
            siteDesignerData.Children.Remove(doorController);

        foreach (var door in doors)
            siteDesignerData.Children.Remove(door);

        foreach (var relationship in detectorRelationships)
            siteDesignerData.Children.Remove(relationship);

        foreach (var accessory in accessories)
            siteDesignerData.Children.Remove(accessory);

        foreach (var relationship in accessoryRelationships)
            siteDesignerData.Children.Remove(relationship);

        // Controllers keep their original relative order. Path.Contains tests whole list elements,
        // so a door follows a controller only when that controller's exact id appears somewhere in
        // the door's Path.
        foreach (var doorController in doorControllers)
        {
            siteDesignerData.Children.Add(doorController);

            // A detector created under a card reader whose panel carries the controller's id has
            // that id at Path index 1, so it follows this controller.
            foreach (var door in doors.Where(e => e.Path.Contains(doorController.Id)).ToList())
                siteDesignerData.Children.Add(door);

            foreach (var relationship in detectorRelationships.Where(e => e.Path.Contains(doorController.Id)).ToList())
                siteDesignerData.Children.Add(relationship);

            // Each card reader under the controller is followed at once by the relationships whose
            // ChildId is that reader. Relationships that merely sit in the reader's path are not
            // placed here.
            foreach (var accessory in accessories.Where(e => e.Path.Contains(doorController.Id)).ToList())
            {
                siteDesignerData.Children.Add(accessory);

                // The detector-to-reader relationships from GenericParent have the reader as
                // ChildId, so they are placed right after that reader.
                foreach (var relationship in accessoryRelationships.Where(e => e.ChildId == accessory.Id).ToList())
                    siteDesignerData.Children.Add(relationship);
            }
        }

        // Anything not yet put back goes at the end in this group order: doors, then detector
        // relationships, then accessories, then accessory relationships. This also covers every
        // entry when there is no controller at all.
        foreach (var item in doors.Concat(detectorRelationships).Concat(accessories).Concat(accessoryRelationships))
        {
            if (!siteDesignerData.Children.Contains(item))
                siteDesignerData.Children.Add(item);
        }
    }

    /// <summary>
    /// Adds a product entry for the placement product under the device, plus a relationship from
    /// the device to it. Both go into Path as [project, device id, own id].
    /// </summary>
    private void PlacementParent(DateTime currentTime, SiteDesignerData siteDesignerData, AxisCamera camera,
        Child currentFamily)
    {
        if (camera.PlacementPIA != 0)
        {
            var currentChild = new Child();
            var currentChildID = $"FAMILY-{Guid.NewGuid()}";
            currentChild.Properties = new Properties();
            currentChild.Properties.Accessory = null;
            currentChild.Properties.Camera = null;
            currentChild.Properties.RadarDetector = null;
            currentChild.Properties.Speaker = null;
            currentChild.Properties.MainUnit = null;
            currentChild.Properties.SensorUnit = null;
            currentChild.Properties.PeopleCounter = null;
            currentChild.Properties.PAC = null;
            currentChild.Properties.Encoder = null;
            currentChild.Properties.Decoder = null;
            currentChild.Properties.Lens = null;
            // Environment is set to an empty object rather than null. This is how the placement
            // entry differs from lens and accessory entries, which leave Environment null.
            currentChild.Properties.Environment = new CustomItemPrices();
            currentChild.Type = "ProductInstance";
            currentChild.ProductId = camera.PlacementPIA;
            currentChild.Id = currentChildID;
            currentChild.EntityVersion = 13;
            currentChild.Path = new List<string>();
            currentChild.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            // The device's Id is its "FAMILY-" plus UniqueId, so the placement nests under the
            // device even after the device's own path gains panel or detector ids.
            currentChild.Path.Add(currentFamily.Id);
            currentChild.Path.Add(currentChildID);
            currentChild.UpdatedDate = new DateTimeOffset(currentTime);
            currentChild.CreationDate = new DateTimeOffset(currentTime);
            currentChild.Name = string.Empty;
            currentChild.Description = string.Empty;
            currentChild.Notes = string.Empty;
            currentChild.Quantity = 1;

            siteDesignerData.Children.Add(currentChild);


            var childRelationship = new Child();
            var relationshipId = $"RELATIONSHIP-{Guid.NewGuid()}";
            childRelationship.Properties = null;
            childRelationship.ParentId = currentFamily.Id;
            childRelationship.ChildId = currentChildID;
            childRelationship.Path = new List<string>();
            childRelationship.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            childRelationship.Path.Add(currentFamily.Id);
            childRelationship.Path.Add(relationshipId);
            // DataScenario also gathers this relation type, so placement relationships are moved
            // behind any door controller trees.
            childRelationship.RelationType = "FlushIntegrationEnvironmentalProduct";
            childRelationship.Type = "Relationship";
            childRelationship.Id = relationshipId;
            childRelationship.EntityVersion = 13;
            childRelationship.UpdatedDate = new DateTimeOffset(currentTime);
            childRelationship.CreationDate = new DateTimeOffset(currentTime);
            siteDesignerData.Children.Add(childRelationship);
        }
    }

    /// <summary>
    /// Creates an accessory product entry under the given family and returns it, so the caller can
    /// use its Id as the ChildId of a relationship entry. The entry's own id is a random "FAMILY-"
    /// GUID, while uniqueID is stored only as UniqueSoftwareId.
    /// </summary>
    private Child AXIS(string uniqueID, DateTime currentTime, SiteDesignerData siteDesignerData, Child family,
        long? productId)
    {
        var child = new Child();
        var childId = $"FAMILY-{Guid.NewGuid()}";
        child.Properties = new Properties();
        // The Accessory object is left without a category, unlike the card reader accessory set in
        // PopulateMembers.
        child.Properties.Accessory = new Accessory();
        child.Properties.Camera = null;
        child.Properties.RadarDetector = null;
        child.Properties.Speaker = null;
        child.Properties.MainUnit = null;
        child.Properties.SensorUnit = null;
        child.Properties.Decoder = null;
        child.Properties.Encoder = null;
        child.Properties.PAC = null;
        child.Properties.PeopleCounter = null;
        child.Properties.Environment = null;
        child.Properties.Lens = null;
        child.Type = "ProductInstance";
        // A nullable id is accepted, but the caller passes a PIA value only after checking that it
        // is nonzero.
        child.ProductId = productId;
        child.Id = childId;
        child.EntityVersion = 13;
        child.Path = new List<string>();
        child.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
        child.Path.Add(family.Id);
        child.Path.Add(childId);
        child.UpdatedDate = new DateTimeOffset(currentTime);
        child.CreationDate = new DateTimeOffset(currentTime);
        child.Name = string.Empty;
        child.Description = string.Empty;
        child.Notes = string.Empty;
        child.Quantity = 1;
        child.UniqueSoftwareId = uniqueID;
        siteDesignerData.Children.Add(child);

        return child;
    }

    /// <summary>
    /// This AddRelationship is the same as the one below, except that the parent
    /// is given as a child entry and its Id is used.
    /// </summary>
    private void AddRelationship(DateTime currentTime, SiteDesignerData siteDesignerData, Child parent, string child,
        string relationship)
    {
        var childRelationship = new Child();
        var relationshipId = $"RELATIONSHIP-{Guid.NewGuid()}";
        childRelationship.Properties = null;
        childRelationship.ParentId = parent.Id;
        childRelationship.ChildId = child;
        childRelationship.Path = new List<string>();
        childRelationship.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
        childRelationship.Path.Add(parent.Id);
        childRelationship.Path.Add(relationshipId);
        childRelationship.RelationType = relationship;
        childRelationship.Type = "Relationship";
        childRelationship.Id = relationshipId;
        childRelationship.EntityVersion = 13;
        childRelationship.UpdatedDate = new DateTimeOffset(currentTime);
        childRelationship.CreationDate = new DateTimeOffset(currentTime);
        siteDesignerData.Children.Add(childRelationship);
    }

    /// <summary>
    /// The parent is given as an id string because GenericParent relates entries it holds only by
    /// id, such as a panel id taken from a Path. The relationship sits in Path as [project, parent,
    /// relationship id].
    /// </summary>
    private void AddRelationship(DateTime currentTime, SiteDesignerData siteDesignerData, string parent,
        string child, string relationship)
    {
        var childRelationship = new Child();
        var relationshipId = $"RELATIONSHIP-{Guid.NewGuid()}";
        childRelationship.Properties = null;
        childRelationship.ParentId = parent;
        childRelationship.ChildId = child;
        childRelationship.Path = new List<string>();
        childRelationship.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
        childRelationship.Path.Add(parent);
        childRelationship.Path.Add(relationshipId);
        childRelationship.RelationType = relationship;
        childRelationship.Type = "Relationship";
        childRelationship.Id = relationshipId;
        childRelationship.EntityVersion = 13;
        childRelationship.UpdatedDate = new DateTimeOffset(currentTime);
        childRelationship.CreationDate = new DateTimeOffset(currentTime);
        siteDesignerData.Children.Add(childRelationship);
    }

    /// <summary>
    /// This lookup goes through the cache, so it depends on the earlier cache call. A missing item
    /// maps to Camera, for example a PIAID not found in the cache.
    /// </summary>
    internal static UnitType GetUnitType(long piaId)
    {
        var piaItem = SDCache.GetItemById(piaId);
        return piaItem != null ? HelperFunctions.GetUnityTypeFromCategory(piaItem.Category) : UnitType.Camera;
    }

    /// <summary>
    /// Each case first lets its helper fill the one property block for that unit type, then sets
    /// the unrelated blocks to null. Unit types with no case leave the entry's Properties as the
    /// caller left them.
    /// </summary>
    private static void PopulateMembers(string currentDefinition, AxisCamera camera, Child currentFamily,
        UnitType unitType)
    {
        switch (unitType)
        {
            // CameraUnit writes into Properties.Camera.Filter directly, so those objects must
            // already exist on the entry when this case runs.
            case UnitType.Camera:
                CameraUnit(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;

                break;
            case UnitType.Speaker:
                Speaker(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                break;
            case UnitType.RadarDetector:
                RadarDetector(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                break;
            // Alerter has no helper, so Environment and Accessory are cleared here and a new
            // Alerter block is attached.
            case UnitType.Alerter:
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                currentFamily.Properties.Environment = null;
                currentFamily.Properties.Accessory = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.Alerter = new Alerter();
                break;
            // The helper sets Accessory to null, and the assignment below then replaces it. That
            // order is why the accessory category survives, and the category is what DataScenario
            // and GenericParent use to recognise card readers.
            case UnitType.CardReader:
                CardReader(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                currentFamily.Properties.Accessory = new Accessory
                {
                    Category = "AXIS_ACCESSORY"
                };
                break;
            // Attaching a new DoorController block is what makes DataScenario treat this entry as
            // a controller and group doors and readers under it.
            case UnitType.DoorController:
                DoorController(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.Lens = null;
                currentFamily.Properties.DoorController = new DoorController();
                break;
            // Network readers, I/O relays and switches share the DoorController helper but get no
            // DoorController block of their own in these cases.
            case UnitType.NetworkReaders:
            {
                DoorController(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
            }
                break;
            case UnitType.NetworkIORelay:
            {
                DoorController(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
            }
                break;
            case
                UnitType.NetworkSwitches:
            {
                DoorController(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
            }
                break;
            case UnitType.PeopleCounter:
                PeopleCounter(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                break;
            case UnitType.VideoEncodeer:
                Encoder(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                break;
            case UnitType.VideoDecoder:
                Decoder(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Lens = null;
                break;
            case UnitType.MainUnit:
                MainUnit(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Environment = null;
                currentFamily.Properties.Accessory = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                break;
            case UnitType.SensorUnit:
                SensorUnit(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.Environment = null;
                currentFamily.Properties.Accessory = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.PAC = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                break;
            case UnitType.PagingConsole:
                PACProperty(currentDefinition, camera, currentFamily);
                currentFamily.Properties.Camera = null;
                currentFamily.Properties.RadarDetector = null;
                currentFamily.Properties.Speaker = null;
                currentFamily.Properties.PeopleCounter = null;
                currentFamily.Properties.Encoder = null;
                currentFamily.Properties.Decoder = null;
                currentFamily.Properties.Lens = null;
                break;
        }
    }

    /// <summary>
    /// Returns the "Axis Canvas Name" value and falls back to "Scenario" when the parameter is
    /// missing or empty. The fallback matches LoadCanvasDefinitions, so every result is already a
    /// dictionary key.
    /// </summary>
    private string GetParameterValue(Element element)
    {
        var parameter = element.LookupParameter("Axis Canvas Name");
        if (parameter == null)
        {
            return "Scenario";
        }

        var value = parameter.AsString();
        return string.IsNullOrEmpty(value) ? "Scenario" : value;
    }

    /// <summary>
    /// Adds a profile id for each non-empty canvas name not yet present, with keys compared
    /// ignoring case. It returns true when at least one element has the parameter, even if that
    /// value is empty.
    /// </summary>
    private bool LoadCanvasDefinitions(List<Element> elements, ref Dictionary<string, string> canvasDefinitions)
    {
        var hasCanvasParameter = false;
        foreach (var element in elements)
        {
            var parameter = element.LookupParameter("Axis Canvas Name");
            if (parameter == null)
            {
                continue;
            }

            hasCanvasParameter = true;
            var value = parameter.AsString();
            if (string.IsNullOrEmpty(value))
            {
                value = "Scenario";
            }

            // The key test ignores case, so "Lobby" and "LOBBY" share one id, and an empty name
            // reuses the existing "Scenario" profile.
            if (!canvasDefinitions.ContainsKey(value))
            {
                var guid = $"PROFILE-{Guid.NewGuid()}";
                canvasDefinitions.Add(value, guid);
            }
        }

        return hasCanvasParameter;
    }

    /// <summary>
    /// Builds a scenario entry whose Id is the profile id, so products with that AssociatedProfile
    /// point to it. Only the triggered recording carries a schedule; continuous recording and live
    /// view use null.
    /// </summary>
    private void Scenariocapture(DateTime currentTime, string currentProfile, string currentDefinition,
        SiteDesignerData siteDesignerData, string captureType)
    {
        var scenario = new Child();
        scenario.Properties = null;
        scenario.Type = "Scenario";
        scenario.Id = currentProfile;
        scenario.EntityVersion = 13;
        scenario.Path = new List<string>();
        scenario.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
        scenario.Path.Add(currentProfile);
        scenario.CreationDate = new DateTimeOffset(currentTime);
        scenario.UpdatedDate = new DateTimeOffset(currentTime);
        scenario.Name = captureType;
        scenario.UniqueSoftwareId = captureType;
        scenario.Scenario = new Scenario
        {
            ScenarioId = "SCENARIO_7",
            SceneDetails = 1800,
            NightLighting = 2,
            LightStart = "20:00:00",
            LightEnd = "06:00:00"
        };
        // Triggered recording and live view use 25 frames per second and continuous recording uses
        // 15. All other recording values are the same across the three blocks.
        scenario.TriggeredRecording = new ContinuousRecording
        {
            FrameRate = 25,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = currentDefinition,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.ContinuousRecording = new ContinuousRecording()
        {
            FrameRate = 15,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = null,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.LiveView = new ContinuousRecording()
        {
            FrameRate = 25,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = null,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.Audio = new Audio
        {
            LiveViewEnabled = false,
            RecordingEnabled = false
        };
        scenario.Zipstream = new Zipstream()
        {
            GopDefault = 32,
            GopMax = 300,
            GopMode = "Dynamic",
            ZipStrength = 10
        };
        scenario.Storage = new Storage
        {
            RetentionTime = 7
        };
        scenario.Locked = false;
        siteDesignerData.Children.Add(scenario);
    }

    /// <summary>
    /// Builds the same entry as Scenariocapture, except that the scene uses "SCENARIO_8" with a
    /// SceneDetails of 780 instead of "SCENARIO_7" with 1800.
    /// </summary>
    private void PreCalcCapture(DateTime currentTime, string currentProfile, string currentDefinition,
        SiteDesignerData siteDesignerData, string captureType)
    {
        var scenario = new Child();
        scenario.Properties = null;
        scenario.Type = "Scenario";
        scenario.Id = currentProfile;
        scenario.EntityVersion = 13;
        scenario.Path = new List<string>();
        scenario.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
        scenario.Path.Add(currentProfile);
        scenario.CreationDate = new DateTimeOffset(currentTime);
        scenario.UpdatedDate = new DateTimeOffset(currentTime);
        scenario.Name = captureType;
        scenario.UniqueSoftwareId = captureType;
        scenario.Scenario = new Scenario
        {
            ScenarioId = "SCENARIO_8",
            SceneDetails = 780,
            NightLighting = 2,
            LightStart = "20:00:00",
            LightEnd = "06:00:00"
        };
        scenario.TriggeredRecording = new ContinuousRecording
        {
            FrameRate = 25,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = currentDefinition,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.ContinuousRecording = new ContinuousRecording()
        {
            FrameRate = 15,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = null,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.LiveView = new ContinuousRecording()
        {
            FrameRate = 25,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = null,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.Audio = new Audio
        {
            LiveViewEnabled = false,
            RecordingEnabled = false
        };
        scenario.Zipstream = new Zipstream()
        {
            GopDefault = 32,
            GopMax = 300,
            GopMode = "Dynamic",
            ZipStrength = 10
        };
        scenario.Storage = new Storage
        {
            RetentionTime = 7
        };
        scenario.Locked = false;
        siteDesignerData.Children.Add(scenario);
    }

    /// <summary>
    /// Every value matches Scenariocapture, so the output scenario starts as a copy of the standard
    /// scenario under its own profile id and name.
    /// </summary>
    private void OutputCapture(DateTime currentTime, string currentProfile, string currentDefinition,
        SiteDesignerData siteDesignerData, string captureType)
    {
        var scenario = new Child();
        scenario.Properties = null;
        scenario.Type = "Scenario";
        scenario.Id = currentProfile;
        scenario.EntityVersion = 13;
        scenario.Path = new List<string>();
        scenario.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
        scenario.Path.Add(currentProfile);
        scenario.CreationDate = new DateTimeOffset(currentTime);
        scenario.UpdatedDate = new DateTimeOffset(currentTime);
        scenario.Name = captureType;
        scenario.UniqueSoftwareId = captureType;
        scenario.Scenario = new Scenario
        {
            ScenarioId = "SCENARIO_7",
            SceneDetails = 1800,
            NightLighting = 2,
            LightStart = "20:00:00",
            LightEnd = "06:00:00"
        };
        scenario.TriggeredRecording = new ContinuousRecording
        {
            FrameRate = 25,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = currentDefinition,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.ContinuousRecording = new ContinuousRecording()
        {
            FrameRate = 15,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = null,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.LiveView = new ContinuousRecording()
        {
            FrameRate = 25,
            Compression = 30,
            DayMotion = 3,
            DayTriggerTime = 25,
            NightMotion = 1,
            NightTriggerTime = 5,
            Schedule = null,
            VideoEncoding = "H.264HighProfile",
            Resolution = "4K16x9"
        };
        scenario.Audio = new Audio
        {
            LiveViewEnabled = false,
            RecordingEnabled = false
        };
        scenario.Zipstream = new Zipstream()
        {
            GopDefault = 32,
            GopMax = 300,
            GopMode = "Dynamic",
            ZipStrength = 10
        };
        scenario.Storage = new Storage { RetentionTime = 7 };
        scenario.Locked = false;
        siteDesignerData.Children.Add(scenario);
    }

    /// <summary>
    /// Fills the camera filter with defaults and replaces them with values from the first field of
    /// view, when one exists. The defaults stay for cameras without a field of view: a distance of
    /// 7, a horizontal angle of 55 and a height of 3.
    /// </summary>
    private static void CameraUnit(string currentDefinition, AxisCamera camera, Child child)
    {
        var document = camera.FamilyInstance.Document;
        // The light conditions list is replaced on every call, so it always holds exactly "Any".
        child.Properties.Camera.Filter.LightConditions = new List<string>();
        child.Properties.Camera.Filter.LightConditions.Add("Any");
        child.Properties.Camera.Filter.CorridorFormat = false;
        child.Properties.Camera.Filter.DistanceToTarget = 7;
        child.Properties.Camera.Filter.CameraTypes = new List<object>();
        child.Properties.Camera.Filter.HorizontalFov = 55;
        child.Properties.Camera.Filter.InstallationHeight = 3;
        child.Properties.Camera.Filter.PixelDensity = 25;
        child.Properties.Camera.Filter.TargetHeight = 2.5;
        child.Properties.Camera.Filter.Outdoor = false;
        // Each override section gets an empty object, so every section is present and empty rather
        // than null.
        child.Properties.Camera.ProfileOverride = new ProfileOverride();
        child.Properties.Camera.ProfileOverride.Scenario = new CustomItemPrices();
        child.Properties.Camera.ProfileOverride.TriggeredRecording = new CustomItemPrices();
        child.Properties.Camera.ProfileOverride.ContinuousRecording = new CustomItemPrices();
        child.Properties.Camera.ProfileOverride.LiveView = new CustomItemPrices();
        child.Properties.Camera.ProfileOverride.Storage = new CustomItemPrices();
        child.Properties.Camera.ProfileOverride.Audio = new CustomItemPrices();
        child.Properties.Camera.ProfileOverride.Zipstream = new CustomItemPrices();
        child.Properties.Camera.AssociatedProfile = currentDefinition;

        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        // Only the first field of view is read, and any others are ignored.
        var firstFov = camera.FOV.FirstOrDefault();
        if (firstFov != null)
        {
            if (document.DisplayUnitSystem == DisplayUnit.METRIC)
            {
                child.Properties.Camera.Filter.CorridorFormat = firstFov.CorridorFormat;

                // Revit stores lengths in feet internally, and this converts them to meters.
                // Convert.ToInt64 rounds to the nearest whole number with ties going to the even
                // one: 7.5 gives 8 and 6.5 gives 6.
                child.Properties.Camera.Filter.DistanceToTarget =
                    Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(firstFov.DistanceToObject,
                        UnitTypeId.Meters));

                // The angle is scaled by 100 and rounded, so 0.55 becomes 55.
                child.Properties.Camera.Filter.HorizontalFov =
                    Convert.ToInt64(firstFov.FOVHorisontalAngle * 100);

                // Installation height is converted to meters here, and to feet in the imperial
                // branch, like the distance to target.
                child.Properties.Camera.Filter.InstallationHeight =
                    UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Meters);
            }
            else
            {
                // The imperial branch sets the same fields as the metric one, but converts the
                // distance and the height to feet.
                child.Properties.Camera.Filter.CorridorFormat = firstFov.CorridorFormat;

                child.Properties.Camera.Filter.DistanceToTarget =
                    Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(firstFov.DistanceToObject,
                        UnitTypeId.Feet));

                child.Properties.Camera.Filter.HorizontalFov =
                    Convert.ToInt64(firstFov.FOVHorisontalAngle * 100);

                child.Properties.Camera.Filter.InstallationHeight =
                    UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Feet);
            }
        }

        child.Properties.Camera.Filter.Outdoor = false;
    }

    /// <summary>
    /// Fills the speaker filter with fixed defaults. The installation height is replaced by the
    /// element offset only when the element has a field of view.
    /// </summary>
    private static void Speaker(string currentDefinition, AxisCamera camera, Child child)
    {
        var document = camera.FamilyInstance.Document;

        child.Properties.Speaker.Filter.isPlacementActive = false;
        child.Properties.Speaker.Filter.Placement = "FLUSH_MOUNT";
        child.Properties.Speaker.Filter.Outdoor = false;
        child.Properties.Speaker.Filter.BasicSolution = true;
        child.Properties.Speaker.Filter.InstallationHeight = 3;
        child.Properties.Speaker.Filter.IsFilterChanged = false;
        child.Properties.Speaker.ProfileOverride = new ProfileOverride();
        child.Properties.Speaker.ProfileOverride.Scenario = new CustomItemPrices();
        child.Properties.Speaker.ProfileOverride.TriggeredRecording = new CustomItemPrices();
        child.Properties.Speaker.ProfileOverride.ContinuousRecording = new CustomItemPrices();
        child.Properties.Speaker.ProfileOverride.LiveView = new CustomItemPrices();
        child.Properties.Speaker.ProfileOverride.Storage = new CustomItemPrices();
        child.Properties.Speaker.ProfileOverride.Audio = new CustomItemPrices();
        child.Properties.Speaker.ProfileOverride.Zipstream = new CustomItemPrices();
        child.Properties.Speaker.AssociatedProfile = currentDefinition;

        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        // The field of view is only tested for presence. Its values are not read here, unlike in
        // CameraUnit.
        var hasFov = camera.FOV.FirstOrDefault() != null;

        if (hasFov)
        {
            if (document.DisplayUnitSystem == DisplayUnit.METRIC)
            {
                // The height is rounded to a whole number of meters, so an offset of 3.4 m gives
                // 3.
                child.Properties.Speaker.Filter.InstallationHeight =
                    Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Meters));
            }
            else
            {
                child.Properties.Speaker.Filter.InstallationHeight =
                    Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Feet));
            }
        }

        child.Properties.Speaker.Filter.Outdoor = false;
    }

    /// <summary>
    /// Clears Environment and Accessory only. No PAC block is created here, so the entry keeps
    /// whatever PAC value it already had.
    /// </summary>
    private static void PACProperty(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        var firstFov = camera.FOV.FirstOrDefault();
    }

    private static void MainUnit(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        // A new MainUnit block with an empty filter replaces any existing value.
        child.Properties.MainUnit = new MainUnit();
        child.Properties.MainUnit.Filter = new MainUnitFilter();

        var firstFov = camera.FOV.FirstOrDefault();
    }

    /// <summary>
    /// Sets up the sensor unit block and looks for the electrical panel that feeds the element.
    /// When it finds one, it inserts that panel's "FAMILY-" id into the entry's Path at index 1.
    /// </summary>
    private static void SensorUnit(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        // The sensor unit uses the camera block and camera filter types, but with an empty filter.
        child.Properties.SensorUnit = new Camera();
        child.Properties.SensorUnit.Filter = new CameraFilter();


        child.Properties.SensorUnit.AssociatedProfile = currentDefinition;

        child.Properties.SensorUnit.ProfileOverride = new ProfileOverride();
        child.Properties.SensorUnit.ProfileOverride.Scenario = new CustomItemPrices();
        child.Properties.SensorUnit.ProfileOverride.TriggeredRecording = new CustomItemPrices();
        child.Properties.SensorUnit.ProfileOverride.ContinuousRecording = new CustomItemPrices();
        child.Properties.SensorUnit.ProfileOverride.LiveView = new CustomItemPrices();
        child.Properties.SensorUnit.ProfileOverride.Storage = new CustomItemPrices();
        child.Properties.SensorUnit.ProfileOverride.Audio = new CustomItemPrices();
        child.Properties.SensorUnit.ProfileOverride.Zipstream = new CustomItemPrices();

        Element panel = null;
        var FamilyInstance = camera.FamilyInstance;
        var mEPModel = FamilyInstance.MEPModel;

        // MEPModel is dereferenced without a check, so the element must have an MEP model.
        ICollection<ElectricalSystem> electricalSystems = mEPModel.GetElectricalSystems();

        foreach (var electricalSystem in electricalSystems)
        {
            var hasSystem = electricalSystem != null;

            if (!hasSystem)
                continue;

            var elements = new List<Element>();

            var connectorSet = electricalSystem?.ConnectorManager?.Connectors;

            // Collects the owners of every connector that the system's connectors refer to. The
            // panel is among these owners.
            foreach (Connector connector in connectorSet)
            {
                foreach (Connector refConnector in connector.AllRefs)
                {
                    elements.Add(refConnector.Owner);
                }
            }

            // Only elements in the electrical equipment category can be the panel.
            var electricalPanels = elements.Where(e =>
                e != null && e.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment).ToList();

            foreach (var electricalPanel in electricalPanels)
            {
                // A candidate counts as the panel when its name equals the system's panel name,
                // ignoring case.
                var isPanelExists = electricalPanel != null && electricalPanel.Name.ToLower() == electricalSystem.PanelName.ToLower();

                if (isPanelExists)
                {
                    // The path [project, own id] becomes [project, panel id, own id].
                    // GenericParent later reads index 1 as the parent id.
                    child.Path.Insert(1, "FAMILY-" + electricalPanel.UniqueId);

                    panel = electricalPanel;

                    break;
                }
            }

            var isPanelFound = panel != null;

            // The search stops at the first system that yields a panel, so only one panel id is
            // ever inserted.
            if (isPanelFound)
            {
                break;
            }
        }


        var firstFov = camera.FOV.FirstOrDefault();
    }

    /// <summary>
    /// Clears Environment and Accessory only. The DoorController block itself is attached by
    /// PopulateMembers in the DoorController case.
    /// </summary>
    private static void DoorController(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        var firstFov = camera.FOV.FirstOrDefault();
    }

    /// <summary>
    /// Uses the same panel search as SensorUnit. When a panel is found, GenericParent will find or
    /// create the shared detector under that panel, because it reads the panel id at Path index 1.
    /// </summary>
    private static void CardReader(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        Element panel = null;
        var FamilyInstance = camera.FamilyInstance;
        var mEPModel = FamilyInstance.MEPModel;

        ICollection<ElectricalSystem> electricalSystems = mEPModel.GetElectricalSystems();

        // Null systems are skipped, and the loop ends after the first system that yields a
        // matching panel.
        foreach (var electricalSystem in electricalSystems)
        {
            var hasSystem = electricalSystem != null;

            if (!hasSystem)
                continue;

            var elements = new List<Element>();

            var connectorSet = electricalSystem?.ConnectorManager?.Connectors;

            foreach (Connector connector in connectorSet)
            {
                foreach (Connector refConnector in connector.AllRefs)
                {
                    elements.Add(refConnector.Owner);
                }
            }

            var electricalPanels = elements.Where(e => e != null && e.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment).ToList();

            foreach (var electricalPanel in electricalPanels)
            {
                var isPanelExists = electricalPanel != null && electricalPanel.Name.ToLower() == electricalSystem.PanelName.ToLower();

                if (isPanelExists)
                {
                    // After this insert the reader's path reads [project, panel id, reader id].
                    child.Path.Insert(1, $"FAMILY-" + electricalPanel.UniqueId);

                    panel = electricalPanel;

                    break;
                }
            }

            var isPanelFound = panel != null;

            if (isPanelFound)
            {
                break;
            }
        }

        var firstFov = camera.FOV.FirstOrDefault();
    }


    /// <summary>
    /// Writes into Properties.Encoder.Filter directly, so that block must already exist. The
    /// defaults are one channel, no blade and no two-way audio, with the channel filter inactive.
    /// </summary>
    private static void Encoder(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Encoder.Filter.Blade = false;
        child.Properties.Encoder.Filter.Channels = 1;
        child.Properties.Encoder.Filter.TwoWayAudio = false;

        child.Properties.Encoder.Filter.IsChannelsActive = false;

        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        var firstFov = camera.FOV.FirstOrDefault();
    }

    /// <summary>
    /// Clears Environment and Accessory and leaves the decoder block untouched.
    /// </summary>
    private static void Decoder(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        var firstFov = camera.FOV.FirstOrDefault();
    }

    /// <summary>
    /// Clears Environment and Accessory and leaves the radar detector block untouched.
    /// </summary>
    private static void RadarDetector(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        var firstFov = camera.FOV.FirstOrDefault();
    }

    /// <summary>
    /// Clears Environment and Accessory and leaves the people counter block untouched.
    /// </summary>
    private static void PeopleCounter(string currentDefinition, AxisCamera camera, Child child)
    {
        child.Properties.Environment = null;
        child.Properties.Accessory = null;

        var firstFov = camera.FOV.FirstOrDefault();
    }

    /// <summary>
    /// Picks the lens ID of the given slot and parses the text after its last colon. For example,
    /// "LENS: 12345" gives 12345, while "LENS" alone, or an index outside 0 to 4, gives -1.
    /// </summary>
    private long GetTargetIDByLensOption(AxisCamera camera, int index)
    {
        long parsedLensId = -1;

        string lensID = string.Empty;

        switch (index)
        {
            case 0:
                // Split always returns at least one element, so LastOrDefault does not yield null
                // here. An ID without a colon is parsed whole.
                lensID = camera.LensID.Split(':').LastOrDefault().Trim();
                break;
            case 1:
                lensID = camera.LensID1.Split(':').LastOrDefault().Trim();
                break;
            case 2:
                lensID = camera.LensID2.Split(':').LastOrDefault().Trim();
                break;
            case 3:
                lensID = camera.LensID3.Split(':').LastOrDefault().Trim();
                break;
            case 4:
                lensID = camera.LensID4.Split(':').LastOrDefault().Trim();
                break;
            default:
                return -1;
        }

        // Any text that is not a whole number, including text with a decimal point, fails the
        // parse and falls through to -1.
        var isNumericId = long.TryParse(lensID, out parsedLensId);

        if (isNumericId)
        {
            return parsedLensId;
        }

        return -1;
    }

    /// <summary>
    /// Finds or creates the "Generic Detector" door entry shared by the card readers under one
    /// parent, where the parent is the reader's Path[1]. It then inserts the detector into the
    /// reader's path and relates the two, unless the detector already has more than one reader.
    /// </summary>
    private void GenericParent(DateTime currentTime, SiteDesignerData siteDesignerData, AxisCamera camera, Child child)
    {
        // Path[1] is the panel id when CardReader found a panel, and otherwise the reader's own
        // id. Readers on the same panel therefore share one detector.
        var family = siteDesignerData.Children.Where(e => e.Type == "ProductInstance" && e.Name == "Generic Detector" &&
                                                          e.Path.Contains(child?.Path[1]))
            .ToList();
        Child childObject = null;

        if (family.Count == 0)
        {
            // Properties and Path are used below without being created here, so a new Child must
            // already provide them.
            childObject = new Child();
            siteDesignerData.Children.Add(childObject);
            childObject.Name = "Generic Detector";
            childObject.Type = "ProductInstance";

            var door = new Door();
            childObject.Properties.Door = door;
            childObject.Properties.Accessory = null;
            childObject.Properties.Camera = null;
            childObject.Properties.RadarDetector = null;
            childObject.Properties.Speaker = null;
            childObject.Properties.MainUnit = null;
            childObject.Properties.SensorUnit = null;
            childObject.Properties.PeopleCounter = null;
            childObject.Properties.PAC = null;
            childObject.Properties.Encoder = null;
            childObject.Properties.Decoder = null;
            childObject.Properties.Environment = null;
            childObject.Properties.Lens = null;
            childObject.Quantity = 1;

            // The detector's path is [project, Path[1], detector id], which places it beside the
            // reader under the same panel.
            childObject.Path.Add(child?.Path[0]);
            childObject.Path.Add(child?.Path[1]);

            Guid guid = Guid.NewGuid();

            childObject.Path.Add("FAMILY-" + guid.ToString());

            childObject.Id = "FAMILY-" + guid.ToString();
            childObject.CreationDate = new DateTimeOffset(currentTime);
            childObject.UpdatedDate = new DateTimeOffset(currentTime);
            childObject.EntityVersion = 13;

            siteDesignerData.Project.Children.Add(childObject.Id);


            // The panel (or the reader itself) is related to the new detector with the
            // environmental relation type, which DataScenario later groups as a detector
            // relationship.
            AddRelationship(currentTime, siteDesignerData, child?.Path[1], childObject.Id,
                "FlushIntegrationEnvironmentalProduct");
        }
        else
        {
            childObject = family.FirstOrDefault();
        }

        if (childObject == null)
        {
            return;
        }

        // This counts the card readers already nested under the detector. The current reader is
        // not counted, because its path does not yet contain the detector id.
        var productChildren = siteDesignerData.Children
            .Where(e => e.Type == "ProductInstance" && e.Properties?.Accessory != null &&
                        e.Properties.Accessory.Category == "AXIS_ACCESSORY" &&
                        e.Path.Contains(childObject.Id)).ToList();

        // With a limit of more than one: the first reader sees 0, the second sees 1, and both are
        // attached. A third sees 2 and returns, so its path and relationships stay unchanged.
        var isAlreadyExist = productChildren.Count > 1;

        if (isAlreadyExist)
        {
            return;
        }

        // The path [project, panel id, reader id] becomes [project, panel id, detector id, reader
        // id].
        child?.Path.Insert(2, childObject.Id ?? string.Empty);

        // A detector created in this call links to the reader with one relation type, and an
        // existing detector uses another.
        if (family.Count == 0)
        {
            AddRelationship(currentTime, siteDesignerData, childObject.Id, child?.Id,
                "FlushIntegrationObjectLocatedAsset");
        }
        else
        {
            AddRelationship(currentTime, siteDesignerData, childObject.Id, child?.Id,
                "FlushIntegrationProductLocated");
        }
    }


    /// <summary>
    /// Adds a lens product entry under the parent product for the given slot, plus a relationship
    /// from the parent to it. Nothing is added when the slot's ID has no number.
    /// </summary>
    private void AddLensProduct(DateTime currentTime, SiteDesignerData siteDesignerData, AxisCamera camera,
        Child parent, int index)
    {
        var targetID = GetTargetIDByLensOption(camera, index);

        // GetTargetIDByLensOption returns -1 for any ID it cannot parse, so only values of 0 or
        // more pass this test.
        if (targetID > -1)
        {
            var currentChild = new Child();
            var currentChildID = $"FAMILY-{Guid.NewGuid()}";

            currentChild.Properties = new Properties();
            currentChild.Properties.Accessory = null;
            currentChild.Properties.Camera = null;
            currentChild.Properties.RadarDetector = null;
            currentChild.Properties.Speaker = null;
            currentChild.Properties.MainUnit = null;
            currentChild.Properties.SensorUnit = null;
            currentChild.Properties.PeopleCounter = null;
            currentChild.Properties.PAC = null;
            currentChild.Properties.Encoder = null;
            currentChild.Properties.Decoder = null;
            currentChild.Properties.Environment = null;
            // Slot 0 leaves SensorIndex at its default value, and slots 1 to 4 map to sensor
            // indexes 0 to 3. For example, slot 3 gives SensorIndex 2.
            if (index == 0)
            {
                currentChild.Properties.Lens = new Lens();
            }
            else
            {
                currentChild.Properties.Lens = new Lens() { SensorIndex = index - 1 };
            }

            currentChild.Type = "ProductInstance";
            currentChild.ProductId = targetID;
            currentChild.Id = currentChildID;
            currentChild.EntityVersion = 13;
            currentChild.Path = new List<string>();
            currentChild.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            // The lens nests under the product's Id, which does not change when panel or detector
            // ids are inserted into the product's own path.
            currentChild.Path.Add(parent.Id);
            currentChild.Path.Add(currentChildID);
            currentChild.UpdatedDate = new DateTimeOffset(currentTime);
            currentChild.CreationDate = new DateTimeOffset(currentTime);
            currentChild.Name = string.Empty;
            currentChild.Description = string.Empty;
            currentChild.Notes = string.Empty;
            currentChild.Quantity = 1;

            siteDesignerData.Children.Add(currentChild);


            var childRelationship = new Child();
            var relationshipId = $"RELATIONSHIP-{Guid.NewGuid()}";
            childRelationship.Properties = null;
            childRelationship.ParentId = parent.Id;
            childRelationship.ChildId = currentChildID;
            childRelationship.Path = new List<string>();
            childRelationship.Path.Add("PROJECT-" + UiDocument.Document.ProjectInformation.UniqueId);
            childRelationship.Path.Add(parent.Id);
            childRelationship.Path.Add(relationshipId);
            childRelationship.RelationType = "Generic Detector";
            childRelationship.Type = "Relationship";
            childRelationship.Id = relationshipId;
            childRelationship.EntityVersion = 13;
            childRelationship.UpdatedDate = new DateTimeOffset(currentTime);
            childRelationship.CreationDate = new DateTimeOffset(currentTime);
            siteDesignerData.Children.Add(childRelationship);
        }
    }

    /// <summary>
    /// Reports a cached product as expired when its "Product Line End of Life Date" property parses
    /// as a date earlier than the current UTC time. A missing item, a missing property or an
    /// unparseable value all give false.
    /// </summary>
    internal static bool IsExpired(int piaID)
    {
        var piaItem = SDCache.GetItemById(piaID);
        var endDate = DateTime.MaxValue;

        var dateString = piaItem?.Properties
            ?.FirstOrDefault(e => e != null && e.PropertyKey == "Product Line End of Life Date" && e.Value != null)?.Value?.ToString();

        // DateTime.TryParse uses the current culture, so how a date string is read depends on the
        // machine's regional settings.
        var tryParse = DateTime.TryParse(dateString, out endDate);

        if (tryParse)
        {
            if (endDate < DateTime.UtcNow)
                return true;
        }

        return false;
    }
}
