/*
 * Builds an in-memory project export from the open Revit document. The public
 * GenerateSiteDesignerData collects security-device and electrical-equipment instances that pass
 * AxisCamera.IsZenneRia. Each one with a nonzero PIAID becomes an "item" entry, plus linked items
 * and "itemRelation" entries for its lenses, placement, mounts, accessories and, for card readers,
 * a shared door. Scenario parameter values on those elements become extra profiles beside Default,
 * Outdoor and Indoor, and each device points at the profile of its scenario. After the device
 * loop, SortData regroups door-related entries under their controllers, and then profiles, a
 * quotation and two schedules with one time series each are appended. The helpers read the _doc
 * field, so they only work after the entry method has set it.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.Classes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using SiteDesignerData = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
#endregion

namespace PelteDex.PridaDor.Functions.AllaZa.Functions
{
    /// <summary>
    /// Keeps no state between runs except _doc, which each generation overwrites. Two generations
    /// running at once on one instance would overwrite each other's document.
    /// </summary>
    internal class SDData
    {
        /// <summary>
        /// Written as EntityVersion on every entry this class builds: the project, devices,
        /// generated doors, lenses, placements, accessories, relations, profiles, quotation,
        /// schedules and time series.
        /// </summary>
        private const int _entityVersion = 13;

        /// <summary>
        /// Set at the start of generation and read by AddItem, AddItemRelation, AddLensInfo,
        /// AddPlacementInfo and the profile builders to form the leading "project:" path segment.
        /// Calling those helpers while it is still null would throw a NullReferenceException.
        /// </summary>
        public UIDocument _doc = null;

        /// <summary>
        /// Delegates straight to the internal builder. Each call makes new GUIDs for profiles,
        /// schedules, the quotation, lenses, accessories, doors and relations, so two exports of
        /// the same model differ in those ids, while device and project ids stay tied to Revit
        /// UniqueIds.
        /// </summary>
        public SiteDesignerData.SiteDesignerData GenerateSiteDesignerData(UIDocument uIDocument)
        {
            return GenerateSiteDesignerDataInternal(uIDocument);
        }

        /// <summary>
        /// Builds the whole export in one pass. GetScenarios must fill the profiles dictionary
        /// before the device loop looks up each element's scenario. SortData must run after every
        /// device-related entry is added but before profiles, quotation and schedules are appended,
        /// so those trailing entries are never moved by the regrouping.
        /// </summary>
        private SiteDesignerData.SiteDesignerData GenerateSiteDesignerDataInternal(UIDocument uIDocument)
        {
            // Stored first because the helper methods read _doc rather than taking the document as
            // an argument.
            _doc = uIDocument;
            // Captured once so every entry in the export carries the same creation and update
            // timestamp.
            DateTime dateNow = DateTime.Now;

            #region Cameras

            // Get all the objects from the Revit model.
            List<Element> allItems = new List<Element>();

            // Case-insensitive keys make scenario values such as "outdoor" and "Outdoor" share one
            // profile. GetScenarios and the lookup in the device loop both depend on this
            // comparer.
            StringComparer ignoreCase = StringComparer.OrdinalIgnoreCase;
            Dictionary<string, string> profiles = new Dictionary<string, string>(ignoreCase);

            // Each built-in profile gets a new random id per export. The "profile:" prefix follows
            // the type-prefixed id form used for items, schedules and relations.
            String profileGuid = $"profile:{Guid.NewGuid()}";
            String profileNameDefault = "Default";
            String profileGuidOutdoor = $"profile:{Guid.NewGuid()}";
            String profileNameOutdoor = "Outdoor";
            String profileGuidIndoor = $"profile:{Guid.NewGuid()}";
            String profileNameIndoor = "Indoor";


            // The three built-in profiles are inserted before GetScenarios adds more. The later
            // Skip(3) depends on the dictionary enumerating these three first, so they are kept
            // apart from the scenario-derived profiles.
            profiles.Add(profileNameDefault, profileGuid);
            profiles.Add(profileNameOutdoor, profileGuidOutdoor);
            profiles.Add(profileNameIndoor, profileGuidIndoor);

            // Shared by the TriggeredRecording.Schedule of every profile and used as the Id of the
            // "Always" schedule appended at the end, so both must be this same string.
            String scheduleGuidAlways = $"schedule:{Guid.NewGuid()}";

            // Only these two categories are read; elements in any other category are never
            // exported, whatever the filter below would say about them.
            List<BuiltInCategory> deviceCategories = new List<BuiltInCategory>();
            deviceCategories.Add(BuiltInCategory.OST_SecurityDevices);
            deviceCategories.Add(BuiltInCategory.OST_ElectricalEquipment);


            // Each element is cast with as, so elements that are not FamilyInstance reach
            // IsZenneRia as null. Only elements it accepts are exported.
            allItems = uIDocument.Document.GetElements(deviceCategories, true).Where(x => AxisCamera.IsZenneRia(x as FamilyInstance)).ToList();
            // Must run before the loop: it adds a profile for every distinct scenario value, so
            // each device's lookup below can find one.
            GetScenarios(allItems, ref profiles);

            SiteDesignerData.SiteDesignerData data = new SiteDesignerData.SiteDesignerData();

            // Fixed header values, written into every export whatever the model contains.
            data.FileVersion = 1;
            data.FileType = "exportedProject";
            data.Application = "SiteDesigner2";
            data.Project = new SiteDesignerData.Project();
            data.Project.Archived = false;
            data.Project.DefaultProfile = profileGuid;

            data.Project.CreationDate = dateNow;
            data.Project.UpdatedDate = dateNow;
            data.Project.InstallationPiaLocationId = 230;
            // The project id, the path root and UniqueSoftwareId all come from
            // ProjectInformation.UniqueId, so re-exporting the same model keeps the same project
            // identity.
            data.Project.Id = "project:" + _doc.Document.ProjectInformation.UniqueId.ToString();
            data.Project.Name = _doc.Document.ProjectInformation.Name;

            data.Project.Type = "project";
            data.Project.Path = new List<string>();
            data.Project.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            data.Project.UniqueSoftwareId = _doc.Document.ProjectInformation.UniqueId.ToString();
            data.Project.Notes = "Exported from Northwind plugin for Autodesk® Revit®";
            data.Project.EntityVersion = _entityVersion;
            data.Project.State = "designing";
            data.Project.PowerCalcMethod = "maxPower";
            // Only METRIC and IMPERIAL are mapped. Any other DisplayUnit value leaves UnitSystem
            // at whatever value the Project type starts with.
            switch (uIDocument.Document.DisplayUnitSystem)
            {
                case DisplayUnit.METRIC:
                    data.Project.UnitSystem = "metric";
                    break;
                case DisplayUnit.IMPERIAL:
                    data.Project.UnitSystem = "imperial";
                    break;
            }

            // Lists the ids of top-level items: each exported device and each door that
            // AddDoorInfo creates. Lenses, placements, accessories, relations, profiles and
            // schedules are not listed here.
            data.Project.Children = new List<string>();

            foreach (Element element in allItems)
            {
                // Starts at the Default profile and is replaced when the element's scenario is a
                // key in profiles. GetProfileScenario and GetScenarios apply the same "Default"
                // fallback, so the lookup finds a key for every element. For example, Scenario
                // "Lobby" finds the profile that GetScenarios added for "Lobby".
                string profileGuidCamera = profileGuid;
                AxisCamera cam = new AxisCamera(element);
                string scenario = GetProfileScenario(element);
                if (profiles.ContainsKey(scenario))
                {
                    string profilePerScenario = String.Empty;
                    if (profiles.TryGetValue(scenario, out profilePerScenario))
                    {
                        profileGuidCamera = profilePerScenario;
                    }
                }
                if (cam.PIAID == 0)
                {
                    // no product id was found for this item
                    continue; 
                }

                // Device ids reuse the Revit element UniqueId, so the same element keeps the same
                // "item:" id across exports, unlike the GUID-based ids of its lenses and
                // accessories.
                String elementUniqueId = element.UniqueId.ToString();
                data.Project.Children.Add("item:" + elementUniqueId);
                SiteDesignerData.Child cameraChild = new SiteDesignerData.Child();
                cameraChild.CreationDate = dateNow;
                cameraChild.Type = "item";
                cameraChild.EntityVersion = _entityVersion;
                cameraChild.Id = "item:" + elementUniqueId;
                cameraChild.UniqueSoftwareId = elementUniqueId;
                // The path starts as project then item. For card readers and sensor units the
                // panel id may later be inserted at index 1, and for readers a door id at index 2.
                // AddDoorInfo therefore reads Path[1] as the reader's panel.
                cameraChild.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
                cameraChild.Path.Add("item:" + elementUniqueId);
                cameraChild.UpdatedDate = dateNow;
                // Fallback name, used when neither the name nor the number parameter gives any
                // text.
                string unitName = cam.FamilySymbol.FamilyName;
                string unitType = string.Empty;
                string unitNumber = string.Empty;

                // A missing parameter and a null string value both leave this part empty.
                Parameter nameParam = cam.FamilyInstance.GetNameParameter();
                if (nameParam != null)
                {
                    unitType = nameParam.AsString() ?? string.Empty;
                }

                Parameter numberParam = cam.FamilyInstance.GetNumberParameter();
                if (numberParam != null)
                {
                    unitNumber = numberParam?.AsString() ?? string.Empty;
                }

                // Chooses the displayed name. If both parts have text the result is "type -
                // number", so name "Lobby" and number "12" give "Lobby - 12". If only one part has
                // text, that part is used alone. If both are empty, the family name is kept.
                if (!string.IsNullOrEmpty(unitType) || !string.IsNullOrEmpty(unitNumber))
                {
                    if (!string.IsNullOrEmpty(unitType) && string.IsNullOrEmpty(unitNumber))
                    {
                        unitName = unitType ?? "";
                    }
                    else if (string.IsNullOrEmpty(unitType) && !string.IsNullOrEmpty(unitNumber))
                    {
                        unitName = unitNumber ?? "";
                    }
                    else
                    {
                        unitName = unitType + " - " + unitNumber;
                    }
                }

                cameraChild.Name = unitName;
                cameraChild.Description = string.Empty;
                cameraChild.Notes = string.Empty;

                // ProductId carries the PIAID checked above, so it is nonzero on every exported
                // device.
                cameraChild.ProductId = cam.PIAID;
                // Each element counts as one unit, so several instances of the same product appear
                // as separate items rather than one item with a higher quantity.
                cameraChild.Quantity = 1;

                    // The unit type decides which property block gets filled and, after the device
                    // is added, whether a door is created for it.
                    UnitType camType = cam.UnitType;
                    // Generic-category products are split on the family type name. Names
                    // containing "2n" (compared in lower case) become door controllers directly,
                    // without looking at the unit type. All others go through the same per-type
                    // switch as non-generic products.
                    if (cam.GenericProductCategory)
                {
                    // the access control door contoller have the generic product type option enabled
                    if (cam.FamilySymbol.Name.ToLower().Contains("2n"))
                    {
                        SetDoorControllerProperties(profileGuidCamera, cam, cameraChild);
                        // The new DoorController block is what makes SortData treat this entry as
                        // a controller and place the doors and readers whose paths contain its id
                        // after it.
                        cameraChild.Properties.DoorController = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.DoorController();
                        cameraChild.Properties.Camera = null;
                        cameraChild.Properties.Speaker = null;
                        cameraChild.Properties.RadarDetector = null;
                        cameraChild.Properties.PeopleCounter = null;
                        cameraChild.Properties.Encoder = null;
                        cameraChild.Properties.Decoder = null;
                    }
                    else
                    {
                        GeneratePropertiesBasedOnCameraType(profileGuidCamera, cam, cameraChild, camType);
                    }
                }
                else
                {
                    GeneratePropertiesBasedOnCameraType(profileGuidCamera, cam, cameraChild, camType);
                }


                // The device is appended before its door, lenses and accessories, so those follow
                // it in the list. SortData later moves only the door-related entries.
                data.Children.Add(cameraChild);

                // Only card readers get a door. AddDoorInfo reads Path[1], which holds the panel
                // id only when SetDoorReaderProperties found a matching panel; otherwise it holds
                // the reader's own item id.
                if (camType == UnitType.CardReader)
                {
                    AddDoorInfo(dateNow, data, cam, cameraChild);
                }

                // add lenses
                // does needed id exist
                if (cam.LensOption.HasValue && !string.IsNullOrEmpty(cam.LensID) && cam.LensID.Contains(":"))
                {
                    // The colon check matches how GetLensId reads the text after the last colon. A
                    // LensID of "lens:1234" yields product id 1234, while a value with no colon is
                    // skipped here.
                    AddLensInfo(dateNow, data, cam, cameraChild);
                }
                // Lens slots 1 to 4 are checked independently, so one device can gain up to five
                // lens entries. Each numbered slot is passed on so its lens records a sensor
                // index.
                if (cam.LensOption1.HasValue && !string.IsNullOrEmpty(cam.LensID1) && cam.LensID1.Contains(":"))
                {
                    AddLensInfo(dateNow, data, cam, cameraChild, 1);
                }
                if (cam.LensOption2.HasValue && !string.IsNullOrEmpty(cam.LensID2) && cam.LensID2.Contains(":"))
                {
                    AddLensInfo(dateNow, data, cam, cameraChild,2);
                }
                if (cam.LensOption3.HasValue && !string.IsNullOrEmpty(cam.LensID3) && cam.LensID3.Contains(":"))
                {
                    AddLensInfo(dateNow, data, cam, cameraChild,3);
                }
                if (cam.LensOption4.HasValue && !string.IsNullOrEmpty(cam.LensID4) && cam.LensID4.Contains(":"))
                {
                    AddLensInfo(dateNow, data, cam, cameraChild,4);
                }

                // Environment
                if (cam.PlacementPIA != 0)
                {
                    // AddPlacementInfo checks PlacementPIA itself again, so this guard only saves
                    // the call.
                    AddPlacementInfo(dateNow, data, cam, cameraChild);
                }

                // mounting type for the camera
                if (cam.MountingTypePIA != 0)
                {
                    // The accessory becomes an item with an Accessory block, plus a relation from
                    // the device whose type names its role. For a device with UniqueId "abc", the
                    // UniqueSoftwareId is "abc_mountingType", stable across exports, while the
                    // item id is a new GUID.
                    SiteDesignerData.Child childProp = AddItem(cameraChild.UniqueSoftwareId + "_mountingType", dateNow, data, cameraChild, cam.MountingTypePIA);
                    AddItemRelation(dateNow, data, cameraChild, childProp.Id, "primaryMount");
                }

                // housing accessory type for the camera
                if (cam.HousingAccessoriesTypePIA != 0)
                {
                    SiteDesignerData.Child childProp = AddItem(cameraChild.UniqueSoftwareId + "_housingAccessoryType", dateNow, data, cameraChild, cam.HousingAccessoriesTypePIA);
                    AddItemRelation(dateNow, data, cameraChild, childProp.Id, "deviceMount");
                }

                // Environment mount for the camera
                if (cam.MountingAccessoriesTypePIA != 0)
                {
                    SiteDesignerData.Child childProp = AddItem(cameraChild.UniqueSoftwareId + "_mountingAccessoryType", dateNow, data, cameraChild, cam.MountingAccessoriesTypePIA);
                    AddItemRelation(dateNow, data, cameraChild, childProp.Id, "environmentMount");
                }

                // Accessory for the camera
                if (cam.AccessoriesTypePIA != 0)
                {
                    // The four accessory kinds differ only in their source field, UniqueSoftwareId
                    // suffix and relation type. A zero field means that accessory is absent and
                    // nothing is added for it.
                    SiteDesignerData.Child childProp = AddItem(cameraChild.UniqueSoftwareId + "_accessoryType", dateNow, data, cameraChild, cam.AccessoriesTypePIA);
                    AddItemRelation(dateNow, data, cameraChild, childProp.Id, "accessory");
                }
            }

            // Runs before profiles, quotation and schedules are added, so the regrouping only
            // moves device-related entries. Those later entries stay at the end in the order they
            // are added.
            SortData(data);
            // Add profiles
            AddProfileScenario(dateNow, profileGuid, scheduleGuidAlways, data, profileNameDefault);
            // Outdoor differs from Default only in its Scenario block (ScenarioId "parking",
            // SceneDetails 780). Indoor's values match Default's, and only its name and id differ.
            AddOutdoorProfileScenario(dateNow, profileGuidOutdoor, scheduleGuidAlways, data, profileNameOutdoor);
            AddIndoorProfileScenario(dateNow, profileGuidIndoor, scheduleGuidAlways, data, profileNameIndoor);
            // Skips the three built-in profiles by position and writes the scenario-derived ones
            // with the Default settings, each named after its scenario text. A scenario spelled
            // "outdoor" or "INDOOR" maps onto the built-in key, so it never appears here a second
            // time.
            foreach (var item in profiles.Skip(3))
            {
                AddProfileScenario(dateNow, item.Value, scheduleGuidAlways, data, item.Key);
            }


            // Add a quotation

            String guidQuotation = $"quotation:{Guid.NewGuid()}";
            // The quotation gets empty price maps, an empty header and footer and a zero margin.
            // No name or UniqueSoftwareId is set on it.
            SiteDesignerData.Child quotationChild = new SiteDesignerData.Child();
            quotationChild.Properties = null;
            quotationChild.PricesByPartNumber = new SiteDesignerData.CustomItemPrices();
            quotationChild.CustomItemPrices = new SiteDesignerData.CustomItemPrices();
            quotationChild.Header = string.Empty;
            quotationChild.Footer = string.Empty;
            quotationChild.MsrpToQuoteMargin = 0;
            quotationChild.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            quotationChild.Path.Add(guidQuotation);
            quotationChild.Type = "quotation";
            quotationChild.CreationDate = dateNow;
            quotationChild.UpdatedDate = dateNow;
            quotationChild.EntityVersion = _entityVersion;
            quotationChild.Id = guidQuotation;
            data.Children.Add(quotationChild);

            // The "Office hours" schedule is user-defined (SystemDefined false). No profile built
            // here references it, so it reaches the export only as a schedule with its one time
            // series.
            SiteDesignerData.Child scheduleChild = new SiteDesignerData.Child();
            String scheduleGuid = $"schedule:{Guid.NewGuid()}";
            scheduleChild.Properties = null;
            scheduleChild.Path.Add( "project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            scheduleChild.Path.Add(scheduleGuid);
            scheduleChild.Name = "Office hours";
            scheduleChild.UniqueSoftwareId = scheduleChild.Name;
            scheduleChild.SystemDefined = false;
            scheduleChild.Locked = false;
            scheduleChild.CreationDate = dateNow;
            scheduleChild.UpdatedDate = dateNow;
            scheduleChild.EntityVersion = _entityVersion;
            scheduleChild.Id = scheduleGuid;
            scheduleChild.Type = "schedule";
            data.Children.Add(scheduleChild);

            // The time series is tied to its schedule only through its path, which runs project,
            // schedule, series. No itemRelation entry is made for it.
            SiteDesignerData.Child timeSerieChild = new SiteDesignerData.Child();
            String timeSerieChildId = $"timeSerie:{Guid.NewGuid()}";
            timeSerieChild.Properties = null;
            timeSerieChild.Type = "timeSerie";
            timeSerieChild.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            timeSerieChild.Path.Add(scheduleGuid);
            timeSerieChild.Path.Add(timeSerieChildId);
            timeSerieChild.Start = "08:00";
            timeSerieChild.End = "17:00";
            timeSerieChild.Days = 124;
            timeSerieChild.Locked = false;
            timeSerieChild.CreationDate = dateNow;
            timeSerieChild.UpdatedDate = dateNow;
            timeSerieChild.EntityVersion = _entityVersion;
            timeSerieChild.Id = timeSerieChildId;
            data.Children.Add(timeSerieChild);

            // Its Id must equal scheduleGuidAlways, because every profile's
            // TriggeredRecording.Schedule already points to that id.
            SiteDesignerData.Child scheduleAlways = new SiteDesignerData.Child();
            scheduleAlways.Properties = null;
            scheduleAlways.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            scheduleAlways.Path.Add(scheduleGuidAlways);
            scheduleAlways.Name = "Always";
            scheduleAlways.UniqueSoftwareId = scheduleAlways.Name;
            scheduleAlways.SystemDefined = true;
            scheduleAlways.Locked = false;
            scheduleAlways.CreationDate = dateNow;
            scheduleAlways.UpdatedDate = dateNow;
            scheduleAlways.EntityVersion = _entityVersion;
            scheduleAlways.Id = scheduleGuidAlways;
            scheduleAlways.Type = "schedule";
            data.Children.Add(scheduleAlways);

            // Mirrors the office-hours series but spans "00:00" to "24:00" under the
            // system-defined schedule. Because it is built last, the always schedule and its
            // series close the list.
            SiteDesignerData.Child timeSerieChildAlways = new SiteDesignerData.Child();
            timeSerieChildAlways.Properties = null;
            String timeSerieChildIdAlways = $"timeSerie:{Guid.NewGuid()}";
            timeSerieChildAlways.Type = "timeSerie";
            timeSerieChildAlways.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            timeSerieChildAlways.Path.Add(scheduleGuidAlways);
            timeSerieChildAlways.Path.Add(timeSerieChildIdAlways);
            timeSerieChildAlways.Start = "00:00";
            timeSerieChildAlways.End = "24:00";
            timeSerieChildAlways.Days = 127;
            timeSerieChildAlways.Locked = false;
            timeSerieChildAlways.CreationDate = dateNow;
            timeSerieChildAlways.UpdatedDate = dateNow;
            timeSerieChildAlways.EntityVersion = _entityVersion;
            timeSerieChildAlways.Id = timeSerieChildIdAlways;
            data.Children.Add(timeSerieChildAlways);
            #endregion
            // Nothing is written anywhere here; the method only returns the built object graph.
            return data;
        }

        /// <summary>
        /// Reorders data.Children so each door controller is followed by its doors, "door"
        /// relations and readers, with each reader followed by its door-side relations. Five groups
        /// are first pulled out of the list and then re-added per controller. Doors, door relations
        /// and readers match by their Path containing the controller's Id; door sides match by
        /// ChildId equal to a reader's Id.
        /// </summary>
        private void SortData(SiteDesignerData.SiteDesignerData data)
        {
            // Door controllers are recognised only by a non-null Properties.DoorController. The
            // device loop sets that block for "2n" generic products and for
            // UnitType.DoorController.
            List<Child> doorControllers = data.Children.Where(x => x?.Properties?.DoorController != null).ToList();
            List<Child> doors = data.Children.Where(x => x.Properties?.Door != null).ToList();
            // "door" relations are the ones AddDoorInfo creates from a panel to a new door. Their
            // path holds the panel id at index 1.
            List<Child> childDoorBelong = data.Children.Where(x => x.RelationType == "door").ToList();
            List<Child> dcReaders = data.Children.Where(x => x.Properties?.Accessory?.Category == "readers").ToList();
            // Contains matches both "doorSideA" and "doorSideB".
            List<Child> doorSides = data.Children.Where(x => x.RelationType != null && x.RelationType.Contains("doorSide")).ToList();
            // Each Remove drops the first equal entry. All five groups are removed before any
            // re-adding, so their old positions are gone.
            foreach (var item in doorControllers)
            {
                data.Children.Remove(item);
            }
            foreach (var item in doors)
            {
                data.Children.Remove(item);
            }
            foreach (var item in childDoorBelong)
            {
                data.Children.Remove(item);
            }
            foreach (var item in dcReaders)
            {
                data.Children.Remove(item);
            }
            foreach (var item in doorSides)
            {
                data.Children.Remove(item);
            }
            // Entries removed above are grouped under a door controller when their path contains
            // its Id, so the grouping depends on the panel id inserted into reader paths. Entries
            // under no controller are added back at the end.
            foreach (Child doorcontroller in doorControllers)
            {
                // Controllers keep their original relative order. For example, controllers C1 and
                // C2 with reader R, whose path holds C2's id, end as C1, C2, then R and R's door
                // sides.
                data.Children.Add(doorcontroller);
                List<Child> doorsAfterSort = doors.Where(x => x.Path.Contains(doorcontroller.Id)).ToList();
                foreach (Child door in doorsAfterSort)
                {
                    data.Children.Add(door);
                }
                List<Child> childAfterSort = childDoorBelong.Where(x => x.Path.Contains(doorcontroller.Id)).ToList();
                foreach (Child child in childAfterSort)
                {
                    data.Children.Add(child);
                }
                List<Child> dcreadersAfterSort = dcReaders.Where(x => x.Path.Contains(doorcontroller.Id)).ToList();

                foreach (PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child dcreader in dcreadersAfterSort)
                {
                    data.Children.Add(dcreader);
                    // Door-side relations are matched on ChildId rather than path, because
                    // AddDoorInfo makes the reader their child while their path holds the door id,
                    // not the reader id.
                    List<Child> doorSidesAfterSort = doorSides.Where(x => x.ChildId == dcreader.Id).ToList();
                    foreach (var item in doorSidesAfterSort)
                    {
                        data.Children.Add(item);
                    }
                }
            }
            foreach (Child item in doors.Concat(childDoorBelong).Concat(dcReaders).Concat(doorSides))
            {
                // Uses the list's equality check so that entries already placed under a controller
                // are not added a second time.
                if (!data.Children.Contains(item))
                {
                    data.Children.Add(item);
                }
            }
        }

        /// <summary>
        /// Fills the device's kind-specific block through the matching Set helper and nulls the
        /// blocks of other device kinds, so each device carries one kind-specific block. Blocks a
        /// case leaves alone, such as MainUnit or DoorController in most cases, keep the values
        /// Child's constructor gave them. Unit types not listed fall to default and keep every
        /// block as constructed.
        /// </summary>
        private static void GeneratePropertiesBasedOnCameraType(String camProfile, AxisCamera cam, SiteDesignerData.Child cameraChild, UnitType camType)
        {
            switch (camType)
            {
                // SetCameraProperties writes into Properties.Camera.Filter without creating it, so
                // the Camera block must exist from construction; this case never nulls it.
                case UnitType.Camera:
                    SetCameraProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                case UnitType.Speaker:
                    SetSpeakerProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                case UnitType.RadarDetector:
                    SetRadarDetectorProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                // Alerters have no helper. This case itself nulls Environment and Accessory and
                // creates a new Alerter block.
                case UnitType.Alerter:
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    cameraChild.Properties.Environment = null;
                    cameraChild.Properties.Accessory = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.Alerter = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Alerter();
                    break;
                // Readers get an Accessory block with Category "readers" after the helper has
                // nulled Accessory. SortData and AddDoorInfo find readers by exactly this category
                // string.
                case UnitType.CardReader:
                    SetDoorReaderProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    cameraChild.Properties.Accessory = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Accessory();
                    cameraChild.Properties.Accessory.Category = "readers";
                    break;
                // Controllers get a new DoorController block, which SortData uses to choose the
                // entries that others are grouped under.
                case UnitType.DoorController:
                    SetDoorControllerProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.Lens = null;
                    cameraChild.Properties.DoorController = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.DoorController();
                    break;
                // Network readers and IO relays share the controller helper but get no
                // DoorController block, so SortData does not group anything under them.
                case UnitType.NetworkReaders:
                case UnitType.NetworkIORelay:
                    SetDoorControllerProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                case UnitType.PeopleCounter:
                    SetPeopleCounterProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                case UnitType.VideoEncodeer:
                    SetEncoderProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                case UnitType.VideoDecoder:
                    SetDecoderProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                case UnitType.MainUnit:
                    SetMainUnitProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Environment = null;
                    cameraChild.Properties.Accessory = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                // Sensor units run SetSensorUnitProperties, which may insert a panel id into the
                // device path. No door is created for them, since only card readers reach
                // AddDoorInfo.
                case UnitType.SensorUnit:
                    SetSensorUnitProperties(camProfile, cam, cameraChild);
                    cameraChild.Properties.Camera = null;
                    cameraChild.Properties.Environment = null;
                    cameraChild.Properties.Accessory = null;
                    cameraChild.Properties.Speaker = null;
                    cameraChild.Properties.RadarDetector = null;
                    cameraChild.Properties.PAC = null;
                    cameraChild.Properties.PeopleCounter = null;
                    cameraChild.Properties.Encoder = null;
                    cameraChild.Properties.Decoder = null;
                    cameraChild.Properties.Lens = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the Scenario parameter's text, or "Default" when the parameter is missing or its
        /// value is null or empty. An element without the parameter and one with an empty value
        /// both map to the Default profile. It applies the same rule as GetScenarios, so every
        /// value it returns is a key in profiles.
        /// </summary>
        private string GetProfileScenario(Element e)
        {
            string result = "Default";
            Parameter param = e.LookupParameter("Scenario");
            if (param != null)
            {
                string scenarioParamValue = param.AsString();
                if (string.IsNullOrEmpty(scenarioParamValue)) scenarioParamValue = "Default";
                return scenarioParamValue;
            }
            return result;
        }

        /// <summary>
        /// Adds a new profile id for each scenario value not yet in profiles, using the
        /// dictionary's case-insensitive comparer, and the first spelling seen becomes the profile
        /// name. Values "Lobby", "lobby" and "Outdoor" add one profile, "Lobby". Empty values
        /// become "Default", which already exists. Returns true when at least one element has a
        /// Scenario parameter.
        /// </summary>
        private bool GetScenarios(List<Element> selectedPridaDor, ref Dictionary<string, string> profiles)
        {
            bool result = false;
            foreach (var item in selectedPridaDor)
            {
                Parameter param = item.LookupParameter("Scenario");
                if (param != null)
                {
                    result = true;
                    string scenarioParamValue = param.AsString();
                    if (string.IsNullOrEmpty(scenarioParamValue)) scenarioParamValue = "Default";
                    if (!profiles.ContainsKey(scenarioParamValue))
                    {
                        string profileGuid = $"profile:{Guid.NewGuid()}";
                        string profileName = scenarioParamValue;
                        profiles.Add(profileName, profileGuid);
                    }
                }
            }


            return result;
        }


        /// <summary>
        /// Appends one "profile" entry with fixed scenario, recording, live-view, audio, zipstream
        /// and storage settings. Only the id and name change between calls. It is used for the
        /// Default profile and for every scenario-derived profile.
        /// </summary>
        private void AddProfileScenario(DateTime dateNow, string profile, string scheduleGuidAlways, SiteDesignerData.SiteDesignerData data, String scenarioName)
        {
            SiteDesignerData.Child profileProp = new SiteDesignerData.Child();
            profileProp.Properties = null;
            profileProp.Type = "profile";
            profileProp.Id = profile;
            profileProp.EntityVersion = _entityVersion;
            profileProp.Path = new List<string>();
            profileProp.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            profileProp.Path.Add(profile);
            profileProp.CreationDate = dateNow;
            profileProp.UpdatedDate = dateNow;
            profileProp.Name = scenarioName;
            // UniqueSoftwareId equals the name, and the case-insensitive dictionary keeps the
            // names passed in distinct apart from letter case.
            profileProp.UniqueSoftwareId = scenarioName;

            profileProp.Scenario = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Scenario();
            profileProp.Scenario.ScenarioId = "retail";
            profileProp.Scenario.SceneDetails = 1800;
            profileProp.Scenario.NightLighting = 2;
            profileProp.Scenario.LightStart = "06:00";
            profileProp.Scenario.LightEnd = "18:00";

            // All three stream blocks use the ContinuousRecording type. They differ only in
            // FrameRate (25 triggered, 15 continuous, 25 live) and in Schedule, which only
            // triggered recording sets.
            profileProp.TriggeredRecording = new SiteDesignerData.ContinuousRecording();
            profileProp.TriggeredRecording.FrameRate = 25;
            profileProp.TriggeredRecording.Compression = 30;
            profileProp.TriggeredRecording.DayMotion = 3;
            profileProp.TriggeredRecording.DayTriggerTime = 25;
            profileProp.TriggeredRecording.NightMotion = 1;
            profileProp.TriggeredRecording.NightTriggerTime = 5;
            profileProp.TriggeredRecording.Schedule = scheduleGuidAlways;
            profileProp.TriggeredRecording.VideoEncoding = "h264";
            profileProp.TriggeredRecording.Resolution = "9007199254740991x9007199254740991";

            profileProp.ContinuousRecording = new SiteDesignerData.ContinuousRecording();
            profileProp.ContinuousRecording.FrameRate = 15;
            profileProp.ContinuousRecording.Compression = 30;
            profileProp.ContinuousRecording.DayMotion = 3;
            profileProp.ContinuousRecording.DayTriggerTime = 25;
            profileProp.ContinuousRecording.NightMotion = 1;
            profileProp.ContinuousRecording.NightTriggerTime = 5;
            profileProp.ContinuousRecording.Schedule = null;
            profileProp.ContinuousRecording.VideoEncoding = "h264";
            profileProp.ContinuousRecording.Resolution = "9007199254740991x9007199254740991";

            profileProp.LiveView = new SiteDesignerData.ContinuousRecording();
            profileProp.LiveView.FrameRate = 25;
            profileProp.LiveView.Compression = 30;
            profileProp.LiveView.DayMotion = 3;
            profileProp.LiveView.DayTriggerTime = 25;
            profileProp.LiveView.NightMotion = 1;
            profileProp.LiveView.NightTriggerTime = 5;
            profileProp.LiveView.Schedule = null;
            profileProp.LiveView.VideoEncoding = "h264";
            profileProp.LiveView.Resolution = "9007199254740991x9007199254740991";

            profileProp.Audio = new SiteDesignerData.Audio();
            profileProp.Audio.LiveViewEnabled = false;
            profileProp.Audio.RecordingEnabled = false;

            profileProp.Zipstream = new SiteDesignerData.Zipstream();
            profileProp.Zipstream.GopDefault = 32;
            profileProp.Zipstream.GopMax = 300;
            profileProp.Zipstream.GopMode = "fixed";
            profileProp.Zipstream.ZipStrength = 10;

            profileProp.Storage = new SiteDesignerData.Storage();
            profileProp.Storage.RetentionTime = 7;
            profileProp.Locked = false;
            data.Children.Add(profileProp);
        }

        /// <summary>
        /// Same values as AddProfileScenario except for the Scenario block's ScenarioId and
        /// SceneDetails. A change to the shared settings has to be made in all three profile
        /// builders.
        /// </summary>
        private void AddOutdoorProfileScenario(DateTime dateNow, string profile, string scheduleGuidAlways, SiteDesignerData.SiteDesignerData data, String scenarioName)
        {
            SiteDesignerData.Child profileProp = new SiteDesignerData.Child();
            profileProp.Properties = null;
            profileProp.Type = "profile";
            profileProp.Id = profile;
            profileProp.EntityVersion = _entityVersion;
            profileProp.Path = new List<string>();
            profileProp.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            profileProp.Path.Add(profile);
            profileProp.CreationDate = dateNow;
            profileProp.UpdatedDate = dateNow;
            profileProp.Name = scenarioName;
            profileProp.UniqueSoftwareId = scenarioName;

            profileProp.Scenario = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Scenario();
            profileProp.Scenario.ScenarioId = "parking";
            profileProp.Scenario.SceneDetails = 780;
            profileProp.Scenario.NightLighting = 2;
            profileProp.Scenario.LightStart = "06:00";
            profileProp.Scenario.LightEnd = "18:00";

            profileProp.TriggeredRecording = new SiteDesignerData.ContinuousRecording();
            profileProp.TriggeredRecording.FrameRate = 25;
            profileProp.TriggeredRecording.Compression = 30;
            profileProp.TriggeredRecording.DayMotion = 3;
            profileProp.TriggeredRecording.DayTriggerTime = 25;
            profileProp.TriggeredRecording.NightMotion = 1;
            profileProp.TriggeredRecording.NightTriggerTime = 5;
            profileProp.TriggeredRecording.Schedule = scheduleGuidAlways;
            profileProp.TriggeredRecording.VideoEncoding = "h264";
            profileProp.TriggeredRecording.Resolution = "9007199254740991x9007199254740991";

            profileProp.ContinuousRecording = new SiteDesignerData.ContinuousRecording();
            profileProp.ContinuousRecording.FrameRate = 15;
            profileProp.ContinuousRecording.Compression = 30;
            profileProp.ContinuousRecording.DayMotion = 3;
            profileProp.ContinuousRecording.DayTriggerTime = 25;
            profileProp.ContinuousRecording.NightMotion = 1;
            profileProp.ContinuousRecording.NightTriggerTime = 5;
            profileProp.ContinuousRecording.Schedule = null;
            profileProp.ContinuousRecording.VideoEncoding = "h264";
            profileProp.ContinuousRecording.Resolution = "9007199254740991x9007199254740991";

            profileProp.LiveView = new SiteDesignerData.ContinuousRecording();
            profileProp.LiveView.FrameRate = 25;
            profileProp.LiveView.Compression = 30;
            profileProp.LiveView.DayMotion = 3;
            profileProp.LiveView.DayTriggerTime = 25;
            profileProp.LiveView.NightMotion = 1;
            profileProp.LiveView.NightTriggerTime = 5;
            profileProp.LiveView.Schedule = null;
            profileProp.LiveView.VideoEncoding = "h264";
            profileProp.LiveView.Resolution = "9007199254740991x9007199254740991";

            profileProp.Audio = new SiteDesignerData.Audio();
            profileProp.Audio.LiveViewEnabled = false;
            profileProp.Audio.RecordingEnabled = false;

            profileProp.Zipstream = new SiteDesignerData.Zipstream();
            profileProp.Zipstream.GopDefault = 32;
            profileProp.Zipstream.GopMax = 300;
            profileProp.Zipstream.GopMode = "fixed";
            profileProp.Zipstream.ZipStrength = 10;

            profileProp.Storage = new SiteDesignerData.Storage();
            profileProp.Storage.RetentionTime = 7;
            profileProp.Locked = false;
            data.Children.Add(profileProp);
        }

        /// <summary>
        /// Produces exactly the values of AddProfileScenario. Only the name and id passed in set
        /// the Indoor profile apart.
        /// </summary>
        private void AddIndoorProfileScenario(DateTime dateNow, string profile, string scheduleGuidAlways, SiteDesignerData.SiteDesignerData data, String scenarioName)
        {
            SiteDesignerData.Child profileProp = new SiteDesignerData.Child();
            profileProp.Properties = null;
            profileProp.Type = "profile";
            profileProp.Id = profile;
            profileProp.EntityVersion = _entityVersion;
            profileProp.Path = new List<string>();
            profileProp.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            profileProp.Path.Add(profile);
            profileProp.CreationDate = dateNow;
            profileProp.UpdatedDate = dateNow;
            profileProp.Name = scenarioName;
            profileProp.UniqueSoftwareId = scenarioName;

            profileProp.Scenario = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Scenario();
            profileProp.Scenario.ScenarioId = "retail";
            profileProp.Scenario.SceneDetails = 1800;
            profileProp.Scenario.NightLighting = 2;
            profileProp.Scenario.LightStart = "06:00";
            profileProp.Scenario.LightEnd = "18:00";

            profileProp.TriggeredRecording = new SiteDesignerData.ContinuousRecording();
            profileProp.TriggeredRecording.FrameRate = 25;
            profileProp.TriggeredRecording.Compression = 30;
            profileProp.TriggeredRecording.DayMotion = 3;
            profileProp.TriggeredRecording.DayTriggerTime = 25;
            profileProp.TriggeredRecording.NightMotion = 1;
            profileProp.TriggeredRecording.NightTriggerTime = 5;
            profileProp.TriggeredRecording.Schedule = scheduleGuidAlways;
            profileProp.TriggeredRecording.VideoEncoding = "h264";
            profileProp.TriggeredRecording.Resolution = "9007199254740991x9007199254740991";

            profileProp.ContinuousRecording = new SiteDesignerData.ContinuousRecording();
            profileProp.ContinuousRecording.FrameRate = 15;
            profileProp.ContinuousRecording.Compression = 30;
            profileProp.ContinuousRecording.DayMotion = 3;
            profileProp.ContinuousRecording.DayTriggerTime = 25;
            profileProp.ContinuousRecording.NightMotion = 1;
            profileProp.ContinuousRecording.NightTriggerTime = 5;
            profileProp.ContinuousRecording.Schedule = null;
            profileProp.ContinuousRecording.VideoEncoding = "h264";
            profileProp.ContinuousRecording.Resolution = "9007199254740991x9007199254740991";

            profileProp.LiveView = new SiteDesignerData.ContinuousRecording();
            profileProp.LiveView.FrameRate = 25;
            profileProp.LiveView.Compression = 30;
            profileProp.LiveView.DayMotion = 3;
            profileProp.LiveView.DayTriggerTime = 25;
            profileProp.LiveView.NightMotion = 1;
            profileProp.LiveView.NightTriggerTime = 5;
            profileProp.LiveView.Schedule = null;
            profileProp.LiveView.VideoEncoding = "h264";
            profileProp.LiveView.Resolution = "9007199254740991x9007199254740991";

            profileProp.Audio = new SiteDesignerData.Audio();
            profileProp.Audio.LiveViewEnabled = false;
            profileProp.Audio.RecordingEnabled = false;

            profileProp.Zipstream = new SiteDesignerData.Zipstream();
            profileProp.Zipstream.GopDefault = 32;
            profileProp.Zipstream.GopMax = 300;
            profileProp.Zipstream.GopMode = "fixed";
            profileProp.Zipstream.ZipStrength = 10;

            profileProp.Storage = new SiteDesignerData.Storage();
            profileProp.Storage.RetentionTime = 7;
            profileProp.Locked = false;
            data.Children.Add(profileProp);
        }

        /// <summary>
        /// Fills Properties.Camera with fixed filter defaults and empty override maps, tied to the
        /// given profile. When the camera has a field of view, the first one replaces the distance,
        /// horizontal FOV, corridor flag and installation height, with lengths converted from Revit
        /// internal units to the document's display system. Properties.Camera and its Filter must
        /// already exist on the Child.
        /// </summary>
        private static void SetCameraProperties(string profile, AxisCamera cam,
            PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            DisplayUnit docUnits = cam.FamilyInstance.Document.DisplayUnitSystem;
            cameraChild.Properties.Camera.Filter.LightConditions = new List<string>();
            cameraChild.Properties.Camera.Filter.LightConditions.Add("DAYLIGHT");
            cameraChild.Properties.Camera.Filter.CorridorFormat = false;
            cameraChild.Properties.Camera.Filter.DistanceToTarget = 7;
            cameraChild.Properties.Camera.Filter.CameraTypes = new List<object>();
            cameraChild.Properties.Camera.Filter.HorizontalFov = 55;
            cameraChild.Properties.Camera.Filter.InstallationHeight = 3;
            cameraChild.Properties.Camera.Filter.PixelDensity = 25;
            cameraChild.Properties.Camera.Filter.TargetHeight = 2.5;
            cameraChild.Properties.Camera.Filter.Outdoor = false;
            cameraChild.Properties.Camera.ProfileOverride = new SiteDesignerData.ProfileOverride();
            cameraChild.Properties.Camera.ProfileOverride.Scenario = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Camera.ProfileOverride.TriggeredRecording = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Camera.ProfileOverride.ContinuousRecording = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Camera.ProfileOverride.LiveView = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Camera.ProfileOverride.Storage = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Camera.ProfileOverride.Audio = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Camera.ProfileOverride.Zipstream = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Camera.AssociatedProfile = profile;
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
            FieldOfView fov = cam.FOV.FirstOrDefault();
            if (fov != null)
            {
                if (docUnits == DisplayUnit.METRIC)
                {
                    cameraChild.Properties.Camera.Filter.CorridorFormat = fov.CorridorFormat;
                    // Convert.ToInt64 rounds the distance to a whole number, with halves going to
                    // the even neighbour: 7.5 m becomes 8 and 6.5 m becomes 6. The installation
                    // height below keeps its fraction.
                    cameraChild.Properties.Camera.Filter.DistanceToTarget = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(fov.DistanceToObject, UnitTypeId.Meters));
                    // Stores the angle times 100 as a whole number, so an angle of 0.96 gives 96.
                    // No unit conversion is applied to the angle.
                    cameraChild.Properties.Camera.Filter.HorizontalFov = Convert.ToInt64(fov.FOVHorisontalAngle * 100);
                    // cam.Offset is converted from Revit's internal feet, so an internal 9.84
                    // becomes about 3.0 m.
                    cameraChild.Properties.Camera.Filter.InstallationHeight = UnitUtils.ConvertFromInternalUnits(cam.Offset, UnitTypeId.Meters);
                }
                else
                {
                    cameraChild.Properties.Camera.Filter.CorridorFormat = fov.CorridorFormat;
                    cameraChild.Properties.Camera.Filter.DistanceToTarget = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(fov.DistanceToObject, UnitTypeId.Feet));
                    cameraChild.Properties.Camera.Filter.HorizontalFov = Convert.ToInt64(fov.FOVHorisontalAngle * 100);
                    // Installation height is converted to feet too, and kept as a fraction.
                    cameraChild.Properties.Camera.Filter.InstallationHeight = UnitUtils.ConvertFromInternalUnits(cam.Offset, UnitTypeId.Feet);
                }
            }
            // Outdoor is reset after the field-of-view step in both unit systems, so the exported
            // camera filter always says false.
            cameraChild.Properties.Camera.Filter.Outdoor = false;
        }

        /// <summary>
        /// The speaker filter uses ceiling placement, a basic solution and a default height of 3.
        /// When a field of view exists, the height is replaced by cam.Offset converted and rounded
        /// to a whole number (2.6 m becomes 3), unlike the camera's fractional height. Only the
        /// presence of a FOV matters; its values are not read.
        /// </summary>
        private static void SetSpeakerProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            DisplayUnit docUnits = cam.FamilyInstance.Document.DisplayUnitSystem;
            cameraChild.Properties.Speaker.Filter.isPlacementActive = false;
            cameraChild.Properties.Speaker.Filter.Placement = "ceiling";
            cameraChild.Properties.Speaker.Filter.Outdoor = false;
            cameraChild.Properties.Speaker.Filter.BasicSolution = true;
            cameraChild.Properties.Speaker.Filter.InstallationHeight = 3;
            cameraChild.Properties.Speaker.Filter.IsFilterChanged = false;
            cameraChild.Properties.Speaker.ProfileOverride = new SiteDesignerData.ProfileOverride();
            cameraChild.Properties.Speaker.ProfileOverride.Scenario = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Speaker.ProfileOverride.TriggeredRecording = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Speaker.ProfileOverride.ContinuousRecording = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Speaker.ProfileOverride.LiveView = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Speaker.ProfileOverride.Storage = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Speaker.ProfileOverride.Audio = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Speaker.ProfileOverride.Zipstream = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.Speaker.AssociatedProfile = profile;
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
            FieldOfView fov = cam.FOV.FirstOrDefault();
            if (fov != null)
            {
                if (docUnits == DisplayUnit.METRIC)
                {
                    cameraChild.Properties.Speaker.Filter.InstallationHeight = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(cam.Offset, UnitTypeId.Meters));
                }
                else
                {
                    cameraChild.Properties.Speaker.Filter.InstallationHeight = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(cam.Offset, UnitTypeId.Feet));
                }
            }
            cameraChild.Properties.Speaker.Filter.Outdoor = false;
        }

        /// <summary>
        /// Only clears Environment and Accessory; profile and cam are not read.
        /// </summary>
        private static void SetRadarDetectorProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
        }

        /// <summary>
        /// Creates the MainUnit block with an empty filter after clearing Environment and
        /// Accessory; profile and cam are not read.
        /// </summary>
        private static void SetMainUnitProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
            cameraChild.Properties.MainUnit = new SiteDesignerData.MainUnit();
            cameraChild.Properties.MainUnit.Filter = new SiteDesignerData.MainUnitFilter();
        }

        /// <summary>
        /// Builds a SensorUnit block, typed as Camera, tied to the profile. It then looks for the
        /// electrical panel that feeds the device: for each electrical system of the instance it
        /// collects the owners of every connector reference, keeps those in the
        /// electrical-equipment category, and picks the first whose name equals the system's
        /// PanelName, ignoring case.
        /// </summary>
        private static void SetSensorUnitProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
            cameraChild.Properties.SensorUnit = new SiteDesignerData.Camera();
            cameraChild.Properties.SensorUnit.Filter = new SiteDesignerData.CameraFilter();
            cameraChild.Properties.SensorUnit.AssociatedProfile = profile;
            cameraChild.Properties.SensorUnit.ProfileOverride = new SiteDesignerData.ProfileOverride();
            cameraChild.Properties.SensorUnit.ProfileOverride.Scenario = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.SensorUnit.ProfileOverride.TriggeredRecording = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.SensorUnit.ProfileOverride.ContinuousRecording = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.SensorUnit.ProfileOverride.LiveView = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.SensorUnit.ProfileOverride.Storage = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.SensorUnit.ProfileOverride.Audio = new SiteDesignerData.CustomItemPrices();
            cameraChild.Properties.SensorUnit.ProfileOverride.Zipstream = new SiteDesignerData.CustomItemPrices();

            ISet<ElectricalSystem> systemsAssociatedWithFamilyInstanceMEPModel = cam.FamilyInstance.MEPModel.GetElectricalSystems();
            Element foundPanel = null;

            foreach (ElectricalSystem item in systemsAssociatedWithFamilyInstanceMEPModel)
            {
                if (item != null)
                {
                    List<Element> allConnectedItems = new List<Element>();
                    // AllRefs yields the connectors joined to each system connector. Their owners
                    // may include the device itself, and only owners in the electrical-equipment
                    // category are kept.
                    foreach (Connector c in item?.ConnectorManager?.Connectors)
                    {
                        foreach (Connector connected in c.AllRefs)
                        {
                            allConnectedItems.Add(connected.Owner);
                        }
                    }
                    List<Element> panels = allConnectedItems.Where(x => x != null && x.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment).ToList();
                    foreach (Element panel in panels)
                    {
                        // Names are compared in lower case, so panel "LP-1" matches PanelName
                        // "lp-1". The break stops at the first match, so only one panel id is
                        // inserted per system.
                        if (panel!= null && panel.Name.ToLower() == item.PanelName.ToLower())
                        {
                            // After the insert the path is project, panel, device; the device id
                            // moves to index 2.
                            cameraChild.Path.Insert(1, "item:" + panel.UniqueId.ToString());
                            foundPanel = panel;
                            break;
                        }
                    }
                }
                // Leaves the system loop once a panel is found, so a device on several systems is
                // placed under at most one panel.
                if (foundPanel != null)
                {
                    break;
                }
            }
        }

        private static void SetDoorControllerProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
        }

        /// <summary>
        /// Runs the same panel search as SetSensorUnitProperties but creates no property block; the
        /// caller then adds the reader's Accessory block. The inserted panel id is what AddDoorInfo
        /// uses to find or create the door shared by readers on that panel.
        /// </summary>
        private static void SetDoorReaderProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;

            ISet<ElectricalSystem> systemsAssociatedWithFamilyInstanceMEPModel = cam.FamilyInstance.MEPModel.GetElectricalSystems();
            Element foundPanel = null;

            foreach (ElectricalSystem item in systemsAssociatedWithFamilyInstanceMEPModel)
            {
                if (item != null)
                {
                    List<Element> allConnectedItems = new List<Element>();
                    foreach (Connector c in item?.ConnectorManager?.Connectors)
                    {
                        foreach (Connector connected in c.AllRefs)
                        {
                            allConnectedItems.Add(connected.Owner);
                        }
                    }
                    List<Element> panels = allConnectedItems.Where(x => x != null && x.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment).ToList();
                    foreach (Element panel in panels)
                    {
                        if (panel != null && panel.Name.ToLower() == item.PanelName.ToLower())
                        {
                            // The reader's path becomes project, panel, reader, and AddDoorInfo
                            // may later insert the door id at index 2.
                            cameraChild.Path.Insert(1, "item:" + panel.UniqueId.ToString());
                            foundPanel = panel;
                            break;
                        }
                    }
                }
                if (foundPanel != null)
                {
                    break;
                }
            }
        }

        private static void SetPeopleCounterProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
        }

        private static void SetDecoderProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
        }

        /// <summary>
        /// Writes encoder filter defaults (one channel, no blade, no two-way audio, channels
        /// inactive) into an Encoder block that must already exist on the Child, then clears
        /// Environment and Accessory.
        /// </summary>
        private static void SetEncoderProperties(string profile, AxisCamera cam, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child cameraChild)
        {
            cameraChild.Properties.Encoder.Filter.Blade = false;
            cameraChild.Properties.Encoder.Filter.Channels = 1;
            cameraChild.Properties.Encoder.Filter.TwoWayAudio = false;
            cameraChild.Properties.Encoder.Filter.IsChannelsActive = false;
            cameraChild.Properties.Environment = null;
            cameraChild.Properties.Accessory = null;
        }

        /// <summary>
        /// Picks LensID or LensID1 to LensID4 by lensnumber, takes the text after the last colon,
        /// trims it and parses it as a long, so "x: 42 " gives 42. Returns -1 for a lensnumber
        /// outside 0 to 4 or when parsing fails, and AddLensInfo treats -1 as no lens.
        /// </summary>
        private long GetLensId(AxisCamera cam, int lensnumber = 0)
        {
            long result = -1;
            string lensIdString = string.Empty;
            switch (lensnumber)
            {
                case 0:
                    lensIdString = cam.LensID.Split(':').LastOrDefault().Trim();
                    break;
                case 1:
                    lensIdString = cam.LensID1.Split(':').LastOrDefault().Trim();
                    break;
                case 2:
                    lensIdString = cam.LensID2.Split(':').LastOrDefault().Trim();
                    break;
                case 3:
                    lensIdString = cam.LensID3.Split(':').LastOrDefault().Trim();
                    break;
                case 4:
                    lensIdString = cam.LensID4.Split(':').LastOrDefault().Trim();
                    break;
                default:
                    return -1;
            }
            if (long.TryParse(lensIdString, out result))
            {
                return result;
            }
            return -1;

        }

        /// <summary>
        /// Finds or creates the one "Door" item for the reader's panel and links the reader to it
        /// as a door side. A door matches when it is an item named "Door" whose path contains the
        /// reader's Path[1]. The first reader on a panel creates the door, a "door" relation and
        /// side A. Later readers reuse the door and get side B, until two readers are linked.
        /// </summary>
        private void AddDoorInfo(DateTime dateNow, SiteDesignerData.SiteDesignerData data, AxisCamera cam, SiteDesignerData.Child cameraChild)
        {
            // Readers wired to the same panel share one door. If readers R1 and R2 sit on panel P,
            // R1 creates door D with path project, P, D, and R2 finds D.
            List<Child> doors = data.Children.Where(x => x.Type == "item" && x.Name == "Door" && x.Path.Contains(cameraChild?.Path[1])).ToList();
            Child door = null;
            if (doors.Count == 0)
            {
                door = new Child();
                data.Children.Add(door);
                door.Name = "Door";
                door.Type = "item";
                door.Properties.Door = new SiteDesignerData.Door();
                door.Properties.Accessory = null;
                door.Properties.Camera = null;
                door.Properties.RadarDetector = null;
                door.Properties.Speaker = null;
                door.Properties.MainUnit = null;
                door.Properties.SensorUnit = null;
                door.Properties.PeopleCounter = null;
                door.Properties.PAC = null;
                door.Properties.Encoder = null;
                door.Properties.Decoder = null;
                door.Properties.Environment = null;
                door.Properties.Lens = null;
                door.Quantity = 1;
                // The door copies the reader's first two path segments, so it sits under the same
                // panel and SortData can group it with that panel's controller entry.
                door.Path.Add(cameraChild?.Path[0]);
                door.Path.Add(cameraChild?.Path[1]);
                Guid guid = Guid.NewGuid();
                door.Path.Add("item:" + guid.ToString());
                door.Id = "item:" + guid.ToString();
                door.CreationDate = dateNow;
                door.UpdatedDate = dateNow;
                door.EntityVersion = _entityVersion;
                // Doors are top-level items like devices, so their id is listed in
                // Project.Children.
                data.Project.Children.Add(door.Id);
                // The parent of this "door" relation is the reader's Path[1]: the panel, or the
                // reader itself when no panel was found. The child is the new door.
                AddItemRelation(dateNow, data, cameraChild?.Path[1], door.Id, "door");
            }
            else
            {
                door = doors.FirstOrDefault();
            }
            if (door == null) return;
            List<Child> doorReaders = data.Children.Where(x => x.Type == "item" && x.Properties.Accessory != null && x.Properties.Accessory.Category == "readers" && x.Path.Contains(door.Id)).ToList();
            // Counts readers that already hold this door id in their path. A third reader on the
            // same panel finds two, returns here and keeps its path without a door segment.
            if (doorReaders.Count > 1) return;
            // Inserting at index 2 gives project, panel, door, reader. The door id in the path is
            // what the reader count above and SortData's grouping detect.
            cameraChild?.Path.Insert(2, door.Id ?? "");
            // doors.Count is the count taken before creation, so zero means this reader created
            // the door and gets side A. A reader that reused an existing door gets side B.
            if (doors.Count == 0)
            {
                AddItemRelation(dateNow, data, door.Id, cameraChild?.Id, "doorSideA");
            }
            else
            {
                AddItemRelation(dateNow, data, door.Id, cameraChild?.Id, "doorSideB");
            }

        }

        /// <summary>
        /// Adds a lens item and a "lenses" relation from the device when GetLensId returns zero or
        /// more; otherwise it adds nothing. For numbered slots, SensorIndex is the slot minus one,
        /// so lensnumber 3 gives SensorIndex 2. Slot 0 leaves SensorIndex at the Lens default.
        /// </summary>
        private void AddLensInfo(DateTime dateNow, SiteDesignerData.SiteDesignerData data, AxisCamera cam, SiteDesignerData.Child cameraChild, int lensnumber = 0)
        {
            long lensID = GetLensId(cam, lensnumber);
            if (lensID > -1)
            {
                Child lensChild = new Child();
                String childId = $"item:{Guid.NewGuid()}";
                lensChild.Properties = new SiteDesignerData.Properties();
                lensChild.Properties.Accessory = null;
                lensChild.Properties.Camera = null;
                lensChild.Properties.RadarDetector = null;
                lensChild.Properties.Speaker = null;
                lensChild.Properties.MainUnit = null;
                lensChild.Properties.SensorUnit = null;
                lensChild.Properties.PeopleCounter = null;
                lensChild.Properties.PAC = null;
                lensChild.Properties.Encoder = null;
                lensChild.Properties.Decoder = null;
                lensChild.Properties.Environment = null;
                if (lensnumber == 0)
                {
                    lensChild.Properties.Lens = new SiteDesignerData.Lens();
                }
                else
                {
                    lensChild.Properties.Lens = new SiteDesignerData.Lens();
                    lensChild.Properties.Lens.SensorIndex = lensnumber - 1;
                }
                lensChild.Type = "item";
                lensChild.ProductId = lensID;
                lensChild.Id = childId;
                lensChild.EntityVersion = _entityVersion;
                lensChild.Path = new List<string>();
                lensChild.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
                // Lens and relation paths use cameraChild.Id rather than the device's full path,
                // so they never include a panel or door segment, even when the device's path does.
                lensChild.Path.Add(cameraChild.Id);
                lensChild.Path.Add(childId);
                lensChild.UpdatedDate = dateNow;
                lensChild.CreationDate = dateNow;
                lensChild.Name = string.Empty;
                lensChild.Description = string.Empty;
                lensChild.Notes = string.Empty;
                lensChild.Quantity = 1;
                data.Children.Add(lensChild);
                SiteDesignerData.Child relationShipProps = new SiteDesignerData.Child();
                String relationId = $"itemRelation:{Guid.NewGuid()}";
                relationShipProps.Properties = null;
                relationShipProps.ParentId = cameraChild.Id;
                relationShipProps.ChildId = childId;
                relationShipProps.Path = new List<string>();
                relationShipProps.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
                relationShipProps.Path.Add(cameraChild.Id);
                relationShipProps.Path.Add(relationId);
                relationShipProps.RelationType = "lenses";
                relationShipProps.Type = "itemRelation";
                relationShipProps.Id = relationId;
                relationShipProps.EntityVersion = _entityVersion;
                relationShipProps.UpdatedDate = dateNow;
                relationShipProps.CreationDate = dateNow;
                data.Children.Add(relationShipProps);
            }
        }

        /// <summary>
        /// Adds an environment item whose ProductId is PlacementPIA, with an Environment block and
        /// all other blocks null, plus an "environment" relation from the device. Adds nothing when
        /// PlacementPIA is 0.
        /// </summary>
        private void AddPlacementInfo(DateTime dateNow, SiteDesignerData.SiteDesignerData data, AxisCamera cam, SiteDesignerData.Child cameraChild)
        {
            if (cam.PlacementPIA != 0)
            {
                Child placementChild = new Child();
                String childId = $"item:{Guid.NewGuid()}";
                placementChild.Properties = new SiteDesignerData.Properties();
                placementChild.Properties.Accessory = null;
                placementChild.Properties.Camera = null;
                placementChild.Properties.RadarDetector = null;
                placementChild.Properties.Speaker = null;
                placementChild.Properties.MainUnit = null;
                placementChild.Properties.SensorUnit = null;
                placementChild.Properties.PeopleCounter = null;
                placementChild.Properties.PAC = null;
                placementChild.Properties.Encoder = null;
                placementChild.Properties.Decoder = null;
                placementChild.Properties.Lens = null;
                placementChild.Properties.Environment = new SiteDesignerData.CustomItemPrices();
                placementChild.Type = "item";
                placementChild.ProductId = cam.PlacementPIA;
                placementChild.Id = childId;
                placementChild.EntityVersion = _entityVersion;
                placementChild.Path = new List<string>();
                placementChild.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
                placementChild.Path.Add(cameraChild.Id);
                placementChild.Path.Add(childId);
                placementChild.UpdatedDate = dateNow;
                placementChild.CreationDate = dateNow;
                placementChild.Name = string.Empty;
                placementChild.Description = string.Empty;
                placementChild.Notes = string.Empty;
                placementChild.Quantity = 1;
                data.Children.Add(placementChild);
                SiteDesignerData.Child relationShipProps = new SiteDesignerData.Child();
                String relationId = $"itemRelation:{Guid.NewGuid()}";
                relationShipProps.Properties = null;
                relationShipProps.ParentId = cameraChild.Id;
                relationShipProps.ChildId = childId;
                relationShipProps.Path = new List<string>();
                relationShipProps.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
                relationShipProps.Path.Add(cameraChild.Id);
                relationShipProps.Path.Add(relationId);
                relationShipProps.RelationType = "environment";
                relationShipProps.Type = "itemRelation";
                relationShipProps.Id = relationId;
                relationShipProps.EntityVersion = _entityVersion;
                relationShipProps.UpdatedDate = dateNow;
                relationShipProps.CreationDate = dateNow;
                data.Children.Add(relationShipProps);
            }
        }

        /// <summary>
        /// Creates an item under the device with a new GUID id and the given product id and
        /// UniqueSoftwareId, appends it and returns it, so the caller can build the relation from
        /// the device to it. It gets a fresh Accessory block whose Category is not set here.
        /// </summary>
        private SiteDesignerData.Child AddItem(string uniquesoftwareid, DateTime dateNow, SiteDesignerData.SiteDesignerData data, SiteDesignerData.Child cameraChild, long? piaID)
        {
            SiteDesignerData.Child childProp = new SiteDesignerData.Child();
            String childId = $"item:{Guid.NewGuid()}";
            childProp.Properties = new SiteDesignerData.Properties();
            childProp.Properties.Accessory = new SiteDesignerData.Accessory();
            childProp.Properties.Camera = null;
            childProp.Properties.RadarDetector = null;
            childProp.Properties.Speaker = null;
            childProp.Properties.MainUnit = null;
            childProp.Properties.SensorUnit = null;
            childProp.Properties.Decoder = null;
            childProp.Properties.Encoder = null;
            childProp.Properties.PAC = null;
            childProp.Properties.PeopleCounter = null;
            childProp.Properties.Environment = null;
            childProp.Properties.Lens = null;
            childProp.Type = "item";
            childProp.ProductId = piaID;
            childProp.Id = childId;
            childProp.EntityVersion = _entityVersion;
            childProp.Path = new List<string>();
            childProp.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            childProp.Path.Add(cameraChild.Id);
            childProp.Path.Add(childId);
            childProp.UpdatedDate = dateNow;
            childProp.CreationDate = dateNow;
            childProp.Name = string.Empty;
            childProp.Description = string.Empty;
            childProp.Notes = string.Empty;
            childProp.Quantity = 1;
            childProp.UniqueSoftwareId = uniquesoftwareid;
            data.Children.Add(childProp);
            return childProp;
        }

        /// <summary>
        /// Links the device to a child item by id: ParentId is the device id, and the relation path
        /// nests under it. The device loop uses this overload for the four accessory relation
        /// types.
        /// </summary>
        private void AddItemRelation(DateTime dateNow, SiteDesignerData.SiteDesignerData data, SiteDesignerData.Child cameraChild, string primaryMountChildGuid, string relationType)
        {
            SiteDesignerData.Child relationShipProps = new SiteDesignerData.Child();
            String relationId = $"itemRelation:{Guid.NewGuid()}";
            relationShipProps.Properties = null;
            relationShipProps.ParentId = cameraChild.Id;
            relationShipProps.ChildId = primaryMountChildGuid;
            relationShipProps.Path = new List<string>();
            relationShipProps.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            relationShipProps.Path.Add(cameraChild.Id);
            relationShipProps.Path.Add(relationId);
            relationShipProps.RelationType = relationType;
            relationShipProps.Type = "itemRelation";
            relationShipProps.Id = relationId;
            relationShipProps.EntityVersion = _entityVersion;
            relationShipProps.UpdatedDate = dateNow;
            relationShipProps.CreationDate = dateNow;
            data.Children.Add(relationShipProps);
        }

        /// <summary>
        /// Overload for links given as id strings, used for panel-to-door and door-to-reader
        /// relations. The path nests under ParentId, so door-side relations sit under the door id
        /// and the "door" relation sits under the panel id.
        /// </summary>
        private void AddItemRelation(DateTime dateNow, SiteDesignerData.SiteDesignerData data, string ParentId, string ChildId, string relationType)
        {
            SiteDesignerData.Child relationShipProps = new SiteDesignerData.Child();
            String relationId = $"itemRelation:{Guid.NewGuid()}";
            relationShipProps.Properties = null;
            relationShipProps.ParentId = ParentId;
            relationShipProps.ChildId = ChildId;
            relationShipProps.Path = new List<string>();
            relationShipProps.Path.Add("project:" + _doc.Document.ProjectInformation.UniqueId.ToString());
            relationShipProps.Path.Add(ParentId);
            relationShipProps.Path.Add(relationId);
            relationShipProps.RelationType = relationType;
            relationShipProps.Type = "itemRelation";
            relationShipProps.Id = relationId;
            relationShipProps.EntityVersion = _entityVersion;
            relationShipProps.UpdatedDate = dateNow;
            relationShipProps.CreationDate = dateNow;
            data.Children.Add(relationShipProps);
        }
    }
}
