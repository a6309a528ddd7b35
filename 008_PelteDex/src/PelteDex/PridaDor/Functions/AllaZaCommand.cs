/*
 * Builds a SiteDesignerData profile from the visible devices of the active Revit model and writes
 * it to a JSON file. Execute asks the user to confirm and to pick a file, stores the active
 * UIDocument in _doc, and hands over to MakeSiteDesignerData. That method maps each element's
 * System Classification to a profile id and turns each element with a nonzero PIAID into a product
 * child, plus lens, placement and accessory children tied to it by relation children.
 * ExcludeScenePlans then regroups the door-entry children under their door controllers, and fixed
 * scenario, phase and plan period children end the list. Every helper reads project information
 * through _doc, so _doc must be set before MakeSiteDesignerData runs.
 */
namespace PelteDex.PridaDor.Functions
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Dynamic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;

    using PelteDex.Api;
    using PelteDex.CommonFunctions;
    using PelteDex.CommonFunctions.AXClassManipulation;
    using PelteDex.CommonFunctions.SiteDesigner;
    using PelteDex.Classes.RevitExtensions;
    using log4net;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using DevExpress.XtraEditors;
    using Newtonsoft.Json.Linq;

    using Application = Autodesk.Revit.ApplicationServices.Application;
    using ElectricalSystem = Autodesk.Revit.DB.Electrical.ElectricalSystem;
    using Element = Autodesk.Revit.DB.Element;

    /// <summary>
    /// Exports the devices of the model to a site designer profile.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Regeneration(RegenerationOption.Manual)]
    public partial class AllaZaCommand : IExternalCommand
    {
        /// <summary>
        /// Revit document
        /// </summary>
        public UIDocument _doc = null;

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="commandData">Command data</param>
        /// <param name="message">Message</param>
        /// <param name="elements">Elements</param>
        /// <returns>Result</returns>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("[AllaZaCommand.Execute] Started");
            // The telemetry name is the declaring type's full name and the method name joined by a
            // dot. The null-conditional calls turn a missing reflection result into an empty part
            // instead of an exception.
            TelemetryReporter.TrackEvent("[AllaZaCommand.Execute] Started", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);
            HelperFunctions.SetDefaultAxisSkin(false);

            // Before anything is done, show a warning telling the user that this command might take an extended
            // period to complete.
            {
                // The box offers only OK and Cancel and hides the do-not-show-again check box, so
                // the question comes up on every run. HTML is off, so any tags in the text show
                // literally.
                XtraMessageBoxArgs args = new XtraMessageBoxArgs
                {
                    Caption = "Site Documentation",
                    Text = "This command might take an extended period to complete." + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + "Do you want to continue?",
                    AllowHtmlText = DevExpress.Utils.DefaultBoolean.False,
                    Icon = System.Drawing.SystemIcons.Asterisk,
                    Buttons = new[] { System.Windows.Forms.DialogResult.OK, System.Windows.Forms.DialogResult.Cancel },
                    DoNotShowAgainCheckBoxVisible = false
                };

                // SmartTextWrap is a static XtraMessageBox setting. It is switched on only around
                // this Show call and set to false as soon as the call returns.
                XtraMessageBox.SmartTextWrap = true;

                // The registry location for the box state is Global.registryPath with the text
                // RegistrySubKey removed. The guard below keeps RegistryPath from ever being
                // assigned null.
                string regKey = Global.registryPath.Replace("RegistrySubKey", string.Empty);

                if (regKey is null)
                {
                    regKey = string.Empty;
                }

                // RegistryPath and RegistryKey together name the place where Wnd_Load reads the
                // box state and Wnd_Closed writes it back, so both handlers share this one
                // location.
                args.RegistryPath = regKey;
                args.RegistryKey = "SiteDesignerDialogKey";
                // Only the font family changes to Verdana. The size and style are copied from the
                // appearance font the box already has.
                args.Appearance.Font = new System.Drawing.Font("Verdana", args.Appearance.Font.Size, args.Appearance.Font.Style);
                // The handlers are attached before Show, because Show raises Load while it opens
                // the box and Closed when the box is dismissed.
                args.Load += this.Wnd_Load;
                args.Closed += this.Wnd_Closed;
                var result = XtraMessageBox.Show(args);
                XtraMessageBox.SmartTextWrap = false;
                // Cancel ends the command with Result.Cancelled before _doc is set or the file
                // dialog opens. Any other result goes on to the export.
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return Result.Cancelled;
                }
            }

            // _doc must be assigned here, before MakeSiteDesignerData. That method and every
            // helper it calls build Ids and Path entries from _doc.Document.ProjectInformation
            // rather than from the uiDocument argument.
            _doc = commandData.Application.ActiveUIDocument;
            View av = commandData.Application.ActiveUIDocument.Document.ActiveView as View;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // The dialog only filters on the .sitedesigner extension. The chosen path is passed as
            // it is to ToJson below.
            System.Windows.Forms.SaveFileDialog sv = new System.Windows.Forms.SaveFileDialog()
            {
                Filter = "SiteDesigner Profiles|*.sitedesigner",
                Title = "Choose a file location to save your JSON configuration file for Site Designer.",
            };
            // If the user leaves the save dialog without OK, nothing is built or written, yet the
            // command still returns Result.Succeeded.
            if (sv.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The whole profile is built in memory first and written once, with
                // JsonFormat.Pretty, to the chosen file. The command's ReadOnly transaction mode
                // means the model itself is only read.
                var sd = MakeSiteDesignerData(_doc);
                sd.ToJson(sv.FileName, JsonFormat.Pretty);
            }

            stopwatch.Stop();

            return Result.Succeeded;
        }

        /// <summary>
        /// Make site designer file.
        /// </summary>
        /// <param name="uiDocument">Ui document</param>
        /// <returns>Site designer data</returns>
        private SiteDesignerData MakeSiteDesignerData(UIDocument uiDocument)
        {
            // The profile is built in a fixed order: project header, one product child per
            // exported element with its lenses, placement, accessories and relations, the
            // door-entry regrouping, one scenario per profile id, and last the phase, flow item
            // and plan period children. Every timestamp uses the single datetimenow taken below,
            // so all entities share one creation and update time.
            SiteDesignerData sd = new SiteDesignerData();

            DateTime datetimenow = DateTime.Now;
            List<Element> elements = new List<Element>();
            // Maps a classification label to a profile id. The comparer ignores case, so a model
            // value "instrumentation" resolves to the fixed Instrumentation entry instead of
            // getting a new id. The three fixed entries are added first, and FixCategory appends
            // the rest.
            Dictionary<string, string> dataOutput = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // The doubled braces in the interpolated string produce literal braces, so each id is
            // a new GUID wrapped in braces, and ids differ on every export.
            var profileId = $"{{{Guid.NewGuid()}}}";
            dataOutput.Add("Sample Vendor Co", profileId);
            var instrumentationId = $"{{{Guid.NewGuid()}}}";
            dataOutput.Add("Instrumentation", instrumentationId);
            var skydivingID = $"{{{Guid.NewGuid()}}}";
            dataOutput.Add("Skydiving", skydivingID);
            // eventId is not put in dataOutput. It becomes the Schedule of every scenario's
            // TriggeredRecording and the Id of the Day coverage flow item added at the end, which
            // ties the two together.
            var eventId = $"{{{Guid.NewGuid()}}}";

            var userDefinedCategories = new List<BuiltInCategory>
            {
                (BuiltInCategory)(-2008079), // PridaDor
                (BuiltInCategory)(-2001040), // Camera Tags
            };

            // Only visible elements of these two categories are taken. An element that is not a
            // FamilyInstance reaches IsZenneRia as null.
            elements = uiDocument.Document.GetElements(userDefinedCategories, isOnlyVisible: true)
                                .Where(el => AxisCamera.IsZenneRia(el as FamilyInstance)).ToList();
            // FixCategory must run before the element loop. It adds a profile id for every
            // classification found on these elements, and the loop looks up each element's label
            // in this same dictionary. Its bool result is discarded.
            _ = this.FixCategory(elements, ref dataOutput);
            // These header values are fixed constants. The EntityVersion value set on the project
            // is repeated on every child created below.
            sd.FileVersion = 1;
            sd.FileType = "SiteDesignerProfile";
            sd.Application = "Sample Vendor Site Documentation";
            Project theProject = new Project();
            sd.Project = theProject;
            sd.Project.Archived = false;
            // DefaultProfile points at profileId, which is also the owner of any element whose
            // classification resolves to the default label.
            sd.Project.DefaultProfile = profileId;
            sd.Project.CreationDate = new DateTimeOffset(datetimenow);
            sd.Project.UpdatedDate = new DateTimeOffset(datetimenow);
            sd.Project.InstallationPiaLocationId = 230;
            // Project.Id, the project's Path entry and the first Path entry of every child are all
            // built from the same ProjectInformation UniqueId string, so each child's Path starts
            // with the project's Id.
            sd.Project.Id = "{" + _doc.Document.ProjectInformation.UniqueId.ToString();
            sd.Project.Name = _doc.Document.ProjectInformation.Name;
            sd.Project.Type = "SiteDesignerProject";
            sd.Project.Path = new List<string>();
            sd.Project.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
            sd.Project.UniqueSoftwareId = _doc.Document.ProjectInformation.UniqueId.ToString();
            sd.Project.Notes = "Exported from Revit Sample Vendor Addin";
            sd.Project.EntityVersion = 13;
            sd.Project.State = "www.sample-vendor.example/on";
            sd.Project.PowerCalcMethod = "www.sample-vendor.example/calc";
            // Only METRIC and IMPERIAL are mapped. Any other DisplayUnit value leaves UnitSystem
            // as the Project constructor set it.
            switch (_doc.Document.DisplayUnitSystem)
            {
                case DisplayUnit.METRIC:
                    sd.Project.UnitSystem = "Metric";
                    break;
                case DisplayUnit.IMPERIAL:
                    sd.Project.UnitSystem = "AmericanCustomary";
                    break;
            }

            // Project.Children receives only the Id of each exported product. Lens, placement,
            // accessory, relation and system children are added to sd.Children alone.
            sd.Project.Children = new List<string>();

            // Each element goes through three steps: resolve its owner profile id, skip it when
            // PIAID is zero, and otherwise add its product child, followed by any lens, placement
            // and accessory children, each with a relation back to the product.
            foreach (Element el in elements)
            {
                // owner starts at the default profile. GetSystemClassification falls back to the
                // same default label that FixCategory uses, and FixCategory already saw these
                // elements, so every label is found. Example: "skydiving" matches the "Skydiving"
                // key case-insensitively and gives skydivingID.
                string owner = profileId;

                var instance = new AxisCamera(el);

                string label = this.GetSystemClassification(el);
                if (dataOutput.ContainsKey(label))
                {
                    string value = string.Empty;
                    if (dataOutput.TryGetValue(label, out value))
                    {
                        owner = value;
                    }
                }

                // An element whose PIAID is zero produces nothing, not even a Project.Children
                // entry, even though FixCategory may already have created a profile id for its
                // classification.
                if (instance.PIAID != 0)
                {
                    // The product Id is the element UniqueId with an opening brace in front. It is
                    // the same string added to Project.Children here and used as the second Path
                    // entry below, so the project list and the child match.
                    sd.Project.Children.Add("{" + el.UniqueId.ToString());
                    Child child = new Child();
                    child.CreationDate = new DateTimeOffset(datetimenow);
                    child.Type = "Products.Product";
                    child.EntityVersion = 13;
                    child.Id = "{" + el.UniqueId.ToString();
                    child.UniqueSoftwareId = el.UniqueId.ToString();
                    // A product's Path is the project id followed by its own Id. Lens, placement,
                    // accessory and relation children hung under it copy this Id as their second
                    // entry and add their own id as a third.
                    child.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                    child.Path.Add("{" + el.UniqueId.ToString());
                    child.UpdatedDate = new DateTimeOffset(datetimenow);

                    // The family name is the fallback when neither the name parameter nor the
                    // number parameter holds any text.
                    string tempName = instance.FamilySymbol.FamilyName;
                    string tempNameParameter = string.Empty;
                    string tempNumberParameter = string.Empty;
                    // A parameter that exists but has no string value counts as empty through the
                    // ?? fallback, so it never makes the name "null".
                    var nameParameter = instance.FamilyInstance.GetNameParameter();
                    if (nameParameter != null)
                    {
                        tempNameParameter = nameParameter.AsString() ?? string.Empty;
                    }

                    var numberParameter = instance.FamilyInstance.GetNumberParameter();
                    if (numberParameter != null)
                    {
                        tempNumberParameter = numberParameter?.AsString() ?? string.Empty;
                    }

                    // Example: name "Lobby" with an empty number gives "Lobby"; an empty name with
                    // number "12" gives "12"; both set give "Lobby - 12"; both empty keep the
                    // family name.
                    if (!string.IsNullOrEmpty(tempNameParameter) || !string.IsNullOrEmpty(tempNumberParameter))
                    {
                        if (!string.IsNullOrEmpty(tempNameParameter) && string.IsNullOrEmpty(tempNumberParameter))
                        {
                            tempName = tempNameParameter ?? string.Empty;
                        }
                        else if (string.IsNullOrEmpty(tempNameParameter) && !string.IsNullOrEmpty(tempNumberParameter))
                        {
                            tempName = tempNumberParameter ?? string.Empty;
                        }
                        else
                        {
                            tempName = tempNameParameter + " - " + tempNumberParameter; // Required in the format "Name - Number"
                        }
                    }

                    child.Name = tempName;
                    child.Description = string.Empty;
                    child.Notes = string.Empty;

                    // We want it to be 1 as we might have 2 cameras in same location
                    child.ProductId = instance.PIAID;
                    child.Quantity = 1;

                    // units picks the property block the child keeps in
                    // SaveProductCategoryToChild, and decides whether card reader accessories
                    // follow.
                    var units = instance.UnitType;

                    // A generic-category product whose type name contains "void" in any letter
                    // case is exported with PAC properties, whatever its unit type. All other
                    // products, generic or not, go through the per-unit switch.
                    if (instance.GenericProductCategory)
                    {
                        if (instance.FamilySymbol.Name.ToLower().Contains("void"))
                        {
                            ExportPACProperties(owner, instance, child);
                            child.Properties.Camera = null;
                            child.Properties.Speaker = null;
                            child.Properties.RadarDetector = null;
                            child.Properties.PeopleCounter = null;
                            child.Properties.Encoder = null;
                            child.Properties.Decoder = null;
                        }
                        else
                        {
                            SaveProductCategoryToChild(owner, instance, child, units);
                        }
                    }
                    else
                    {
                        SaveProductCategoryToChild(owner, instance, child, units);
                    }

                    // The product is added before its lenses, placement and accessories, so in
                    // sd.Children each product is followed by the entities that hang from it,
                    // until ExcludeScenePlans moves the door-entry ones.
                    sd.Children.Add(child);

                    // Card readers get an extra CreateReadersAccessories call that receives the
                    // same timestamp, the profile and the product child just added.
                    if (units == UnitType.CardReader)
                    {
                        this.CreateReadersAccessories(datetimenow, sd, instance, child);
                    }

                    // The five lens slots are checked alike. A slot is passed on only when its
                    // option has a value and its id contains "CONP" (case-sensitive), and
                    // CreateCompatibleLense still drops it unless the text after the last colon is
                    // a number of zero or more.
                    if (instance.LensOption.HasValue && !string.IsNullOrEmpty(instance.LensID) && instance.LensID.Contains("CONP"))
                    {
                        this.CreateCompatibleLense(datetimenow, sd, instance, child, 0);
                    }

                    if (instance.LensOption1.HasValue && !string.IsNullOrEmpty(instance.LensID1) && instance.LensID1.Contains("CONP"))
                    {
                        this.CreateCompatibleLense(datetimenow, sd, instance, child, 1);
                    }

                    if (instance.LensOption2.HasValue && !string.IsNullOrEmpty(instance.LensID2) && instance.LensID2.Contains("CONP"))
                    {
                        this.CreateCompatibleLense(datetimenow, sd, instance, child, 2);
                    }

                    if (instance.LensOption3.HasValue && !string.IsNullOrEmpty(instance.LensID3) && instance.LensID3.Contains("CONP"))
                    {
                        this.CreateCompatibleLense(datetimenow, sd, instance, child, 3);
                    }

                    if (instance.LensOption4.HasValue && !string.IsNullOrEmpty(instance.LensID4) && instance.LensID4.Contains("CONP"))
                    {
                        this.CreateCompatibleLense(datetimenow, sd, instance, child, 4);
                    }

                    // For this and the four accessory ids below, zero means none, so no child or
                    // relation is made for that slot.
                    if (instance.PlacementPIA != 0)
                    {
                        this.CreatePlacement(datetimenow, sd, instance, child);
                    }

                    if (instance.MountingTypePIA != 0)
                    {
                        // The accessory's UniqueSoftwareId is the product's UniqueSoftwareId plus
                        // a suffix, so "abc" becomes "abcMT". AddRelation then links the product
                        // to the new child's generated Id under the given relation type.
                        Child mountingTypeChild = this.MakeSystemDefinedChild(child.UniqueSoftwareId + "MT", datetimenow, sd, child, instance.MountingTypePIA);
                        this.AddRelation(datetimenow, sd, child, mountingTypeChild.Id, "UsedMountingType");
                    }

                    if (instance.HousingAccessoriesTypePIA != 0)
                    {
                        Child housingAccessoriesTypeChild = this.MakeSystemDefinedChild(child.UniqueSoftwareId + "HAT", datetimenow, sd, child, instance.HousingAccessoriesTypePIA);
                        this.AddRelation(datetimenow, sd, child, housingAccessoriesTypeChild.Id, "UsedHousingAccessory");
                    }

                    if (instance.MountingAccessoriesTypePIA != 0)
                    {
                        Child mountingAccessoriesTypeChild = this.MakeSystemDefinedChild(child.UniqueSoftwareId + "MAT", datetimenow, sd, child, instance.MountingAccessoriesTypePIA);
                        this.AddRelation(datetimenow, sd, child, mountingAccessoriesTypeChild.Id, "UsedMountingAccessory");
                    }

                    if (instance.AccessoriesTypePIA != 0)
                    {
                        Child accessoriesTypeChild = this.MakeSystemDefinedChild(child.UniqueSoftwareId + "AT", datetimenow, sd, child, instance.AccessoriesTypePIA);
                        this.AddRelation(datetimenow, sd, child, accessoriesTypeChild.Id, "UsedAccessory");
                    }
                }
            }

            // Reorders the door-entry part of the tree. Door controllers, doors,
            // "UsedDoorController" relations, "Door entry" accessories and every relation whose
            // type contains "UsedAccessory" and that targets one of those accessories are all
            // pulled out of sd.Children. Then each controller is appended again, followed by the
            // entries whose Path holds its Id. An entry that sits under no door controller is not
            // put back. Other "UsedAccessory" relations, such as those made for a product's
            // AccessoriesTypePIA, stay where they are.
            this.ExcludeScenePlans(sd);

            // The three fixed scenarios are added in this order: default, Instrumentation,
            // Skydiving. Each gets its own id and label and the shared eventId as schedule.
            this.CreateOtherEntities(datetimenow, profileId, eventId, sd, "Sample Vendor Co");
            this.CreateInstrumentationEntities(datetimenow, instrumentationId, eventId, sd, "Instrumentation");
            this.CreateSkydivingEntities(datetimenow, skydivingID, eventId, sd, "Skydiving");

            // Skip(3) passes over the first three entries enumerated, so only classifications
            // added by FixCategory get a scenario here, provided enumeration keeps insertion
            // order. Each key becomes the scenario's Name and each value its Id.
            foreach (var elementFromData in dataOutput.Skip(3))
            {
                this.CreateOtherEntities(datetimenow, elementFromData.Value, eventId, sd, elementFromData.Key);
            }

            // System Defined
            string phaseId = $"{{{Guid.NewGuid()}}}";
            {
                // The phase gets empty price objects, an empty header and footer and a zero margin
                // instead of the values left by the constructor, and Properties is removed.
                Child pc = new Child(); // phase child
                pc.Properties = null;
                pc.PricesByPartNumber = new CustomItemPrices();
                pc.CustomItemPrices = new CustomItemPrices();
                pc.Header = string.Empty;
                pc.Footer = string.Empty;
                pc.MsrpToQuoteMargin = 0;
                pc.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                pc.Path.Add(phaseId);
                pc.Type = "Base.System.Phase";
                pc.CreationDate = new DateTimeOffset(datetimenow);
                pc.UpdatedDate = new DateTimeOffset(datetimenow);
                pc.EntityVersion = 13;
                pc.Id = phaseId;
                sd.Children.Add(pc);
                // datenowstring holds a fresh braced GUID. It serves as the Adhoc Id and as the
                // middle Path entry of the plan period.
                string datenowstring = $"{{{Guid.NewGuid()}}}";
                Child adhoc = new Child();
                adhoc.Properties = null;
                adhoc.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                adhoc.Path.Add(datenowstring);
                adhoc.Name = "Adhoc";
                // Adhoc and Day coverage both use their Name as UniqueSoftwareId. Only Day
                // coverage is marked SystemDefined.
                adhoc.UniqueSoftwareId = adhoc.Name;
                adhoc.SystemDefined = false;
                adhoc.Locked = false;
                adhoc.CreationDate = new DateTimeOffset(datetimenow);
                adhoc.UpdatedDate = new DateTimeOffset(datetimenow);
                adhoc.EntityVersion = 13;
                adhoc.Id = datenowstring;
                adhoc.Type = "Base.System.ProfileFlowItem";
                sd.Children.Add(adhoc);
                {
                    Child planPeriod = new Child();
                    planPeriod.Properties = null;

                    {
                        string planperiodid = $"{{{Guid.NewGuid()}}}";
                        planPeriod.Type = "Base.System.PlanPeriod";
                        planPeriod.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                        planPeriod.Path.Add(datenowstring);
                        planPeriod.Path.Add(planperiodid);
                        // Start, End and Days are fixed constants, identical on every export and
                        // unrelated to datetimenow.
                        planPeriod.Start = "2018-01-01";
                        planPeriod.End = "2018-12-31T23:59:59.9999999";
                        planPeriod.Days = 124;
                        planPeriod.Locked = false;
                        planPeriod.CreationDate = new DateTimeOffset(datetimenow);
                        planPeriod.UpdatedDate = new DateTimeOffset(datetimenow);
                        planPeriod.EntityVersion = 13;
                        planPeriod.Id = planperiodid;
                        sd.Children.Add(planPeriod);
                        Child daysAndHours = new Child();
                        daysAndHours.Properties = null;
                        daysAndHours.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                        daysAndHours.Path.Add(eventId);
                        daysAndHours.Name = "Day coverage";
                        daysAndHours.UniqueSoftwareId = daysAndHours.Name;
                        daysAndHours.SystemDefined = true;
                        daysAndHours.Locked = false;
                        daysAndHours.CreationDate = new DateTimeOffset(datetimenow);
                        daysAndHours.UpdatedDate = new DateTimeOffset(datetimenow);
                        daysAndHours.EntityVersion = 13;
                        // Day coverage takes eventId as its Id, the same value every scenario's
                        // TriggeredRecording names as its Schedule.
                        daysAndHours.Id = eventId;
                        daysAndHours.Type = "Base.System.ProfileFlowItem";
                        sd.Children.Add(daysAndHours);
                        Child scheduledHours = new Child();
                        scheduledHours.Properties = null;

                        {
                            string scheduledhoursid = $"{{{Guid.NewGuid()}}}";
                            scheduledHours.Type = "Base.System.PlanPeriod";
                            scheduledHours.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                            scheduledHours.Path.Add(eventId);
                            scheduledHours.Path.Add(scheduledhoursid);
                            scheduledHours.Start = "2018-01-01";
                            scheduledHours.End = "2018-01-01T23:59:59.9999999";
                            scheduledHours.Days = 127;
                            scheduledHours.Locked = false;
                            scheduledHours.CreationDate = new DateTimeOffset(datetimenow);
                            scheduledHours.UpdatedDate = new DateTimeOffset(datetimenow);
                            scheduledHours.EntityVersion = 13;
                            scheduledHours.Id = scheduledhoursid;
                            sd.Children.Add(scheduledHours);
                            // The nested braces only scope the local ids and do not change the
                            // order of insertion: phase, Adhoc, plan period, Day coverage,
                            // scheduled hours. The return sits in the innermost block.
                            return sd;
                        }
                    }
                }
            }
        }

        private void ExcludeScenePlans(SiteDesignerData sd)
        {
            // All five groups are copied with ToList before any removal, so the loops that follow
            // can change sd.Children without changing the groups.
            var parentChild = sd.Children.Where(a => a != null && a.Properties != null && a.Properties.DoorController != null).ToList();

            var doorchild = sd.Children.Where(a => a.Properties != null && a.Properties.Door != null).ToList();

            var doorcontrollerrelations = sd.Children.Where(a => a.RelationType == "UsedDoorController").ToList();

            var doorAccessoryItem = sd.Children.Where(a => a.Properties != null && a.Properties.Accessory != null && a.Properties.Accessory.Category == "Door entry").ToList();

            // An accessory relation is taken only when its type contains "UsedAccessory" and its
            // ChildId is the Id of a door-entry accessory. This query checks against
            // doorAccessoryItem, so that list has to be built first.
            var doorAccessoryRelation = sd.Children.Where(a => a.RelationType != null && a.RelationType.Contains("UsedAccessory") && doorAccessoryItem.Any(d => d.Id == a.ChildId)).ToList();

            foreach (var _child in parentChild)
            {
                sd.Children.Remove(_child);
            }

            foreach (var _child in doorchild)
            {
                sd.Children.Remove(_child);
            }

            foreach (var _child in doorcontrollerrelations)
            {
                sd.Children.Remove(_child);
            }

            foreach (var _child in doorAccessoryItem)
            {
                sd.Children.Remove(_child);
            }

            foreach (var _child in doorAccessoryRelation)
            {
                sd.Children.Remove(_child);
            }

            // Controllers are appended in the order they had in sd.Children. Matching goes by
            // Path, so a door with Path [project, "{c1", "{d1"] follows controller "{c1", and an
            // entry whose Path holds the Ids of two controllers is appended once under each.
            foreach (var child in parentChild)
            {
                sd.Children.Add(child);

                foreach (var item in doorchild.Where(a => a.Path.Contains(child.Id)).ToList())
                {
                    sd.Children.Add(item);
                }

                foreach (var item in doorcontrollerrelations.Where(a => a.Path.Contains(child.Id)).ToList())
                {
                    sd.Children.Add(item);
                }

                foreach (var accessory in doorAccessoryItem.Where(a => a.Path.Contains(child.Id)).ToList())
                {
                    sd.Children.Add(accessory);

                    // Relations are matched on ChildId rather than Path, so each one lands right
                    // after the accessory it points at.
                    foreach (var relation in doorAccessoryRelation.Where(a => a.ChildId == accessory.Id).ToList())
                    {
                        sd.Children.Add(relation);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the common fields for all devices
        /// - Type
        /// - Name
        /// - Units
        /// </summary>
        /// <param name="cameraName">Camera Name</param>
        /// <param name="camera">Instance of camera</param>
        /// <param name="child">Product category child from sitedesigner</param>
        /// <param name="unit">Unit Type</param>
        private static void SaveProductCategoryToChild(string cameraName, AxisCamera camera, Child child, UnitType unit)
        {
            // Each case calls the exporter for the unit and then clears the blocks that do not
            // belong to that unit, leaving one device block. cameraName receives the owner profile
            // id. A unit type with no case leaves child.Properties untouched. Every case needs
            // child.Properties to be non-null already.
            switch (unit)
            {
                case UnitType.Camera:
                    ExportCameraProperties(cameraName, camera, child);
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;
                case UnitType.Speaker:
                    ExportSpeakerProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;
                case UnitType.RadarDetector:
                    ExportRadarProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;
                // Alerter calls no exporter. It only clears the other blocks and sets an empty
                // Alerter.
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
                // The Accessory with Category "Door entry" is what ExcludeScenePlans filters on
                // when it collects door accessories.
                case UnitType.CardReader:
                    ExportCardReaderProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.PAC = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    child.Properties.Accessory = new Accessory
                    {
                        Category = "Door entry",
                    };
                    break;
                // PAC is filled by the exporter and then cleared, and an empty DoorController is
                // set. That DoorController block is how ExcludeScenePlans finds controllers.
                case UnitType.DoorController:
                    ExportPACProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.PAC = null;
                    child.Properties.Lens = null;
                    child.Properties.DoorController = new DoorController();
                    break;
                // Relays and network readers keep the PAC block that ExportPACProperties filled.
                case UnitType.NetworkIORelay:
                case UnitType.NetworkReaders:
                    ExportPACProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;
                case UnitType.PeopleCounter:
                    ExportPeopleCounterProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.Encoder = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;
                case UnitType.VideoEncodeer:
                    ExportEncoderProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Decoder = null;
                    child.Properties.Lens = null;
                    break;
                case UnitType.VideoDecoder:
                    ExportDecoderProperties(cameraName, camera, child);
                    child.Properties.Camera = null;
                    child.Properties.Speaker = null;
                    child.Properties.RadarDetector = null;
                    child.Properties.PAC = null;
                    child.Properties.PeopleCounter = null;
                    child.Properties.Encoder = null;
                    child.Properties.Lens = null;
                    break;
                // Main and sensor units also drop Environment and Accessory, which the Camera,
                // Speaker and RadarDetector cases keep.
                case UnitType.MainUnit:
                    ExportMainUnitProperties(cameraName, camera, child);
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
                    ExportSensorUnitProperties(cameraName, camera, child);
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

        /// <summary>
        /// Get system classification
        /// </summary>
        /// <param name="el">Element</param>
        /// <returns>System classification</returns>
        private string GetSystemClassification(Element el)
        {
            // Returns the text of the element's "System Classification" parameter. If the
            // parameter is missing, or its value is null or empty, it returns the default profile
            // label, the same fallback FixCategory uses, so both agree on every element's key.
            string returnlabel = "Sample Vendor Co";
            Parameter para = el.LookupParameter("System Classification");
            if (para != null)
            {
                string answer = para.AsString();
                if (string.IsNullOrEmpty(answer))
                {
                    answer = "Sample Vendor Co";
                }

                return answer;
            }

            return returnlabel;
        }

        /// <summary>
        /// Fix category
        /// </summary>
        /// <param name="elements">List of elements</param>
        /// <param name="categorys">Categories</param>
        /// <returns>True if added</returns>
        private bool FixCategory(List<Element> elements, ref Dictionary<string, string> categorys)
        {
            // Adds a braced GUID for each classification not yet in categorys. Returns true when
            // any element has the parameter, even if nothing new was added. Example: the values
            // "Roof", "roof" and "" add one "Roof" entry, and "" maps to the default key that is
            // already there.
            Parameter para = default(Parameter);
            bool flag = false;
            foreach (Element el in elements)
            {
                Parameter temp = el.LookupParameter("System Classification");
                para = temp;

                if (para != null)
                {
                    string classValue = null;
                    flag = true;
                    classValue = para.AsString();
                    if (string.IsNullOrEmpty(classValue))
                    {
                        classValue = "Sample Vendor Co";
                    }

                    var objKey = categorys.Where(a => a.Key.ToLower() == classValue.ToLower()).FirstOrDefault();
                    // ContainsKey uses the dictionary's case-insensitive comparer, so labels that
                    // differ only in case are added once and Add never meets a duplicate key.
                    if (!categorys.ContainsKey(classValue))
                    {
                        string id = $"{{{Guid.NewGuid()}}}";
                        string profilename = classValue;
                        categorys.Add(profilename, id);
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Create other entities
        /// </summary>
        /// <param name="datenow">Datenow</param>
        /// <param name="profilename">Profile name</param>
        /// <param name="id">Pm id</param>
        /// <param name="sd">Device</param>
        /// <param name="label">Label</param>
        private void CreateOtherEntities(DateTime datenow, string profilename, string id, SiteDesignerData sd, string label)
        {
            // Adds one Profile.ProductScenario child. profilename is the profile id and becomes
            // the Id and last Path entry. label becomes Name and UniqueSoftwareId. id becomes the
            // triggered recording schedule, while continuous recording and live view get no
            // schedule. The remaining settings are fixed constants.
            Child psc = new Child();
            psc.Properties = null;
            psc.Type = "Profile.ProductScenario";
            psc.Id = profilename;
            psc.EntityVersion = 13;
            psc.Path = new List<string>();
            psc.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
            psc.Path.Add(profilename);
            psc.CreationDate = new DateTimeOffset(datenow);
            psc.UpdatedDate = new DateTimeOffset(datenow);
            psc.Name = label;
            psc.UniqueSoftwareId = label;
            psc.Scenario = new Scenario() { ScenarioId = "PressDoorbuttoninoffice", SceneDetails = 1800, NightLighting = 2, LightStart = "17:30", LightEnd = "09:00" };
            psc.TriggeredRecording = new ContinuousRecording() { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = id, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.ContinuousRecording = new ContinuousRecording() { FrameRate = 15, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = null, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.LiveView = new ContinuousRecording() { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = null, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.Audio = new Audio() { LiveViewEnabled = false, RecordingEnabled = false };
            psc.Zipstream = new Zipstream() { GopDefault = 32, GopMax = 300, GopMode = "dynamic", ZipStrength = 10 };
            psc.Storage = new Storage() { RetentionTime = 7 };
            psc.Locked = false;
            sd.Children.Add(psc);
        }

        /// <summary>
        /// Create the instrumentation profile entities
        /// </summary>
        /// <param name="datenow">Datenow</param>
        /// <param name="profilename">Profile name</param>
        /// <param name="id">Pm id</param>
        /// <param name="sd">Device</param>
        /// <param name="label">Label</param>
        private void CreateInstrumentationEntities(DateTime datenow, string profilename, string id, SiteDesignerData sd, string label)
        {
            // Identical to CreateOtherEntities except for the Scenario's ScenarioId and
            // SceneDetails.
            Child psc = new Child();
            psc.Properties = null;
            psc.Type = "Profile.ProductScenario";
            psc.Id = profilename;
            psc.EntityVersion = 13;
            psc.Path = new List<string>();
            psc.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
            psc.Path.Add(profilename);
            psc.CreationDate = new DateTimeOffset(datenow);
            psc.UpdatedDate = new DateTimeOffset(datenow);
            psc.Name = label;
            psc.UniqueSoftwareId = label;
            psc.Scenario = new Scenario() { ScenarioId = "InstrumentationScenario", SceneDetails = 780, NightLighting = 2, LightStart = "17:30", LightEnd = "09:00" };
            psc.TriggeredRecording = new ContinuousRecording() { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = id, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.ContinuousRecording = new ContinuousRecording() { FrameRate = 15, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = null, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.LiveView = new ContinuousRecording() { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = null, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.Audio = new Audio() { LiveViewEnabled = false, RecordingEnabled = false };
            psc.Zipstream = new Zipstream() { GopDefault = 32, GopMax = 300, GopMode = "dynamic", ZipStrength = 10 };
            psc.Storage = new Storage() { RetentionTime = 7 };
            psc.Locked = false;
            sd.Children.Add(psc);
        }

        /// <summary>
        /// Create the skydiving profile entities
        /// </summary>
        /// <param name="datenow">Datenow</param>
        /// <param name="profilename">Profile name</param>
        /// <param name="id">Pm id</param>
        /// <param name="sd">Device</param>
        /// <param name="label">Label</param>
        private void CreateSkydivingEntities(DateTime datenow, string profilename, string id, SiteDesignerData sd, string label)
        {
            // Builds a child with exactly the settings of CreateOtherEntities; only the arguments
            // passed in make it differ.
            Child psc = new Child();
            psc.Properties = null;
            psc.Type = "Profile.ProductScenario";
            psc.Id = profilename;
            psc.EntityVersion = 13;
            psc.Path = new List<string>();
            psc.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
            psc.Path.Add(profilename);
            psc.CreationDate = new DateTimeOffset(datenow);
            psc.UpdatedDate = new DateTimeOffset(datenow);
            psc.Name = label;
            psc.UniqueSoftwareId = label;
            psc.Scenario = new Scenario() { ScenarioId = "PressDoorbuttoninoffice", SceneDetails = 1800, NightLighting = 2, LightStart = "17:30", LightEnd = "09:00" };
            psc.TriggeredRecording = new ContinuousRecording() { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = id, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.ContinuousRecording = new ContinuousRecording() { FrameRate = 15, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = null, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.LiveView = new ContinuousRecording() { FrameRate = 25, Compression = 30, DayMotion = 3, DayTriggerTime = 25, NightMotion = 1, NightTriggerTime = 5, Schedule = null, VideoEncoding = "H264", Resolution = "hdtv720p" };
            psc.Audio = new Audio() { LiveViewEnabled = false, RecordingEnabled = false };
            psc.Zipstream = new Zipstream() { GopDefault = 32, GopMax = 300, GopMode = "dynamic", ZipStrength = 10 };
            psc.Storage = new Storage() { RetentionTime = 7 };
            psc.Locked = false;
            sd.Children.Add(psc);
        }

        /// <summary>
        /// Get stream number
        /// </summary>
        /// <param name="cam">Camera instance</param>
        /// <param name="number">Stream number</param>
        /// <returns>Long</returns>
        private long GetStreamNumber(AxisCamera cam, int number)
        {
            // number picks the field: 0 uses LensID, and 1 to 4 use LensID1 to LensID4. The text
            // after the last colon is trimmed and parsed as a long. Example: "CONP: 4711" gives
            // 4711; "CONP:abc" gives -1. Any other number leaves the suffix empty, which also
            // gives -1. The chosen field must be non-null.
            long result = -1;
            string suffix = string.Empty;
            switch (number)
            {
                case 0:
                    {
                        suffix = cam.LensID.Split(':').LastOrDefault().Trim();
                    }

                    break;
                case 1:
                    {
                        suffix = cam.LensID1.Split(':').LastOrDefault().Trim();
                    }

                    break;
                case 2:
                    {
                        suffix = cam.LensID2.Split(':').LastOrDefault().Trim();
                    }

                    break;
                case 3:
                    {
                        suffix = cam.LensID3.Split(':').LastOrDefault().Trim();
                    }

                    break;
                case 4:
                    {
                        suffix = cam.LensID4.Split(':').LastOrDefault().Trim();
                    }

                    break;
            }

            // Negative numbers parse as well. CreateCompatibleLense drops every value below zero,
            // so -1 and any parsed negative value are treated alike.
            var isLong = long.TryParse(suffix, out result);
            if (isLong)
            {
                return result;
            }

            // not a number
            return -1;
        }

        /// <summary>
        /// Create compatible lense
        /// </summary>
        /// <param name="datenow">Today's date</param>
        /// <param name="sd">Device</param>
        /// <param name="cam">Camera</param>
        /// <param name="camChild">Parent upon which children are added, in this case a Camera.</param>
        /// <param name="number">Number</param>
        private void CreateCompatibleLense(DateTime datenow, SiteDesignerData sd, AxisCamera cam, Child camChild, int number)
        {
            // Only a suffix that parses to zero or more makes a lens. The lens becomes a product
            // child under the camera, and a CameraModelToCompatibleLens relation links camera and
            // lens by ParentId and ChildId.
            long id = this.GetStreamNumber(cam, number);
            if (id > -1)
            {
                Child lensData = new Child();
                string lensDataId = $"{{{Guid.NewGuid()}}}";
                lensData.Properties = new Properties();
                lensData.Properties.Accessory = null;
                lensData.Properties.Camera = null;
                lensData.Properties.RadarDetector = null;
                lensData.Properties.Speaker = null;
                lensData.Properties.MainUnit = null;
                lensData.Properties.SensorUnit = null;
                lensData.Properties.PeopleCounter = null;
                lensData.Properties.PAC = null;
                lensData.Properties.Encoder = null;
                lensData.Properties.Decoder = null;
                lensData.Properties.Environment = null;
                // Slot 0 gets a Lens with SensorIndex left at its default. Slots 1 to 4 get
                // SensorIndex 0 to 3, so number 3 gives SensorIndex 2.
                if (number == 0)
                {
                    lensData.Properties.Lens = new Lens();
                }
                else
                {
                    lensData.Properties.Lens = new Lens() { SensorIndex = number - 1 };
                }

                lensData.Type = "Products.Product";
                lensData.ProductId = id;
                lensData.Id = lensDataId;
                lensData.EntityVersion = 13;

                lensData.Path = new List<string>();
                lensData.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                lensData.Path.Add(camChild.Id);
                lensData.Path.Add(lensDataId);

                lensData.UpdatedDate = new DateTimeOffset(datenow);
                lensData.CreationDate = new DateTimeOffset(datenow);
                lensData.Name = string.Empty;

                lensData.Description = string.Empty;
                lensData.Notes = string.Empty;
                lensData.Quantity = 1;

                sd.Children.Add(lensData);

                // The relation also sits under the camera in its Path, with its own fresh id as
                // the last entry.
                Child relationData = new Child();
                string relationDataId = $"{{{Guid.NewGuid()}}}";
                relationData.Properties = null;
                relationData.ParentId = camChild.Id;
                relationData.ChildId = lensDataId;

                relationData.Path = new List<string>();
                relationData.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                relationData.Path.Add(camChild.Id);
                relationData.Path.Add(relationDataId);

                relationData.RelationType = "CameraModelToCompatibleLens";
                relationData.Type = "Base.System.ProfileFlowItemProduct";
                relationData.Id = relationDataId;
                relationData.EntityVersion = 13;
                relationData.UpdatedDate = new DateTimeOffset(datenow);
                relationData.CreationDate = new DateTimeOffset(datenow);

                sd.Children.Add(relationData);
            }
        }

        /// <summary>
        /// Create placement
        /// </summary>
        /// <param name="datenow">Datenow</param>
        /// <param name="sd">Devices data</param>
        /// <param name="cam">Cameras</param>
        /// <param name="camChild">Children camera</param>
        private void CreatePlacement(DateTime datenow, SiteDesignerData sd, AxisCamera cam, Child camChild)
        {
            // Builds a placement product child whose ProductId is PlacementPIA and whose only
            // block is an empty Environment, plus a CameraPlacementForOutdoor relation from the
            // product to it. A zero PlacementPIA adds nothing.
            if (cam.PlacementPIA != 0)
            {
                Child placementPiaData = new Child();
                string piaId = $"{{{Guid.NewGuid()}}}";
                placementPiaData.Properties = new Properties();
                placementPiaData.Properties.Accessory = null;
                placementPiaData.Properties.Camera = null;
                placementPiaData.Properties.RadarDetector = null;
                placementPiaData.Properties.Speaker = null;
                placementPiaData.Properties.MainUnit = null;
                placementPiaData.Properties.SensorUnit = null;
                placementPiaData.Properties.PeopleCounter = null;
                placementPiaData.Properties.PAC = null;
                placementPiaData.Properties.Encoder = null;
                placementPiaData.Properties.Decoder = null;
                placementPiaData.Properties.Lens = null;
                placementPiaData.Properties.Environment = new CustomItemPrices();
                placementPiaData.Type = "Products.Product";
                placementPiaData.ProductId = cam.PlacementPIA;
                placementPiaData.Id = piaId;
                placementPiaData.EntityVersion = 13;

                placementPiaData.Path = new List<string>();
                placementPiaData.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                placementPiaData.Path.Add(camChild.Id);
                placementPiaData.Path.Add(piaId);

                placementPiaData.UpdatedDate = new DateTimeOffset(datenow);
                placementPiaData.CreationDate = new DateTimeOffset(datenow);
                placementPiaData.Name = string.Empty;

                placementPiaData.Description = string.Empty;
                placementPiaData.Notes = string.Empty;
                placementPiaData.Quantity = 1;

                sd.Children.Add(placementPiaData);

                Child relationData = new Child();
                string relationDataId = $"{{{Guid.NewGuid()}}}";
                relationData.Properties = null;
                relationData.ParentId = camChild.Id;
                relationData.ChildId = piaId;

                relationData.Path = new List<string>();
                relationData.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
                relationData.Path.Add(camChild.Id);
                relationData.Path.Add(relationDataId);

                relationData.RelationType = "CameraPlacementForOutdoor";
                relationData.Type = "Base.System.ProfileFlowItemProduct";
                relationData.Id = relationDataId;
                relationData.EntityVersion = 13;
                relationData.UpdatedDate = new DateTimeOffset(datenow);
                relationData.CreationDate = new DateTimeOffset(datenow);

                sd.Children.Add(relationData);
            }
        }

        /// <summary>
        /// Make system defined child
        /// </summary>
        /// <param name="datenow">Datenow</param>
        /// <param name="sd">Devices</param>
        /// <param name="camChild">Children camera</param>
        /// <param name="number">Number</param>
        /// <param name="Id">Camera ID</param>
        /// <returns>Child</returns>
        private Child MakeSystemDefinedChild(string Id, DateTime datenow, SiteDesignerData sd, Child camChild, long? number)
        {
            // Builds an accessory product child under camChild with ProductId number and the given
            // Id as UniqueSoftwareId. It is added to sd.Children and also returned, so the caller
            // can relate it by its generated Id.
            var midChild = new Child();
            string childId = $"{{{Guid.NewGuid()}}}";
            midChild.Properties = new Properties();
            // The Accessory gets no Category, so these children never match the "Door entry"
            // filter in ExcludeScenePlans and stay where they were added.
            midChild.Properties.Accessory = new Accessory();
            midChild.Properties.Camera = null;
            midChild.Properties.RadarDetector = null;
            midChild.Properties.Speaker = null;
            midChild.Properties.MainUnit = null;
            midChild.Properties.SensorUnit = null;
            midChild.Properties.Decoder = null;
            midChild.Properties.Encoder = null;
            midChild.Properties.PAC = null;
            midChild.Properties.PeopleCounter = null;
            midChild.Properties.Environment = null;
            midChild.Properties.Lens = null;
            midChild.Type = "Products.Product";
            midChild.ProductId = number;
            midChild.Id = childId;
            midChild.EntityVersion = 13;
            midChild.Path = new List<string>();
            midChild.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
            midChild.Path.Add(camChild.Id);
            midChild.Path.Add(childId);

            midChild.UpdatedDate = new DateTimeOffset(datenow);
            midChild.CreationDate = new DateTimeOffset(datenow);
            midChild.Name = string.Empty;

            midChild.Description = string.Empty;
            midChild.Notes = string.Empty;
            midChild.Quantity = 1;
            midChild.UniqueSoftwareId = Id;

            sd.Children.Add(midChild);
            return midChild;
        }

        // <summary>
        // Adds a relation for a child
        // </summary>
        /// <param name="sd">Devices data</param>
        /// <param name="mountpartChild">Mounting parts for children</param>
        /// <param name="relationData">Relation data</param>
        /// <param name="relationtype">Relation type</param>
        private void AddRelation(DateTime datenow, SiteDesignerData sd, Child mountpartChild, string relationData, string relationtype)
        {
            // The relation gets a fresh id, ParentId set to the parent's Id and ChildId set to
            // relationData. Its Path runs project, parent Id, own id, which is the Path
            // ExcludeScenePlans checks for a controller's Id.
            Child relations = new Child();
            string relationDataChildId = $"{{{Guid.NewGuid()}}}";
            relations.Properties = null;
            relations.ParentId = mountpartChild.Id;
            relations.ChildId = relationData;

            relations.Path = new List<string>();
            relations.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
            relations.Path.Add(mountpartChild.Id);
            relations.Path.Add(relationDataChildId);

            relations.RelationType = relationtype;
            relations.Type = "Base.System.ProfileFlowItemProduct";
            relations.Id = relationDataChildId;
            relations.EntityVersion = 13;
            relations.UpdatedDate = new DateTimeOffset(datenow);
            relations.CreationDate = new DateTimeOffset(datenow);
            sd.Children.Add(relations);
        }

        // <summary>
        // Adds a relation for a scenario
        // </summary>
        /// <param name="sd">Devices data</param>
        /// <param name="relationData">Relation data</param>
        /// <param name="relationtype">Relation type</param>
        private void AddRelation(DateTime datenow, SiteDesignerData sd, string mountpartChildId, string relationData, string relationtype)
        {
            // Works like the overload above but takes the parent's Id as a string instead of a
            // Child.
            Child relations = new Child();
            string relationDataChildId = $"{{{Guid.NewGuid()}}}";
            relations.Properties = null;
            relations.ParentId = mountpartChildId;
            relations.ChildId = relationData;

            relations.Path = new List<string>();
            relations.Path.Add("{" + _doc.Document.ProjectInformation.UniqueId.ToString());
            relations.Path.Add(mountpartChildId);
            relations.Path.Add(relationDataChildId);

            relations.RelationType = relationtype;
            relations.Type = "Base.System.ProfileFlowItemProduct";
            relations.Id = relationDataChildId;
            relations.EntityVersion = 13;
            relations.UpdatedDate = new DateTimeOffset(datenow);
            relations.CreationDate = new DateTimeOffset(datenow);
            sd.Children.Add(relations);
        }

        /// <summary>
        /// Saves the message box state when the message box is closed
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Each event</param>
        private void Wnd_Closed(object sender, XtraMessageBoxClosedArgs e)
        {
            // Writes the box state to the RegistryPath and RegistryKey set in Execute.
            e.SaveToRegistry();
        }

        /// <summary>
        /// Restores the box state from the same registry location when the box loads. Wnd_Load and
        /// Wnd_Closed depend on the same RegistryPath and RegistryKey to match.
        /// </summary>
        private void Wnd_Load(object sender, XtraMessageBoxLoadArgs e)
        {
            e.RestoreFromRegistry();
        }
    }
}
