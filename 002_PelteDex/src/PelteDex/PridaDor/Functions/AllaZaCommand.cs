/*
 * Builds a project file for a planning tool from the security devices and electrical equipment in
 * the open Revit model, and writes it as pretty-printed JSON. Execute shows a confirmation box and
 * a save dialog, then Execution collects the qualifying family instances and turns each one into a
 * product entry. Lens, placement, mounting and accessory rows are added for each device, with
 * relationship rows that point back to it by Id. Card readers are tied to a panel found through
 * their electrical systems and to a shared door entry, then the door-controller groups are
 * reordered, and scenario sets, parameter groups and a system default group close the list. The
 * _doc field must be set before Execution runs, because the helpers read the project's UniqueId
 * from it to build every Path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions.SiteDesigner;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;


namespace PelteDex.PridaDor.Functions
{

    /// <summary>
    /// Revit external command. Manual transaction mode is declared, but the command only reads the
    /// model and writes a file, so no transaction is opened here.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaCommand : IExternalCommand
    {
        /// <summary>
        /// Active document, set by Execute. Execution and every helper that builds a Path read
        /// ProjectInformation.UniqueId from it, so it must be assigned before Execution is called.
        /// </summary>
        public UIDocument _doc = null;

        public AllaZaCommand()
        {
        }

        /// <summary>
        /// Returns Cancelled only when the first box is answered with Cancel. A cancelled save
        /// dialog writes nothing but still returns Succeeded. message and elements are left
        /// untouched.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            #region AppInsights Logging

            // The logger is named after the declaring type, so log lines from this command are
            // filed under AllaZaCommand.
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Inside AllaZaCommand...");
            string pageName = "Inside AllaZaCommand...";

            // Name of your function
            string fnName = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name;

            // Create new page view.
            IDictionary<string, string> properties = null;
            IDictionary<string, double> metrics = null;
            // The page view is published with null property and metric maps, so only the page and
            // function names are sent.
            CommonFunctions.JsonCommand.PublishPageView(pageName, fnName, properties, metrics);

            #endregion

            HelperFunctions.SetDefaultAxisSkin();
            #region MessageBoxXtra - CheckBox with Registry
            // The args start empty and are filled field by field below. The handlers attached at
            // the end read and write the registry location set here.
            var messageBoxArgs = new XtraMessageBoxArgs(null, null, null, null, null, null, 0, DefaultBoolean.Default, default(MessageBeepSound));
            messageBoxArgs.Caption = "Site Designer Export";
            messageBoxArgs.Text = "This command exports the devices placed in the current model " +
                "to a project file that can be imported into the planning tool." +
                $"{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}" +
                "Press OK to choose where to save the file, " +
                "or Cancel to stop the export.";
            messageBoxArgs.AllowHtmlText = DefaultBoolean.False;
            messageBoxArgs.Icon = SystemIcons.Asterisk;
            // Only OK and Cancel are offered, and the result is compared with Cancel below.
            messageBoxArgs.Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
            // SmartTextWrap is a static XtraMessageBox setting shared by every box. It is switched
            // on only for this Show and set back to false right after.
            XtraMessageBox.SmartTextWrap = true;
            messageBoxArgs.DoNotShowAgainCheckBoxVisible = false;
            // The registry location is the shared path with the "\DisableMessages\AxisSignature"
            // segment removed, and RegistryKey names the value under it. The Load and Closed
            // handlers use both.
            messageBoxArgs.RegistryPath = Global.registryPath.Replace("\\DisableMessages\\AxisSignature", string.Empty) ?? string.Empty;
            messageBoxArgs.RegistryKey = "SiteDesignerExport";
            // Only the font family changes; size and style are copied from the current appearance
            // font.
            messageBoxArgs.Appearance.Font = new Font("Segoe UI", messageBoxArgs.Appearance.Font.Size, messageBoxArgs.Appearance.Font.Style);
            // Load restores the box state from the registry and Closed saves it, through the two
            // handlers near the end of the class.
            messageBoxArgs.Load += CitypeNotpay_Load;
            messageBoxArgs.Closed += CitypeNotpay_Closed;

            // Blocks until the box closes. The Load handler runs before the box is shown and the
            // Closed handler after it closes.
            DialogResult confirmation = XtraMessageBox.Show(messageBoxArgs);
            XtraMessageBox.SmartTextWrap = false;

            // Any answer other than Cancel goes on to the export.
            if (confirmation == DialogResult.Cancel)
            {
                return Result.Cancelled;
            }
            #endregion

            #region Set member values

            // Stored in the field rather than passed along, because the Path-building helpers read
            // it directly.
            _doc = commandData.Application.ActiveUIDocument;

            var doc = commandData.Application.ActiveUIDocument.Document;
            var view = doc.ActiveView;
            #endregion

            var timer = new Stopwatch();
            timer.Start();

            #region Define file path
            // The filter limits the dialog to .json files, and the chosen FileName is the only
            // output location.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "JSON Files|*.json";
            saveFileDialog1.Title = "Save JSON File";

            // Show the Dialog and wait for user input
            DialogResult result = saveFileDialog1.ShowDialog();

            // Process input if the user clicked OK
            if (result == DialogResult.OK)
            {
                // The model is read only after a file name is chosen, so a cancelled dialog leaves
                // it unread.
                SiteDesignerData testData = Execution(_doc);
             
                // ToJson writes the whole built tree to the chosen path in pretty format.
                testData.ToJson(saveFileDialog1.FileName, JsonFormat.Pretty);
            }
            #endregion

            timer.Stop();
            return Result.Succeeded;
        }

        /// <summary>
        /// Builds the export tree in a fixed order: seed the template-to-profile map, collect the
        /// devices, fill Project, and add one product entry per device whose PIAID is not zero,
        /// with its extra rows. It then regroups door controllers and adds scenario sets and
        /// parameter groups. The doc argument is used only to collect elements; all other reads go
        /// through _doc.
        /// </summary>
        private SiteDesignerData Execution(UIDocument doc)
        {
            // Read once, so every CreationDate and UpdatedDate in the file carries the same
            // timestamp. DateTimeOffset takes the local offset from this local time.
            var initTime = DateTime.Now;
            #region Fake parameters
            // Three Ids made fresh on each run, one per seeded template. Each becomes the Id of
            // that template's scenario set and the profile Id of its devices.
            var initialFakeGuid = $"urn:uuid:{Guid.NewGuid()}";

            var secondTempFakeGuid = $"urn:uuid:{Guid.NewGuid()}";

            var thirdTempFakeGuid = $"urn:uuid:{Guid.NewGuid()}";

            // Maps a template name to the Id its scenario set will get. The ignore-case comparer
            // makes keys that differ only in letter case share one entry.
            var tempGuIds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase){
                {EnvTempletes.EeEd02, initialFakeGuid},
                {EnvTempletes.HouseED0921, secondTempFakeGuid},
                {EnvTempletes.IndoorG,thirdTempFakeGuid }
            };

            // Shared by the triggered-recording Schedule of every scenario set, and by the System
            // Default group and the second camera-site Path below.
            var systemId = $"urn:uuid:{Guid.NewGuid()}";
            #endregion

            #region Zenneria Filter
            var ids = new List<BuiltInCategory> { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment} ;
            // The cast yields null for elements that are not family instances, and those go to
            // IsZenneRia as null.
            var zenneRias = doc.Document.GetElements(ids, true).Where(e => AxisCamera.IsZenneRia(e as FamilyInstance)).ToList();

            // Adds a fresh Id for each template name read from a device that is not already a key.
            // As a result, every value FindFamilyParameter later returns for these same elements
            // is found in the map.
            FindUsedObjects(zenneRias, ref tempGuIds);
            #endregion

            #region Create Site Designer Data

            // FileVersion, FileType and Application are fixed header values, written as given.
            var siteDesignerData = new SiteDesignerData
            {
                FileVersion = 1,
                FileType = "allaza-file",
                Application = "SiteDesigner",
                Project = new Project(),
            };

            siteDesignerData.Project.Archived = false;
            siteDesignerData.Project.DefaultProfile = initialFakeGuid;
            siteDesignerData.Project.CreationDate = new DateTimeOffset(initTime);
            siteDesignerData.Project.UpdatedDate = new DateTimeOffset(initTime);
            siteDesignerData.Project.InstallationPiaLocationId = 230;
            // Project Id, Path and UniqueSoftwareId all come from the ProjectInformation UniqueId.
            // Child Paths start with the same "urn:uuid:" form, so they nest under this project.
            siteDesignerData.Project.Id = $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}";
            siteDesignerData.Project.Name = _doc.Document.ProjectInformation.Name;
            siteDesignerData.Project.Type = "project";
            siteDesignerData.Project.Path = new List<string> { $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}" };
            siteDesignerData.Project.UniqueSoftwareId = $"{_doc.Document.ProjectInformation.UniqueId}";
            siteDesignerData.Project.Notes = "urn:uuid:00000000-0000-0000-0000-000000000000";
            siteDesignerData.Project.EntityVersion = 13;
            siteDesignerData.Project.State = "no-state-exists";
            siteDesignerData.Project.PowerCalcMethod = "power-value";

            // Read from the active document. The camera and speaker helpers read the same setting
            // from each device's own document when converting units.
            var unitSystem = _doc.Document.DisplayUnitSystem;

            // Only METRIC and IMPERIAL are mapped; any other value leaves UnitSystem as the
            // Project object holds it.
            switch(unitSystem)
            {
                case Autodesk.Revit.DB.DisplayUnit.METRIC:
                    siteDesignerData.Project.UnitSystem = "metric-long-width-a";
                    break;

                case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                    siteDesignerData.Project.UnitSystem = "imperial-long-width";
                    break;
            }

            #endregion

            #region Property add for Project Children

            // Holds only Ids; the full entries go to siteDesignerData.Children. Devices, and doors
            // created for card readers, are listed here; extra rows and relations are not.
            siteDesignerData.Project.Children = new List<string>();
            #endregion


            foreach (var item in zenneRias)
            {
                // Falls back to the first template's Id when the device's template name has no
                // entry.
                var associatedProfile = initialFakeGuid;
                #region Axis camera object
                var axisCamera = new AxisCamera(item);

                // Returns the device's template name, or the first template name when the
                // parameter is missing or empty, so the key is not null.
                var fakeGuidKey = FindFamilyParameter(item);

                // ContainsKey and TryGetValue check the same key, and the value found replaces the
                // fallback. Example: a device whose parameter holds a seeded template name in
                // other letter case gets that template's Id through the ignore-case comparer.
                if (tempGuIds.ContainsKey(fakeGuidKey))
                {
                    var updateValue = String.Empty;
                    if (tempGuIds.TryGetValue(fakeGuidKey, out updateValue))
                    {
                        associatedProfile = updateValue;
                    }
                }

                // Devices with a PIAID of 0 are dropped entirely: no Id in Project.Children, no
                // entry and no extra rows.
                if (axisCamera.PIAID == 0)
                {
                    continue;
                }
                #endregion
                #region Child properties
                // The entry Id is built from the element UniqueId, so the same model element gets
                // the same Id on every export.
                siteDesignerData.Project.Children.Add($"urn:uuid:{item.UniqueId}");

                var child = new Child();

                child.CreationDate = new DateTimeOffset(initTime);
                child.Type = "child-product";
                child.EntityVersion = 13;

                child.Id = $"urn:uuid:{item.UniqueId}";
                child.UniqueSoftwareId = $"{item.UniqueId}";

                // Path is [project, device]. Card-reader helpers below insert a panel Id at index
                // 1 and a door Id at index 2. New Child objects are used as if Path and Properties
                // already exist.
                child.Path.Add($"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}");
                child.Path.Add($"urn:uuid:{item.UniqueId}");

                child.UpdatedDate = new DateTimeOffset(initTime);

                // The name falls back to the family name unless the instance has name or number
                // text.
                var name = axisCamera.FamilySymbol.FamilyName;
                var nameParam = string.Empty;
                var numberParam = string.Empty;

                var nameParameter = axisCamera.FamilyInstance.GetNameParameter();

                if(nameParameter is not null)
                {
                    nameParam = nameParameter.AsString() ?? string.Empty;
                }

                var number = axisCamera.FamilyInstance.GetNumberParameter();
                if (number is not null)
                {
                    numberParam = number?.AsString() ?? string.Empty;
                }

                // Example: name "Lobby" with number "12" gives "Lobby - 12"; only "12" gives "12";
                // neither keeps the family name.
                if (!string.IsNullOrEmpty(nameParam) || !string.IsNullOrEmpty(numberParam))
                {
                    if (!string.IsNullOrEmpty(nameParam) && string.IsNullOrEmpty(numberParam))
                    {
                        name = nameParam ?? string.Empty;
                    }
                    else if (string.IsNullOrEmpty(nameParam) && !string.IsNullOrEmpty(numberParam))
                    {
                        name = numberParam ?? string.Empty;
                    }
                    else
                    {
                        // When both texts are present they are joined with " - ".
                        name = $"{nameParam} - {numberParam}";
                    }
                }

                child.Name = name;
                child.Description = String.Empty;
                child.Notes = String.Empty;
                child.ProductId = axisCamera.PIAID;
                child.Quantity = 1;

                #endregion
                var unitType = axisCamera.UnitType;
                // Generic-category symbols whose name contains "-mam" are filled like a network
                // I/O unit and stripped of the camera-like blocks. Every other device is filled by
                // UnitTypesProperties for its UnitType.
                if (axisCamera.GenericProductCategory)
                {
                    // ToLower makes the "-mam" test ignore case, so a name such as "XYZ-MAM"
                    // matches.
                    if (axisCamera.FamilySymbol.Name.ToLower().Contains("-mam"))
                    {
                        UnitTypeNetworkIO(associatedProfile, axisCamera, child);

                        child.Properties.Camera = null;
                        child.Properties.Speaker = null;
                        child.Properties.RadarDetector = null;
                        child.Properties.PeopleCounter = null;
                        child.Properties.Encoder = null;
                        child.Properties.Decoder = null;

                    }
                    else
                    {
                        UnitTypesProperties(associatedProfile, axisCamera, child, unitType);

                    }
                }
                else
                {
                    UnitTypesProperties(associatedProfile, axisCamera, child, unitType);
                }

                // Added before the extra rows, so the device comes before its lens, placement and
                // accessory rows in Children. Child is a reference type, so later Path inserts on
                // child still show in this entry.
                siteDesignerData.Children.Add(child);

                // Runs after UnitTypesProperties, which for a card reader may have inserted a
                // panel Id at Path[1]. CreateCardPanel groups readers by that value.
                if(unitType == UnitType.CardReader)
                {
                    CreateCardPanel(initTime, siteDesignerData, axisCamera, child);
                }
                #region Lens Rows - Start
                // Each of the five lens slots is exported only when its option is set and its id
                // contains LENS_PREFIX. The slot index is passed as count and selects both the id
                // to parse and the SensorIndex.
                if (axisCamera.LensOption is not null && !string.IsNullOrEmpty(axisCamera.LensID) && axisCamera.LensID.Contains(AxisCamera.LENS_PREFIX))
                {
                    CameraLensPropertyChange(initTime, siteDesignerData, axisCamera, child, 0);
                }
                if (axisCamera.LensOption1 is not null && !string.IsNullOrEmpty(axisCamera.LensID1) && axisCamera.LensID1.Contains(AxisCamera.LENS_PREFIX))
                {
                    CameraLensPropertyChange(initTime, siteDesignerData, axisCamera, child, 1);
                }
                if (axisCamera.LensOption2 is not null && !string.IsNullOrEmpty(axisCamera.LensID2) && axisCamera.LensID2.Contains(AxisCamera.LENS_PREFIX))
                {
                    CameraLensPropertyChange(initTime, siteDesignerData, axisCamera, child, 2);
                }
                if (axisCamera.LensOption3 is not null && !string.IsNullOrEmpty(axisCamera.LensID3) && axisCamera.LensID3.Contains(AxisCamera.LENS_PREFIX))
                {
                    CameraLensPropertyChange(initTime, siteDesignerData, axisCamera, child, 3);
                }
                if (axisCamera.LensOption4 is not null && !string.IsNullOrEmpty(axisCamera.LensID4) && axisCamera.LensID4.Contains(AxisCamera.LENS_PREFIX))
                {
                    CameraLensPropertyChange(initTime, siteDesignerData, axisCamera, child, 4);
                }
                #endregion
                #region Placement, Housing, Mounting, Accessory Rows
                #region Placement
                // AddPlacementProperties checks PlacementPIA again, so this test only saves the
                // call.
                if (axisCamera.PlacementPIA != 0)
                {
                    AddPlacementProperties(initTime, siteDesignerData, axisCamera, child);
                }
                #endregion
                #region Mounting
                if (axisCamera.MountingTypePIA != 0)
                {
                    // Each accessory row gets a readable UniqueSoftwareId made of the device
                    // UniqueId plus a suffix, such as "<UniqueId>:mounting". It also gets a
                    // "component-of" relation with the device as parent.
                    var secondChild = AddPiaChild($"{child.UniqueSoftwareId}:mounting", initTime, siteDesignerData, child, axisCamera.MountingTypePIA);

                    AddRelationshipToChild(initTime, siteDesignerData, child, secondChild.Id, "component-of");
                }
                #endregion
                #region Housing Accessories
                if (axisCamera.HousingAccessoriesTypePIA != 0)
                {
                    var secondChild = AddPiaChild($"{child.UniqueSoftwareId}:housing-accessories", initTime, siteDesignerData, child, axisCamera.HousingAccessoriesTypePIA);

                    AddRelationshipToChild(initTime, siteDesignerData, child, secondChild.Id, "component-of");
                }
                #endregion
                #region Mounting Accessories
                if (axisCamera.MountingAccessoriesTypePIA != 0)
                {
                    var secondChild = AddPiaChild($"{child.UniqueSoftwareId}:mounting-accessories", initTime, siteDesignerData, child, axisCamera.MountingAccessoriesTypePIA);

                    AddRelationshipToChild(initTime, siteDesignerData, child, secondChild.Id, "component-of");
                }
                #endregion
                #region Accessory Rows
                if (axisCamera.AccessoriesTypePIA != 0)
                {
                    var secondChild = AddPiaChild($"{child.UniqueSoftwareId}:accessories", initTime, siteDesignerData, child, axisCamera.AccessoriesTypePIA);

                    AddRelationshipToChild(initTime, siteDesignerData, child, secondChild.Id, "component-of");
                }
                #endregion

                #endregion

            }


            // Runs after every device row exists and before the scenario and parameter groups are
            // added. Only device-related rows are moved, and the later groups stay at the end.
            OrderDoorControllerChildren(siteDesignerData);

            // Each scenario set gets the Id stored for its template in tempGuIds and handed to
            // devices as associatedProfile, which links devices to these sets. The last two
            // arguments go into Scenario.ScenarioId and SceneDetails.
            AddScenarios(initTime, initialFakeGuid, systemId, siteDesignerData, EnvTempletes.EeEd02, "urn:uuid:0f90d58d-9cdc-460b-b3ac-c94389096237", 1800);
            AddScenarios(initTime, secondTempFakeGuid, systemId, siteDesignerData, EnvTempletes.HouseED0921, "urn:uuid:6b1e4c2d-8f3a-4d7e-a5b9-2c0d1e3f4a5b", 780);
            AddScenarios(initTime, thirdTempFakeGuid, systemId, siteDesignerData, EnvTempletes.IndoorG, "urn:uuid:0f90d58d-9cdc-460b-b3ac-c94389096237", 1800);

            // Skip(3) passes over the first three entries enumerated. These are the seeded
            // templates handled above, since the map only ever had entries added. Each template
            // name found only on devices gets a set with the default scenario id and 1800.
            foreach (var env in tempGuIds.Skip(3))
            {
                AddScenarios(initTime, env.Value, systemId, siteDesignerData, env.Key, "urn:uuid:0f90d58d-9cdc-460b-b3ac-c94389096237", 1800);
            }

            // Product group with no name, whose Id is also the last segment of its Path. Price
            // tables start empty, and header, footer and margin are blank or zero.
            var parameterSetChildId = $"urn:uuid:{Guid.NewGuid()}";
            siteDesignerData.Children.Add(new Child
            {
                Properties = null,
                PricesByPartNumber = new CustomItemPrices(),
                CustomItemPrices = new CustomItemPrices(),
                Header = string.Empty,
                Footer = string.Empty,
                MsrpToQuoteMargin = 0,
                Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    parameterSetChildId,
                },
                Type = "child-productgroup",
                CreationDate = new DateTimeOffset(initTime),
                UpdatedDate = new DateTimeOffset(initTime),
                EntityVersion = 13,
                Id = parameterSetChildId
            });

            // Named group "Axiom Default". Its Id is used as the middle Path segment of the first
            // camera-site entry below.
            var parameterSetChildId02 = $"urn:uuid:{Guid.NewGuid()}";
            siteDesignerData.Children.Add(new Child
            {
                Properties = null,
                Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    parameterSetChildId02
                },
                Name = $"Axiom Default",
                UniqueSoftwareId = $"Axiom Default",
                SystemDefined = false,
                Locked = false,
                CreationDate = new DateTimeOffset(initTime),
                UpdatedDate = new DateTimeOffset(initTime),
                EntityVersion = 13,
                Id = parameterSetChildId02,
                Type = "child-productgroup"
            });

            #region camera1 parameterset
            // Type is child-productgroup in the initializer and is changed to child-camerasite
            // right after. Start, End and Days are fixed values.
            var parameterSetCamera1 = new Child
            {
                Properties = null,
                Type = "child-productgroup",
                Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    $"{parameterSetChildId02}",
                    $"urn:uuid:{Guid.NewGuid()}"

                },
                Start = "2022-01-27T06:42:47.779+01:00",
                End = "2022-05-31T06:42:47.779+01:00",
                Days = 124,
                Locked = false,
                CreationDate = new DateTimeOffset(initTime),
                UpdatedDate = new DateTimeOffset(initTime),
                EntityVersion = 13,
                Id = $"urn:uuid:{Guid.NewGuid()}"
            };
            parameterSetCamera1.Type = "child-camerasite";
            siteDesignerData.Children.Add(parameterSetCamera1);
            // Path[2] and Id come from two separate Guid calls, so the last Path segment is
            // overwritten with Id to match the [project, parent, self] form of the other groups.
            // The entry is already in the list, and because Child is a reference type the change
            // shows there.
            parameterSetCamera1.Path[2] = parameterSetCamera1.Id;
            #endregion

            #region system parameterset
            // SystemDefined is true only for this group. Its Id is systemId, the Schedule each
            // scenario set's triggered recording points to.
            siteDesignerData.Children.Add(new Child
            {
                Properties = null,
                Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    systemId
                },
                Name = "System Default",
                UniqueSoftwareId = "System Default",
                SystemDefined = true,
                Locked = false,
                CreationDate = new DateTimeOffset(initTime),
                UpdatedDate = new DateTimeOffset(initTime),
                EntityVersion = 13,
                Id = systemId,
                Type = "child-productgroup"
            });
            #endregion

            #region camera2 parameterset
            // Same pattern as the first camera site, but nested under the System Default group
            // through systemId in Path[1].
            var parameterSetCamera2 = new Child
            {
                Properties = null,
                Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    systemId,

                    $"urn:uuid:{Guid.NewGuid()}"
                },
                Start = "2022-01-31T06:43:54.420+01:00",
                End = "2022-06-03T06:43:54.420+01:00",
                Days = 127,
                Locked = false,
                CreationDate = new DateTimeOffset(initTime),
                UpdatedDate = new DateTimeOffset(initTime),
                EntityVersion = 13,
                Id = $"urn:uuid:{Guid.NewGuid()}"
            };
            parameterSetCamera2.Type = "child-camerasite";
            siteDesignerData.Children.Add(parameterSetCamera2);
            // As with the first camera site, the last Path segment is set to the entry's Id after
            // the entry is in the list.
            parameterSetCamera2.Path[2] = parameterSetCamera2.Id;
            #endregion
            return siteDesignerData;
        }

        #region Group door controllers with their doors and card readers
        /// <summary>
        /// Reorders Children so each door controller is followed by its doors, its
        /// component-of:spec relations, and its pac-bag readers, each reader followed by its
        /// locates relations. An item belongs to a controller when the controller's Id appears in
        /// its Path; locate relations are matched by ChildId to a reader instead. All five groups
        /// are removed first; items matched to a controller are appended with it, and the rest are
        /// appended after all controllers.
        /// </summary>
        private void OrderDoorControllerChildren(SiteDesignerData siteDesignerData)
        {
            // Door controllers are the entries UnitTypesProperties gave a DoorController block.
            // Doors come from CreateCardPanel, and pac-bags are card readers, whose Accessory
            // category UnitTypesProperties sets.
            var doorControllers = siteDesignerData.Children.Where(e => e?.Properties?.DoorController != null).ToList();

            var doors = siteDesignerData.Children.Where(e => e.Properties?.Door != null).ToList();

            var specRelations = siteDesignerData.Children.Where(e => e.RelationType == "component-of:spec").ToList();

            var pacBags = siteDesignerData.Children.Where(e => e.Properties?.Accessory?.Category == "pac-bag").ToList();

            // Contains matches both "locates:door" and "locates:multi-door", the two kinds
            // CreateCardPanel writes.
            var locateRelations = siteDesignerData.Children.Where(e => e.RelationType != null && e.RelationType.Contains("locates")).ToList();

            // Removing everything first lets the groups be appended again in order without leaving
            // the originals at their old positions.
            foreach (var item in doorControllers)
            {
                siteDesignerData.Children.Remove(item);
            }

            foreach (var item in doors)
            {
                siteDesignerData.Children.Remove(item);
            }

            foreach (var item in specRelations)
            {
                siteDesignerData.Children.Remove(item);
            }

            foreach (var item in pacBags)
            {
                siteDesignerData.Children.Remove(item);
            }

            foreach (var item in locateRelations)
            {
                siteDesignerData.Children.Remove(item);
            }

            // Each controller is followed directly by its own doors, spec relations and readers,
            // in the order they had in Children.
            foreach (var doorController in doorControllers)
            {
                siteDesignerData.Children.Add(doorController);

                // A door's Path is [project, panel, door]. Its panel segment equals a controller's
                // Id when the reader's panel lookup found that controller's element, because both
                // use "urn:uuid:" plus the element UniqueId.
                var controllerDoors = doors.Where(e => e.Path.Contains(doorController.Id)).ToList();
                foreach (var item in controllerDoors)
                {
                    siteDesignerData.Children.Add(item);
                }

                // Spec relations have the panel Id as Path[1], so they follow the controller they
                // were made for.
                var controllerRelations = specRelations.Where(e => e.Path.Contains(doorController.Id)).ToList();
                foreach (var item in controllerRelations)
                {
                    siteDesignerData.Children.Add(item);
                }

                // Readers carry [project, panel, door, reader] once CreateCardPanel has inserted
                // the door, so they match their panel's controller here.
                var controllerPacBags = pacBags.Where(e => e.Path.Contains(doorController.Id)).ToList();
                foreach (var pacBag in controllerPacBags)
                {
                    siteDesignerData.Children.Add(pacBag);

                    // Locate relations have the door as parent and the reader as ChildId, so they
                    // are placed right after their reader.
                    var pacBagRelations = locateRelations.Where(e => e.ChildId == pacBag.Id).ToList();
                    foreach (var item in pacBagRelations)
                    {
                        siteDesignerData.Children.Add(item);
                    }
                }
            }

            // Items not matched to any controller are kept, after the grouped ones.
            foreach (var item in doors.Concat(specRelations).Concat(pacBags).Concat(locateRelations))
            {
                // Contains prevents a second copy of an item that already went back with a
                // controller. The rest keep their group order: doors, spec relations, pac-bags,
                // then locate relations.
                if (!siteDesignerData.Children.Contains(item))
                {
                    siteDesignerData.Children.Add(item);
                }
            }
        }
        #endregion

        #region Add Scenarios
        private void AddScenarios(DateTime initTime, string initialFakeGuid, string systemId, SiteDesignerData siteDesignerData, string name, string scenarioId, long sceneDetails)
        {
            // Adds one scenario set whose Id is the profile Id passed as initialFakeGuid, so
            // devices carrying the same AssociatedProfile refer to it. Name and UniqueSoftwareId
            // are the template name. Recording, live view, audio, Zipstream and storage settings
            // are fixed, and only the triggered recording has a Schedule, set to systemId.
            siteDesignerData.Children.Add(new Child
            {
                Properties = null,
                Type = "child-scenarioset",
                Id = $"{initialFakeGuid}",
                EntityVersion = 13,
                Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    $"{initialFakeGuid}"
                },
                CreationDate = new DateTimeOffset(initTime),
                UpdatedDate = new DateTimeOffset(initTime),
                Name = $"{name}",
                UniqueSoftwareId = $"{name}",
                Scenario = new Scenario() { ScenarioId = scenarioId, SceneDetails = sceneDetails, NightLighting = 2, 
                    LightStart = "2022-09-07T06:33:54.997+00:00", LightEnd = "2022-09-07T12:08:54.997+00:00"
                },
                TriggeredRecording = new ContinuousRecording { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, VideoEncoding = "h.265", Resolution = "1920x1080", Schedule = systemId },
                ContinuousRecording = new ContinuousRecording { FrameRate = 15, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, VideoEncoding = "h.265", Resolution = "1920x1080", Schedule = null },
                LiveView = new ContinuousRecording { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, VideoEncoding = "h.265", Resolution = "1920x1080", Schedule = null },
                Audio = new Audio { LiveViewEnabled = false, RecordingEnabled = false },
                Zipstream = new Zipstream { GopDefault = 32, GopMax = 300, GopMode = "dynamic", ZipStrength = 10 },
                Storage = new PelteDex.CommonFunctions.SiteDesigner.Storage { RetentionTime = 7 },
                Locked = false
            });
        }
        #endregion

        #region Camera External Environment Filter
        /// <summary>
        /// Fills the existing camera block with fixed filter defaults, empty override tables and
        /// the device's profile Id. When an FOV entry exists, it then overwrites distance,
        /// horizontal FOV, corridor format and installation height from it, in metres for a metric
        /// model and feet otherwise.
        /// </summary>
        private static void UnitTypeCamera(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            var unit = axisCamera.FamilyInstance.Document.DisplayUnitSystem;

            // A new list holding only "day" replaces any earlier light conditions.
            child.Properties.Camera.Filter.LightConditions = new List<string>();
            child.Properties.Camera.Filter.LightConditions.Add("day");
            child.Properties.Camera.Filter.CorridorFormat = false;
            child.Properties.Camera.Filter.DistanceToTarget = 7;
            child.Properties.Camera.Filter.CameraTypes = new List<object>();
            child.Properties.Camera.Filter.HorizontalFov = 55;
            child.Properties.Camera.Filter.InstallationHeight = 3;
            child.Properties.Camera.Filter.PixelDensity = 25;
            child.Properties.Camera.Filter.TargetHeight = 2.5;
            child.Properties.Camera.Filter.Outdoor = false;

            // A new override object, with all seven tables empty, replaces any earlier one.
            child.Properties.Camera.ProfileOverride = new ProfileOverride();

            child.Properties.Camera.ProfileOverride.Scenario = new CustomItemPrices();
            child.Properties.Camera.ProfileOverride.TriggeredRecording = new CustomItemPrices();
            child.Properties.Camera.ProfileOverride.ContinuousRecording = new CustomItemPrices();
            child.Properties.Camera.ProfileOverride.LiveView = new CustomItemPrices();
            child.Properties.Camera.ProfileOverride.Storage = new CustomItemPrices();
            child.Properties.Camera.ProfileOverride.Audio = new CustomItemPrices();
            child.Properties.Camera.ProfileOverride.Zipstream = new CustomItemPrices();

            // Links the camera to the scenario set whose Id is this profile Id.
            child.Properties.Camera.AssociatedProfile = initialFakeGuid;
            child.Properties.Environment = null;
            child.Properties.Accessory = null;
            // With no FOV entry the defaults above stay: distance 7, FOV 55, height 3, corridor
            // off.
            var fov = axisCamera.FOV.FirstOrDefault();
            if (fov != null)
            {
                if (unit == Autodesk.Revit.DB.DisplayUnit.METRIC)
                {
                    child.Properties.Camera.Filter.CorridorFormat = fov.CorridorFormat;

                    // Converts the internal-unit distance, then rounds it to a whole number with
                    // Convert.ToInt64. Example: 10.4 m becomes 10 and 10.6 m becomes 11.
                    child.Properties.Camera.Filter.DistanceToTarget = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(fov.DistanceToObject, UnitTypeId.Meters));

                    // The angle is scaled by 100 and rounded, so a value of 0.55 is written as 55.
                    child.Properties.Camera.Filter.HorizontalFov = Convert.ToInt64(fov.FOVHorisontalAngle * 100);

                    // Height stays a double here and is taken from the device Offset, not from the
                    // FOV entry.
                    child.Properties.Camera.Filter.InstallationHeight = UnitUtils.ConvertFromInternalUnits(axisCamera.Offset, UnitTypeId.Meters);
                }
                else
                {
                    child.Properties.Camera.Filter.CorridorFormat = fov.CorridorFormat;

                    child.Properties.Camera.Filter.DistanceToTarget = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(fov.DistanceToObject, UnitTypeId.Feet));

                    child.Properties.Camera.Filter.HorizontalFov = Convert.ToInt64(fov.FOVHorisontalAngle * 100);

                    child.Properties.Camera.Filter.InstallationHeight = UnitUtils.ConvertFromInternalUnits(axisCamera.Offset, UnitTypeId.Feet);
                }
            }

            child.Properties.Camera.Filter.Outdoor = false;
        }
        #endregion

        #region Speaker External Environment Filter
        /// <summary>
        /// Fills the existing speaker block with fixed placement and solution flags, empty override
        /// tables and the profile Id. Installation height comes from the device Offset, rounded to
        /// a whole number, but only when the device has at least one FOV entry; otherwise it stays
        /// 3.
        /// </summary>
        private static void UnitTypeSpeaker(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            var unit = axisCamera.FamilyInstance.Document.DisplayUnitSystem;

            child.Properties.Speaker.Filter.isPlacementActive = false;
            child.Properties.Speaker.Filter.Placement = "Free Standing";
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

            child.Properties.Speaker.AssociatedProfile = initialFakeGuid;
            child.Properties.Environment = null;
            child.Properties.Accessory = null;

            // The FOV entry is read only to decide whether the Offset height is applied.
            var fov = axisCamera.FOV.FirstOrDefault();
            if (fov != null)
            {
                if (unit == Autodesk.Revit.DB.DisplayUnit.METRIC)
                {
                    // Example: an offset of 2.6 m is written as 3; in an imperial model, 8.4 ft is
                    // written as 8.
                    child.Properties.Speaker.Filter.InstallationHeight = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(axisCamera.Offset, UnitTypeId.Meters)); 
                }
                else
                {
                    child.Properties.Speaker.Filter.InstallationHeight = Convert.ToInt64(UnitUtils.ConvertFromInternalUnits(axisCamera.Offset, UnitTypeId.Feet));
                }
            }

            child.Properties.Speaker.Filter.Outdoor = false;
        }
        #endregion

        #region Radar Detector External Environment Filter
        /// <summary>
        /// Only Environment and Accessory are cleared; the radar block is left as the Child's
        /// Properties hold it.
        /// </summary>
        private static void UnitTypeRadarDetector(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            child.Properties.Environment = null;
            child.Properties.Accessory = null;

            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion

        #region Main Unit External Environment Filter
        /// <summary>
        /// Replaces the main-unit block with a new one that has an empty filter, and clears
        /// Environment and Accessory.
        /// </summary>
        private static void UnitTypeMainUnit(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            child.Properties.Environment = null;
            child.Properties.Accessory = null;

            child.Properties.MainUnit = new MainUnit();

            child.Properties.MainUnit.Filter = new MainUnitFilter();

            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion

        #region Card Reader External Environment Filter
        /// <summary>
        /// Clears Environment and Accessory, then looks for the panel the reader is wired to and,
        /// when one is found, inserts its Id at Path[1]. UnitTypesProperties sets the pac-bag
        /// Accessory after this call, so that order must stay.
        /// </summary>
        private static void UnitTypeCardReader(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            child.Properties.Environment = null;
            child.Properties.Accessory = null;

            #region Finding relational panel
            ElectricalSystem es = null;
            var loopCheck = false;

            Element elementToBeAdded = null;
            // The reader's electrical systems are checked in turn, and the loop stops at the first
            // system that yields a matching panel.
            foreach (ElectricalSystem elecSystem in axisCamera.FamilyInstance.MEPModel.GetElectricalSystems())
            {
                es = elecSystem;

                loopCheck = es != null;

                if (loopCheck)
                {
                    var doors = new List<Element>();
                    // Collects the owner of every connector referenced by the system's connectors,
                    // which covers the elements joined on that system.
                    var connections = es?.ConnectorManager?.Connectors;
                    foreach (Connector connector in connections)
                    {
                        foreach (Connector connected in connector.AllRefs)
                        {
                            doors.Add(connected.Owner);
                        }
                    }

                    // Only Electrical Equipment owners are panel candidates.
                    var items = doors.Where(e => 
                    e is not null 
                    && e.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment
                    ).ToList();
                    foreach (var item in items)
                    {
                        // The panel is the candidate whose name equals the system's PanelName
                        // ignoring case; for example, "DC-01" matches an element named "dc-01".
                        if (item is not null && item.Name.ToLower() == es.PanelName.ToLower())
                        {
                            // Path becomes [project, panel, reader], and CreateCardPanel and
                            // OrderDoorControllerChildren group by this panel segment. With no
                            // match, Path stays [project, reader].
                            child.Path.Insert(1, $"urn:uuid:{item.UniqueId}");
                            elementToBeAdded = item;
                            break;
                        }
                    }
                }
                if (elementToBeAdded is not null)
                {
                    break;
                }
            }

            #endregion

            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion

        #region Network IO/Relay External Environment Filter
        /// <summary>
        /// Clears Environment and Accessory only. Used for door controllers, network I/O units and
        /// network readers, and for the "-mam" generic products.
        /// </summary>
        private static void UnitTypeNetworkIO(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            child.Properties.Environment = null;
            child.Properties.Accessory = null;

            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion

        #region Sensory Unit External Environment Filter
        /// <summary>
        /// Runs the same panel lookup as the card reader and inserts the panel Id at Path[1] when
        /// one is found. It then builds a sensor-unit block of the camera type with an empty
        /// filter, empty override tables and the device's profile Id.
        /// </summary>
        private static void UnitTypeSenosoryUnit(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            #region Finding relational panel
            ElectricalSystem es = null;
            var loopCheck = false;

            Element elementToBeAdded = null;
            // Same lookup as in UnitTypeCardReader: the first electrical system with an Electrical
            // Equipment element named like its panel puts that element's Id at Path[1].
            foreach (ElectricalSystem elecSystem in axisCamera.FamilyInstance.MEPModel.GetElectricalSystems())
            {
                es = elecSystem;

                loopCheck = es != null;

                if (loopCheck)
                {
                    var doors = new List<Element>();
                    var connections = es?.ConnectorManager?.Connectors;
                    foreach (Connector connector in connections)
                    {
                        foreach (Connector connected in connector.AllRefs)
                        {
                            doors.Add(connected.Owner);
                        }
                    }

                    var items = doors.Where(e =>
                    e is not null
                    && e.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment
                    ).ToList();

                    foreach (var item in items)
                    {
                        if (item is not null && item.Name.ToLower() == es.PanelName.ToLower())
                        {
                            child.Path.Insert(1, $"urn:uuid:{item.UniqueId}");
                            elementToBeAdded = item;
                            break;
                        }
                    }
                }
                if(elementToBeAdded is not null)
                {
                    break;
                 }
            }
            #endregion

            child.Properties.Environment = null;
            child.Properties.Accessory = null;

            // SensorUnit uses the same Camera type as the camera block, with a new CameraFilter
            // left at its defaults.
            child.Properties.SensorUnit = new PelteDex.CommonFunctions.SiteDesigner.Camera();

            child.Properties.SensorUnit.Filter = new CameraFilter();
            child.Properties.SensorUnit.AssociatedProfile = initialFakeGuid;
            child.Properties.SensorUnit.ProfileOverride = new ProfileOverride();

            child.Properties.SensorUnit.ProfileOverride.Scenario = new CustomItemPrices();
            child.Properties.SensorUnit.ProfileOverride.TriggeredRecording = new CustomItemPrices();
            child.Properties.SensorUnit.ProfileOverride.ContinuousRecording = new CustomItemPrices();
            child.Properties.SensorUnit.ProfileOverride.LiveView = new CustomItemPrices();
            child.Properties.SensorUnit.ProfileOverride.Storage = new CustomItemPrices();
            child.Properties.SensorUnit.ProfileOverride.Audio = new CustomItemPrices();
            child.Properties.SensorUnit.ProfileOverride.Zipstream = new CustomItemPrices();

            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion

        #region Video Decoder External Environment Filter
        /// <summary>
        /// Clears Environment and Accessory only; the decoder block is left as the Child's
        /// Properties hold it.
        /// </summary>
        private static void UnitTypeVideoDecoder(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            child.Properties.Environment = null;
            child.Properties.Accessory = null;
            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion

        #region Unit Type Properties Are Being Created For Child File
        /// <summary>
        /// Fills the block for the device's UnitType through its helper, then nulls the blocks of
        /// the other device kinds so each entry carries one device block. The helper runs first
        /// because the camera, speaker and encoder helpers write into their own blocks, which must
        /// still exist.
        /// </summary>
        private void UnitTypesProperties(string initialFakeGuid, AxisCamera axisCamera, Child child, UnitType unitType)
        {
            switch (unitType)
            {
                // Unlisted unit types leave Properties as constructed.
                default:
                    break;
                case UnitType.Camera:
                    // UnitTypeCamera fills the camera block, so Camera is the one block not
                    // cleared in this case.
                    UnitTypeCamera(initialFakeGuid, axisCamera, child);

                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;

                case UnitType.Speaker:
                    UnitTypeSpeaker(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;

                case UnitType.RadarDetector:
                    UnitTypeRadarDetector(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;

                // Alerter has no helper: every other block is cleared and a new Alerter block is
                // set.
                case UnitType.Alerter:
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    child.Properties.Environment = null;
                    child.Properties.Accessory = null;

                    child.Properties.RadarDetector = null;
                    child.Properties.Alerter = new Alerter();
                    break;

                // Readers have PAC cleared like the others and get the pac-bag accessory last.
                case UnitType.CardReader:
                    UnitTypeCardReader(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.PAC = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    // Set after UnitTypeCardReader, which clears Accessory. This category is how
                    // CreateCardPanel and OrderDoorControllerChildren find readers.
                    child.Properties.Accessory = new Accessory { Category = "pac-bag" };
                    break;

                // Door controllers share the network I/O helper and then get their own block.
                case UnitType.DoorController:
                    UnitTypeNetworkIO(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.PAC = null;
                    child.Properties.Lens = null;
                    // This block is how OrderDoorControllerChildren finds door controllers.
                    child.Properties.DoorController = new DoorController();
                    break;

                // Both kinds are filled the same way.
                case UnitType.NetworkIORelay:
                case UnitType.NetworkReaders:
                    UnitTypeNetworkIO(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;

                case UnitType.PeopleCounter:
                    UnitTypePeopleCounter(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;

                // Encoder is kept, since UnitTypeEncoder has just filled its filter.
                case UnitType.VideoEncodeer:
                    UnitTypeEncoder(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;

                case UnitType.VideoDecoder:
                    UnitTypeVideoDecoder(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Lens = null;
                    break;

                case UnitType.MainUnit:
                    UnitTypeMainUnit(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Environment = null;
                    child.Properties.Accessory = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;

                case UnitType.SensorUnit:
                    UnitTypeSenosoryUnit(initialFakeGuid, axisCamera, child);

                    child.Properties.Camera = null;
                    child.Properties.Environment = null;
                    child.Properties.Accessory = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;
            }
        }
        #endregion

        #region Families Parameter filter that matches our pattern name

        /// <summary>
        /// Returns the device's template name from the "ETP_LIVINGLAB_GUID" parameter, or
        /// EnvTempletes.EeEd02 when the parameter is missing or its text is null or empty.
        /// FindUsedObjects uses the same fallback, so the keys match.
        /// </summary>
        private string FindFamilyParameter(Element element)
        {
            string extractedValue;
            string defaultValue = EnvTempletes.EeEd02;

            // Parameter lookup by name, which gives null when the element does not have it.
            Parameter parameter = element.LookupParameter("ETP_LIVINGLAB_GUID"); //Defined as project parameter

            if (parameter != null)
            {
                // Get the string value of the parameter
                extractedValue = parameter.AsString();

                if (String.IsNullOrEmpty(extractedValue))
                {
                    extractedValue = EnvTempletes.EeEd02;
                }

                return extractedValue;
            }

            return defaultValue;

        }

        /// <summary>
        /// Adds a new "urn:uuid:" Id for each template name read from the elements that is not yet
        /// a key, using EnvTempletes.EeEd02 for empty values. Existing keys, including the seeded
        /// templates, keep their Ids. Returns true when at least one element has the parameter.
        /// </summary>
        private bool FindUsedObjects(List<Element> elements, ref Dictionary<string, string> usedObjects)
        {
            bool found = false;

            foreach (var element in elements)
            {
                Parameter parameter = element.LookupParameter("ETP_LIVINGLAB_GUID");

                if (parameter == null)
                {
                    continue;
                }

                found = true;

                var value = parameter.AsString();

                if (String.IsNullOrEmpty(value))
                {
                    value = EnvTempletes.EeEd02;
                }

                // ContainsKey uses the map's ignore-case comparer, so "ABC" and "abc" share one
                // entry.
                if (!usedObjects.ContainsKey(value))
                {
                    usedObjects.Add(value, $"urn:uuid:{Guid.NewGuid()}");
                }
            }

            return found;
        }

        #endregion

        #region Register Device on Card Reader
        /// <summary>
        /// Attaches a card reader to a door. Readers with the same Path[1] (their panel, or their
        /// own Id when no panel was found) share one door entry; if none exists, one is created
        /// with a "component-of:spec" relation from that Path[1]. The door Id is then inserted at
        /// Path[2] of the reader, and a "locates" relation from the door to the reader is added:
        /// "locates:door" for the reader that created the door, "locates:multi-door" for later
        /// ones.
        /// </summary>
        private void CreateCardPanel(DateTime initTime, SiteDesignerData siteDesignerData, AxisCamera axisCamera, Child child)
        {
            var doors = siteDesignerData.Children.Where(e => e.Type == "child-product" && e.Name == "Door" && e.Path.Contains(child?.Path[1])).ToList();

            // True when no door was found for this Path[1], which makes this call create one.
            var entityExist = doors.Count == 0;

            PelteDex.CommonFunctions.SiteDesigner.Door doorForProperty = default;

            Child secondChild = null;

            // Only this branch creates entries; the else branch reuses an existing door.
            if (entityExist)
            {
                secondChild = new Child();
                // Added before its fields are set; Child is a reference type, so the entry in the
                // list receives them.
                siteDesignerData.Children.Add(secondChild);
                secondChild.Name = "Door";
                secondChild.Type = "child-product";
                doorForProperty = new PelteDex.CommonFunctions.SiteDesigner.Door();
                secondChild.Properties.Door = doorForProperty;
                secondChild.Properties.Accessory = null;
                secondChild.Properties.Camera = null;
                secondChild.Properties.RadarDetector = null;
                secondChild.Properties.Speaker = null;
                secondChild.Properties.MainUnit = null;
                secondChild.Properties.SensorUnit = null;
                secondChild.Properties.PeopleCounter = null;
                secondChild.Properties.PAC = null;
                secondChild.Properties.Encoder = null;
                secondChild.Properties.Decoder = null;
                secondChild.Properties.Environment = null;
                secondChild.Properties.Lens = null;

                secondChild.Quantity = 1;

                // The door Path is [project, reader Path[1], door], which places it under the same
                // panel as the reader.
                secondChild.Path.Add(child?.Path[0]);
                secondChild.Path.Add(child?.Path[1]);
                var doorId = Guid.NewGuid();
                secondChild.Path.Add($"urn:uuid:{doorId}");

                secondChild.Id = $"urn:uuid:{doorId}";
                secondChild.CreationDate = new DateTimeOffset(initTime);
                secondChild.UpdatedDate = new DateTimeOffset(initTime);
                secondChild.EntityVersion = 13;
                // The door is listed in Project.Children alongside the devices.
                siteDesignerData.Project.Children.Add(secondChild.Id);

                // The parent is the Path[1] string, which can be a panel element's Id with no
                // Child entry of its own, so the string overload is used instead of
                // AddRelationshipToChild.
                AddRelationshipAboveChildren(initTime, siteDesignerData, child?.Path[1], secondChild.Id, "component-of:spec");
            }
            else
            {
                // An existing door is reused; FirstOrDefault takes the first one made for this
                // Path[1].
                secondChild = doors.FirstOrDefault();
            }
            
            if(secondChild is null)
            {
                return;
            }

            // Counts readers already placed under this door. The current reader is not counted,
            // because its Path gets the door Id only at the insert below.
            var pacBagList = siteDesignerData.Children.Where(e => e.Type == "child-product" && e.Properties.Accessory != null && e.Properties.Accessory.Category == "pac-bag" && e.Path.Contains(secondChild.Id)).ToList();

            // Trace for readers sharing one panel: the first creates the door and finds 0, and the
            // second finds 1 and is attached. The third finds 2 and returns here, keeping Path
            // [project, panel, reader] and getting no locate relation.
            if (pacBagList.Count > 1)
            {
                return;
            }

            // With a panel, Path becomes [project, panel, door, reader]; without one, [project,
            // reader] becomes [project, reader, door].
            child?.Path.Insert(2, secondChild.Id ?? string.Empty);

            // entityExist is still true only for the reader that created the door.
            if (entityExist)
            {
                AddRelationshipAboveChildren(initTime, siteDesignerData, secondChild.Id, child?.Id, "locates:door");
            }
            else
            {
                AddRelationshipAboveChildren(initTime, siteDesignerData, secondChild.Id, child?.Id, "locates:multi-door");
            }
            
        }
        #endregion

        #region Camera Lens Count According To Camera Type Direction
        /// <summary>
        /// Adds one lens row and a "component-of:lens-ab" relation for the lens slot given by
        /// count, both under the device's Path. Nothing is added when the text after the slot id's
        /// last ':' does not parse as a number.
        /// </summary>
        private void CameraLensPropertyChange(DateTime initTime, SiteDesignerData siteDesignerData, AxisCamera axisCamera, Child child, int count)
        {


            // -1 means the last ":"-separated part of the id did not parse; 0 and positive values
            // are used as the lens ProductId.
            var inputNumber = FindTheRightNumber(axisCamera, count);

            if (inputNumber > -1)
            {
                var childSecondProperties = new Child();

                var childForSecondProperties11Id = $"urn:uuid:{Guid.NewGuid()}";

                childSecondProperties.Properties = new PelteDex.CommonFunctions.SiteDesigner.Properties();
                childSecondProperties.Properties.Accessory = null;
                childSecondProperties.Properties.Camera = null;
                childSecondProperties.Properties.RadarDetector = null;
                childSecondProperties.Properties.Speaker = null;
                childSecondProperties.Properties.MainUnit = null;
                childSecondProperties.Properties.SensorUnit = null;
                childSecondProperties.Properties.PeopleCounter = null;
                childSecondProperties.Properties.PAC = null;
                childSecondProperties.Properties.Encoder = null;
                childSecondProperties.Properties.Decoder = null;
                childSecondProperties.Properties.Environment = null;
                // Slot 0 gets a lens with the default SensorIndex; slots 1 to 4 get SensorIndex 0
                // to 3.
                if (count == 0)
                {
                    childSecondProperties.Properties.Lens = new PelteDex.CommonFunctions.SiteDesigner.Lens();
                }
                else
                {
                    childSecondProperties.Properties.Lens = new PelteDex.CommonFunctions.SiteDesigner.Lens
                    {
                        SensorIndex = count - 1
                    };
                }
                childSecondProperties.Type = "child-product";
                childSecondProperties.ProductId = inputNumber;
                childSecondProperties.Id = $"{childForSecondProperties11Id}";
                childSecondProperties.EntityVersion = 13;
                // Path is [project, device Id, lens Id]; the device Id already carries the
                // "urn:uuid:" prefix.
                childSecondProperties.Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    $"{child.Id}",
                    $"{childForSecondProperties11Id}"
                };
                childSecondProperties.UpdatedDate = new DateTimeOffset(initTime);
                childSecondProperties.CreationDate = new DateTimeOffset(initTime);
                childSecondProperties.Name = "";
                childSecondProperties.Description = "";
                childSecondProperties.Notes = "";
                childSecondProperties.Quantity = 1;

                // The lens row is added before its relation, so it comes first in Children.
                siteDesignerData.Children.Add(childSecondProperties);

                #region AddRelationship for Second Properties

                // Relation rows carry ParentId and ChildId and have no Properties; their own Id is
                // the last Path segment.
                var cableRelation = new Child();

                var relationChildForSecondProperties11Id = $"urn:uuid:{Guid.NewGuid()}";

                cableRelation.Properties = null;
                cableRelation.ParentId = $"{child.Id}";
                cableRelation.ChildId = $"{childForSecondProperties11Id}";
                cableRelation.Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    $"{child.Id}",
                    $"{relationChildForSecondProperties11Id}"
                };
                cableRelation.RelationType = "component-of:lens-ab";
                cableRelation.Type = "child-relationship";
                cableRelation.Id = $"{relationChildForSecondProperties11Id}";
                cableRelation.EntityVersion = 13;
                cableRelation.UpdatedDate = new DateTimeOffset(initTime);
                cableRelation.CreationDate = new DateTimeOffset(initTime);

                siteDesignerData.Children.Add(cableRelation);
                #endregion
            }
        }
        #endregion

        #region Placement Row
        /// <summary>
        /// Adds a placement row with ProductId PlacementPIA and an empty Environment table, then a
        /// "component-of:environment" relation from the device to it. Does nothing when
        /// PlacementPIA is 0.
        /// </summary>
        private void AddPlacementProperties(DateTime initTime, SiteDesignerData siteDesignerData, AxisCamera axisCamera, Child child)
        {
            if (axisCamera.PlacementPIA != 0)
            {
                var secondChild = new Child();

                var secondChild1Id = $"urn:uuid:{Guid.NewGuid()}";

                secondChild.Properties = new PelteDex.CommonFunctions.SiteDesigner.Properties();
                secondChild.Properties.Accessory = null;
                secondChild.Properties.Camera = null;
                secondChild.Properties.RadarDetector = null;
                secondChild.Properties.Speaker = null;
                secondChild.Properties.MainUnit = null;
                secondChild.Properties.SensorUnit = null;
                secondChild.Properties.PeopleCounter = null;
                secondChild.Properties.PAC = null;
                secondChild.Properties.Encoder = null;
                secondChild.Properties.Decoder = null;
                secondChild.Properties.Lens = null;
                // The empty Environment table is the only block set; every device block and
                // Accessory are null.
                secondChild.Properties.Environment = new CustomItemPrices();

                secondChild.Type = "child-product";
                secondChild.ProductId = axisCamera.PlacementPIA;
                secondChild.Id = $"{secondChild1Id}";
                secondChild.EntityVersion = 13;
                secondChild.Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    $"{child.Id}",
                    $"{secondChild1Id}"
                };
                secondChild.UpdatedDate = new DateTimeOffset(initTime);
                secondChild.CreationDate = new DateTimeOffset(initTime);
                secondChild.Name = "";
                secondChild.Description = "";
                secondChild.Notes = "";
                secondChild.Quantity = 1;

                siteDesignerData.Children.Add(secondChild);

                #region AddRelationship for Second Properties

                // The relation Path places it under the device, with the device as ParentId and
                // the placement row as ChildId.
                var secondCableRelation = new Child();

                var secondrelationChildForSecondProperties11Id = $"urn:uuid:{Guid.NewGuid()}";

                secondCableRelation.Properties = null;
                secondCableRelation.ParentId = $"{child.Id}";
                secondCableRelation.ChildId = $"{secondChild1Id}";
                secondCableRelation.Path = new List<string>
                {
                    $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                    $"{child.Id}",
                    $"{secondrelationChildForSecondProperties11Id}"
                };
                secondCableRelation.RelationType = "component-of:environment";
                secondCableRelation.Type = "child-relationship";
                secondCableRelation.Id = $"{secondrelationChildForSecondProperties11Id}";
                secondCableRelation.EntityVersion = 13;
                secondCableRelation.UpdatedDate = new DateTimeOffset(initTime);
                secondCableRelation.CreationDate = new DateTimeOffset(initTime);

                siteDesignerData.Children.Add(secondCableRelation);
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Adds an accessory row with the given ProductId under the device and returns it so the
        /// caller can relate it. Its Accessory is a new object without a category, so these rows
        /// are not taken for pac-bags.
        /// </summary>
        private Child AddPiaChild(string id, DateTime initTime, SiteDesignerData siteDesignerData, Child child, long? value)
        {
            var secondChildExtra = new Child();

            var secondChildExtra1Id = $"urn:uuid:{Guid.NewGuid()}";

            secondChildExtra.Properties = new PelteDex.CommonFunctions.SiteDesigner.Properties();
            // Accessory is the only block left non-null on these rows.
            secondChildExtra.Properties.Accessory = new Accessory();
            secondChildExtra.Properties.Camera = null;
            secondChildExtra.Properties.RadarDetector = null;
            secondChildExtra.Properties.Speaker = null;
            secondChildExtra.Properties.MainUnit = null;
            secondChildExtra.Properties.SensorUnit = null;
            secondChildExtra.Properties.Decoder = null;
            secondChildExtra.Properties.Encoder = null;
            secondChildExtra.Properties.PAC = null;
            secondChildExtra.Properties.PeopleCounter = null;
            secondChildExtra.Properties.Environment = null;
            secondChildExtra.Properties.Lens = null;

            secondChildExtra.Type = "child-product";
            secondChildExtra.ProductId = value;
            secondChildExtra.Id = $"{secondChildExtra1Id}";
            secondChildExtra.EntityVersion = 13;
            secondChildExtra.Path = new List<string>
            {
                $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                $"{child.Id}",
                $"{secondChildExtra1Id}"
            };
            secondChildExtra.UpdatedDate = new DateTimeOffset(initTime);
            secondChildExtra.CreationDate = new DateTimeOffset(initTime);
            secondChildExtra.Name = "";
            secondChildExtra.Description = "";
            secondChildExtra.Notes = "";
            secondChildExtra.Quantity = 1;
            // UniqueSoftwareId is the caller's readable key, while Id is a new Guid.
            secondChildExtra.UniqueSoftwareId = id;

            siteDesignerData.Children.Add(secondChildExtra);

            return secondChildExtra;
        }

        #region AddRelationshipToChild - FirstRelationship
        /// <summary>
        /// Adds a relation row from the parent entry to secondChildId, placed under the parent in
        /// Path as [project, parent Id, relation Id].
        /// </summary>
        private void AddRelationshipToChild(DateTime initTime, SiteDesignerData siteDesignerData, Child parent, string secondChildId, string relationType)
        {
            var secondCableRelationExtra = new Child();

            var relationChildForSecondProperties11idExtra = $"urn:uuid:{Guid.NewGuid()}";

            secondCableRelationExtra.Properties = null;
            secondCableRelationExtra.ParentId = $"{parent.Id}";
            secondCableRelationExtra.ChildId = secondChildId;
            secondCableRelationExtra.Path = new List<string>
            {
                $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                $"{parent.Id}",
                $"{relationChildForSecondProperties11idExtra}"
            };
            secondCableRelationExtra.RelationType = relationType;
            secondCableRelationExtra.Type = "child-relationship";
            secondCableRelationExtra.Id = $"{relationChildForSecondProperties11idExtra}";
            secondCableRelationExtra.EntityVersion = 13;
            secondCableRelationExtra.UpdatedDate = new DateTimeOffset(initTime);
            secondCableRelationExtra.CreationDate = new DateTimeOffset(initTime);

            siteDesignerData.Children.Add(secondCableRelationExtra);

        }
        #endregion

        #region AddRelationshipToChild
        /// <summary>
        /// Same relation row as AddRelationshipToChild, but the parent is given as an Id string, so
        /// it can be any Path segment, such as a panel or door Id.
        /// </summary>
        private void AddRelationshipAboveChildren(DateTime initTime, SiteDesignerData siteDesignerData, string parent, string secondChildId, string relationType)
        {
            var secondCableRelationExtra = new Child();

            var relationChildForSecondProperties11idExtra = $"urn:uuid:{Guid.NewGuid()}";

            secondCableRelationExtra.Properties = null;
            secondCableRelationExtra.ParentId = parent;
            secondCableRelationExtra.ChildId = $"{secondChildId}";
            secondCableRelationExtra.Path = new List<string>
            {
                $"urn:uuid:{_doc.Document.ProjectInformation.UniqueId}",
                parent,
                $"{relationChildForSecondProperties11idExtra}"
            };
            secondCableRelationExtra.RelationType = relationType;
            secondCableRelationExtra.Type = "child-relationship";
            secondCableRelationExtra.Id = $"{relationChildForSecondProperties11idExtra}";
            secondCableRelationExtra.EntityVersion = 13;
            secondCableRelationExtra.UpdatedDate = new DateTimeOffset(initTime);
            secondCableRelationExtra.CreationDate = new DateTimeOffset(initTime);

            siteDesignerData.Children.Add(secondCableRelationExtra);

        }
        #endregion



        #region Message box registry handlers
        /// <summary>
        /// Writes the box state back to the registry location set in Execute.
        /// </summary>
        private void CitypeNotpay_Closed(object sender, XtraMessageBoxClosedArgs e)
        {
            e.SaveToRegistry();
        }
        /// <summary>
        /// Restores the box state from that registry location before the box is shown.
        /// </summary>
        private void CitypeNotpay_Load(object sender, XtraMessageBoxLoadArgs e)
        {
            e.RestoreFromRegistry();
        }
        #endregion
        #region Lens ID Change
        /// <summary>
        /// Picks the lens id for the given slot, takes the text after its last ':', trims it and
        /// parses it as a long. Returns -1 for an unknown slot or text that does not parse.
        /// Example: "abc: 1234" gives 1234, "abc:12a" gives -1, and an id with no ':' is parsed
        /// whole. The caller checks first that the id is not null or empty.
        /// </summary>
        private long FindTheRightNumber(AxisCamera axisCamera, int number)
        {
            long extractedNumber = -1;

            var camLens = string.Empty;

            switch (number)
            {
                case 0:
                    // Split returns at least one part, so LastOrDefault does not return null here.
                    camLens = axisCamera.LensID.Split(':').LastOrDefault().Trim();
                    break;

                case 1:
                    camLens = axisCamera.LensID1.Split(':').LastOrDefault().Trim();
                    break;

                case 2:
                    camLens = axisCamera.LensID2.Split(':').LastOrDefault().Trim();
                    break;

                case 3:
                    camLens = axisCamera.LensID3.Split(':').LastOrDefault().Trim();
                    break;

                case 4:
                    camLens = axisCamera.LensID4.Split(':').LastOrDefault().Trim();
                    break;

                default:
                    return -1;
            }

            // TryParse accepts a leading sign, so "-5" parses, but the caller's > -1 test drops
            // it.
            if (long.TryParse(camLens, out extractedNumber))
            {
                return extractedNumber;
            }
            else
            {
                return -1;
            }
        }
        #endregion

        #region MEP Hub For Peoplecounter
        /// <summary>
        /// Clears Environment and Accessory only; the people-counter block is left as the Child's
        /// Properties hold it.
        /// </summary>
        private static void UnitTypePeopleCounter(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            child.Properties.Environment = null;
            child.Properties.Accessory = null;
            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion

        #region Encoder File
        /// <summary>
        /// Writes fixed values into the existing encoder filter (one channel, no blade, no two-way
        /// audio) and clears Environment and Accessory.
        /// </summary>
        private static void UnitTypeEncoder(string initialFakeGuid, AxisCamera axisCamera, Child child)
        {
            child.Properties.Encoder.Filter.Blade = false;
            child.Properties.Encoder.Filter.Channels = 1;
            child.Properties.Encoder.Filter.TwoWayAudio = false;
            child.Properties.Encoder.Filter.IsChannelsActive = false;
            child.Properties.Environment = null;
            child.Properties.Accessory = null;

            var fov = axisCamera.FOV.FirstOrDefault();
        }
        #endregion
    }
}
