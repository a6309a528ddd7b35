/*
 * Exports devices from the active Revit model as a JSON project file. Execute shows an instruction
 * box, asks for a file name, then builds either a SiteDesignerSettings or a SiteDesignerData
 * object and serializes it. generateSiteDesignerData gathers qualifying family instances from two
 * categories and turns each into a device Child. It then appends lens, placement and accessory
 * Children for each device, plus ContainedBy relation Children that point back to it by Id. After
 * the device pass it regroups the access-control records, then adds profile, quote, network,
 * storage and schedule records. Every record's Path starts with the project id read through _doc,
 * so _doc must be set before any builder method runs; Execute sets it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions.ZalnoTor.Classes;
using PelteDex.CommonFunctions.Datasets;
using PelteDex.CommonFunctions.SiteDesigner;
using PelteDex.CommonFunctions.SiteDesigner.Settings;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using static PelteDex.CommonFunctions.Datasets.Axis;
using DialogResult = System.Windows.Forms.DialogResult;
using Document = Autodesk.Revit.DB.Document;
using Parameter = Autodesk.Revit.DB.Parameter;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace PelteDex.FenbeVos.Functions
{
	[Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
	public partial class AllaZaCommand : IExternalCommand
	{
		/// <summary>
		/// Set in Execute and read by every builder method for the project's UniqueId and name.
		/// Calling GenerateSiteDesignerData while it is still null fails at the first _doc access.
		/// </summary>
		public UIDocument _doc = null;

		public AllaZaCommand()
		{
		}

		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			log.Info("Version: 25.3.7.18");
			string pubres = "Version: 25.3.7.18";
			// Builds a "Namespace.Type.Method" event name; a null part from the null-conditional
			// reflection calls simply drops out of the concatenation.
			var tempNameSpace = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name;
			IDictionary<string, string> tempTelem = null;
			IDictionary<string, double> tempTelem2 = null;
			// Both telemetry dictionaries are passed as null, so no extra properties or metrics
			// are supplied with this event.
			Logger.PushEvent(pubres, tempNameSpace, tempTelem, tempTelem2);

			HelperFunctions.SetDefaultNormeLia();

			var messageBoxArgs = new XtraMessageBoxArgs();
			messageBoxArgs.DoNotShowAgainCheckBoxVisible = false;
			// The box's state is stored under the registry path with its "vxx" marker removed,
			// under the value name set next. The do-not-show-again checkbox is hidden, so the user
			// cannot opt out through it.
			messageBoxArgs.RegistryPath = Global.registryPath.Replace("vxx", string.Empty) ?? string.Empty;
			messageBoxArgs.RegistryKey = "axis225";
			messageBoxArgs.Appearance.Font = new Font("Segoe UI", messageBoxArgs.Appearance.Font.Size, messageBoxArgs.Appearance.Font.Style);
			messageBoxArgs.Load += OnMessageBoxLoad;
			// On close the state is written back to the registry. The result branches do nothing;
			// the decision is taken from Show's return value below.
			messageBoxArgs.Closed += (a, b) =>
			{
				b.SaveToRegistry();
				if (b.DialogResult == DialogResult.OK)
				{
                    // User confirmed they want to proceed
                }
				else
				{
                    // User chose not to proceed
                    var result = b.DialogResult;
                }
			};
			// Default messageBox properties.
            messageBoxArgs.Caption = "Instructions";
            // The three NewLine calls leave blank space before the last instruction. With
            // AllowHtmlText off, the text is shown literally.
            messageBoxArgs.Text = "- Only include devices, not accessories\r\n- IT IS CRITICAL that all devices are properly paired with their lens and placement kits" + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + "- Place a clash box around all of the devices to be included in the export";
            messageBoxArgs.AllowHtmlText = DefaultBoolean.False;
			messageBoxArgs.Icon = SystemIcons.Asterisk;
			messageBoxArgs.Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
			// SmartTextWrap is a static XtraMessageBox setting, so it is switched on only around
			// this one Show call and reset right after it.
			XtraMessageBox.SmartTextWrap = true;

			// Display the messageBox.
			var result1 = XtraMessageBox.Show(messageBoxArgs);
			XtraMessageBox.SmartTextWrap = false;

			// Only an explicit Cancel result stops the command; any other result carries on to the
			// file dialog.
			if (result1 == DialogResult.Cancel)
			{
				return Result.Cancelled;
			}
			// Must be assigned before GenerateSiteDesignerData, since the builder methods read the
			// project id through this field.
			_doc = commandData.Application.ActiveUIDocument;
			var doc = commandData.Application.ActiveUIDocument.Document;
			var currentView = doc.ActiveView;

			var stopWatch = new Stopwatch();
			stopWatch.Start();

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "JSON File|*.json";
			dlg.Title = "Save SiteDesigner File";
			DialogResult fdlg = dlg.ShowDialog();
			// If the dialog is dismissed nothing is written, yet the command still returns
			// Succeeded.
			if (fdlg == DialogResult.OK)
			{
				// The extension test ignores case. Typing a name ending in .settings or .SETTINGS,
				// despite the JSON filter, writes the settings object instead of the device data.
				if (dlg.FileName.ToLower().EndsWith(".settings"))
				{
					SiteDesignerSettings settings = SiteDesignerSettings.GenerateSiteDesignerSettings(_doc);
					settings.ToJson(dlg.FileName, JsonFormat.Pretty);
				}
				else
				{
					SiteDesignerData data = GenerateSiteDesignerData(_doc);
					data.ToJson(dlg.FileName, JsonFormat.Pretty);
				}
			}

			stopWatch.Stop();

			return Result.Succeeded;
		}

		/// <summary>
		/// Runs as the box loads and restores its saved state from the registry key set in Execute;
		/// the result branches have no effect.
		/// </summary>
		private void OnMessageBoxLoad(object sender, XtraMessageBoxLoadArgs args)
		{
			// Restore a previously saved state from the registry.
			args.RestoreFromRegistry();
			if (args.DialogResult == DialogResult.OK)
			{
				// User confirmed they want to proceed
			}
			else
			{
				// User chose not to proceed
				var result = args.DialogResult;
			}
		}

		/// <summary>
		/// Public entry to the builder. It only forwards to generateSiteDesignerData and relies on
		/// _doc already being set.
		/// </summary>
		public SiteDesignerData GenerateSiteDesignerData(UIDocument uIDocument)
          {
              var result = generateSiteDesignerData(uIDocument);
              return result;
          }

        private SiteDesignerData generateSiteDesignerData(UIDocument uIDocument)
		{
			// One timestamp is captured up front and reused for every CreationDate and
			// UpdatedDate, so all records of one export carry the same time.
			DateTime dateCreated = DateTime.Now;

			// COME UP WITH A UNIQUE DEFAULT PROFILE & WIRING
			var comparer = StringComparer.OrdinalIgnoreCase;
			Dictionary<string, string> prefixToConstantMap = new Dictionary<string, string>(comparer);
			var xx = String.Format("Child_{0}", Guid.NewGuid());
			var key1 = "twnc";
			var key2 = "ewnc";
			var key3 = "hidden";
			var val1 = xx;

			var yy = String.Format("Child_{0}", Guid.NewGuid());

			var val2 = yy;

			var zz = String.Format("Child_{0}", Guid.NewGuid());
			var val3 = zz;
			prefixToConstantMap.Add(key1, val1);
			prefixToConstantMap.Add(key2, val2);
			prefixToConstantMap.Add(key3, val3);

			// Shared Id of the "Storage" network summary item built near the end. It is also
			// passed as the triggered-recording schedule of every PROFILE record.
			var defaultGuid = String.Format("Child_{0}", Guid.NewGuid());

			var categories = new List<BuiltInCategory>();
			categories.Add(BuiltInCategory.OST_SecurityDevices);
			categories.Add(BuiltInCategory.OST_ElectricalEquipment);
			// Keeps only elements accepted by FenbeVo.IsZenneRia. An element that is not a
			// FamilyInstance reaches that check as null through the as cast.
			var electricalEquipmentAndFixtures = uIDocument.Document.GetElements(categories, true).Where(x => FenbeVo.IsZenneRia(x as FamilyInstance)).ToList();
			// Adds a map entry for each non-empty Wiring Profile value not already present, so the
			// per-element lookup below finds an Id for every profile in use.
			bool anyChanges = GenerateWiringProfilePrefs(electricalEquipmentAndFixtures, ref prefixToConstantMap);

			SiteDesignerData data = new SiteDesignerData();
			data.FileVersion = 1;
			data.FileType = "Integrator Cloud"; // Must be written like this to match MetaVista
			data.Application = "MetaVista"; // Must be written like this to match MetaVista

			{
				// Start project at the highest level.
				data.Project = new Project();
				data.Project.Archived = false;
				// The project default profile is always the twnc profile's Id.
				data.Project.DefaultProfile = prefixToConstantMap["twnc"];
				data.Project.CreationDate = new DateTimeOffset(dateCreated);
				data.Project.UpdatedDate = new DateTimeOffset(dateCreated);
				data.Project.InstallationPiaLocationId = 230;
				// The project Id derives from the ProjectInformation UniqueId, so repeated exports
				// of one model keep the same project Id. The same value starts every record's
				// Path.
				data.Project.Id = "Project_" + _doc.Document.ProjectInformation.UniqueId.ToString();
				data.Project.Name = _doc.Document.ProjectInformation.Name;
				data.Project.Type = "Project";
				data.Project.Path = new List<string>();
				data.Project.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
				data.Project.UniqueSoftwareId = _doc.Document.ProjectInformation.UniqueId.ToString();
				data.Project.Notes = "(Optional Project Notes)";
				data.Project.EntityVersion = 13;
				data.Project.State = "Quoting";
				data.Project.PowerCalcMethod = "ByCable";

				var xxy = _doc.Document.DisplayUnitSystem;
				// Only IMPERIAL and METRIC are mapped; any other display unit leaves UnitSystem as
				// the Project object's default.
				switch (xxy)
				{
					case DisplayUnit.IMPERIAL:
					{
						data.Project.UnitSystem = "feet_inches";
						break;
					}

					case DisplayUnit.METRIC:
					{
						data.Project.UnitSystem = "metric";
						break;
					}
				}

				// ASSERT THE CORRECT OBJECT MODEL & HIERARCHY
				data.Project.Children = new List<string>();
				foreach (var element in electricalEquipmentAndFixtures)
				{
					// A missing or empty Wiring Profile falls back to twnc. Example: a value of
					// "Lobby" was added to the map by GenerateWiringProfilePrefs, so the lookup
					// yields that profile's Child_ GUID Id. A value of "TWNC" matches the fixed
					// twnc key because the comparer ignores case.
					var defaultProfileToUse = prefixToConstantMap["twnc"];
					var wiring = GetProfileProperty(element);
					if (prefixToConstantMap.ContainsKey(wiring))
					{
						var val = String.Empty;
						var success = prefixToConstantMap.TryGetValue(wiring, out val);
						if (success)
						{
							defaultProfileToUse = val;
						}
					}

					FenbeVo camera = null;
					camera = new FenbeVo(element);

					// An element whose PIAID is 0 is skipped and gets no records at all. Otherwise
					// its Child_ Id, built from the element UniqueId and so stable between
					// exports, is listed in the project's Children before the device record is
					// made.
					if (camera.PIAID == 0) { continue; } data.Project.Children.Add("Child_" + element.UniqueId.ToString());

					Child child = new Child();
					child.CreationDate = new DateTimeOffset(dateCreated);
					child.Type = "Device"; // Must be written like this to match SiteDesigner
					child.EntityVersion = 13;
					child.Id = "Child_" + element.UniqueId.ToString();
					child.UniqueSoftwareId = element.UniqueId.ToString();
					// Device Paths have two levels: project Id, then the device's own Id.
					// Accessories built below add a third level under the device Id.
					child.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
					child.Path.Add("Child_" + element.UniqueId.ToString());
					child.UpdatedDate = new DateTimeOffset(dateCreated);

					// GET THE NAME & CLEANUP
					var familyName = camera.FamilySymbol.FamilyName;
					var s = String.Empty;
					var s1 = String.Empty;
					var nameParameter = camera.FamilyInstance.GetNameParameter();
					if (nameParameter != null)
					{
						s = nameParameter.AsString() ?? string.Empty;
					}
					var numberParameter = camera.FamilyInstance.GetNumberParameter();
					if (numberParameter != null)
					{
						s1 = numberParameter?.AsString() ?? string.Empty;
					}
					if (!String.IsNullOrEmpty(s) || !String.IsNullOrEmpty(s1))
					{
						if (!String.IsNullOrEmpty(s) && (String.IsNullOrEmpty(s1)))
						{
							familyName = s ?? String.Empty;
						}
						else if (String.IsNullOrEmpty(s) && !String.IsNullOrEmpty(s1))
						{
							familyName = s1 ?? String.Empty;
						}
						else
						{
							familyName = $"{s} - {s1}";
						}
					}

					child.Name = familyName; // Must match the Name in the MetaVista Cloud and must match PIA data 100% or quoting will fail!
					child.Description = String.Empty;
					child.Notes = String.Empty;
					child.ProductId = camera.PIAID; // THIS MUST MATCH THE PIA ID FOR THIS PRODUCT!
					child.Quantity = 1; // THE PIA DATA MUST BE UP TO DATE FOR THIS TO WORK!
					var ty = camera.UnitType;

					// A generic-category product whose type name contains "p-doormodule" (case
					// ignored through ToLower) is built as a door module whatever its UnitType.
					// All other products are built by UnitType.
					if (camera.GenericProductCategory)
					{
						var x = camera.FamilySymbol.Name.ToLower();
						if (x.Contains("p-doormodule"))
						{
							AssignDoorModule(defaultProfileToUse, camera, child);
							child.Properties.Camera = null;
							child.Properties.Speaker = null;
							child.Properties.RadarDetector = null;
							child.Properties.PeopleCounter = null;
							child.Properties.Encoder = null;
							child.Properties.Decoder = null;
						}
						else
						{
							AssignGenericProduct(defaultProfileToUse, camera, child, ty);
						}
					}
					else
					{
						AssignGenericProduct(defaultProfileToUse, camera, child, ty);
					}

					// ADD TO THE BILL OF MATERIAL
					data.Children.Add(child);

					// Card reader devices also get a reader record from AssignCardReaderReader,
					// besides the device record.
					if (ty == UnitType.CardReader)
					{
						AssignCardReaderReader(dateCreated, data, camera, child);
					}
					// Up to five lens slots are checked. A slot yields records only when its
					// option is set and its id text contains "Lens". AssignEmbeddedLens still
					// drops the slot if no number can be parsed from the id.
					if (camera.LensOption != null && !String.IsNullOrEmpty(camera.LensID) && camera.LensID.Contains("Lens"))
					{
						AssignEmbeddedLens(dateCreated, data, camera, child, 0);
					}
					if (camera.LensOption1 != null && !String.IsNullOrEmpty(camera.LensID1) && camera.LensID1.Contains("Lens"))
					{
						AssignEmbeddedLens(dateCreated, data, camera, child, 1);
					}
					if (camera.LensOption2 != null && !String.IsNullOrEmpty(camera.LensID2) && camera.LensID2.Contains("Lens"))
					{
						AssignEmbeddedLens(dateCreated, data, camera, child, 2);
					}
					if (camera.LensOption3 != null && !String.IsNullOrEmpty(camera.LensID3) && camera.LensID3.Contains("Lens"))
					{
						AssignEmbeddedLens(dateCreated, data, camera, child, 3);
					}
					if (camera.LensOption4 != null && !String.IsNullOrEmpty(camera.LensID4) && camera.LensID4.Contains("Lens"))
					{
						AssignEmbeddedLens(dateCreated, data, camera, child, 4);
					}
					if (camera.PlacementPIA != 0)
					{
						AssignEmbeddedUnitPlacement(dateCreated, data, camera, child);
					}
					// Each nonzero accessory PIA yields an accessory record plus a ContainedBy
					// relation to the device. The one-character suffixes M, Z, . and _ keep the
					// four accessory kinds of one device apart in UniqueSoftwareId.
					if (camera.MountingTypePIA != 0)
					{
						var child1 = AssignEnvironment($"{child.UniqueSoftwareId}{"M"}", dateCreated, data, child, camera.MountingTypePIA);
						AssignEnvironmentRelationship(dateCreated, data, child, child1.Id, "MountingPlate");
					}
					if (camera.HousingAccessoriesTypePIA != 0)
					{
						var child1 = AssignEnvironment($"{child.UniqueSoftwareId}{"Z"}", dateCreated, data, child, camera.HousingAccessoriesTypePIA);
						AssignEnvironmentRelationship(dateCreated, data, child, child1.Id, "DoorKit"); // Window kit, Door kit, Picture kit
					}
					if (camera.MountingAccessoriesTypePIA != 0)
					{
						var child1 = AssignEnvironment($"{child.UniqueSoftwareId}{"."}", dateCreated, data, child, camera.MountingAccessoriesTypePIA);
						AssignEnvironmentRelationship(dateCreated, data, child, child1.Id, "MountingAccessory");
					}
					if (camera.AccessoriesTypePIA != 0)
					{
						var child1 = AssignEnvironment($"{child.UniqueSoftwareId}{"_"}", dateCreated, data, child, camera.AccessoriesTypePIA);
						AssignEnvironmentRelationship(dateCreated, data, child, child1.Id, "Jbox");
					}
				}

				// Runs after all devices exist, because it regroups door controllers, doors,
				// readers and their relations across the whole list.
				CleanupAccessories(data);

				// The twnc and hidden profiles get the indoor scenario and ewnc gets the outdoor
				// one. All three point their triggered recording at defaultGuid.
				AssignAdvanced(dateCreated, prefixToConstantMap["twnc"], defaultGuid, data, key1);
				AssignAdvancedAlternate(dateCreated, prefixToConstantMap["ewnc"], defaultGuid, data, key2);
				AssignAdvanced(dateCreated, prefixToConstantMap["hidden"], defaultGuid, data, key3);

				// Skips the first three entries as enumerated. With the fixed keys inserted first
				// and nothing removed, the remaining entries are the profile names gathered from
				// elements, and each gets an indoor PROFILE record under its own name.
				foreach (var kvp in prefixToConstantMap.Skip(3))
				{
					AssignAdvanced(dateCreated, kvp.Value, defaultGuid, data, kvp.Key);
				}

				// COME UP WITH ONE OF THOSE CLEVER CONTEXT QUOTE NAMES
				var childGuidQuote = String.Format("Child_{0}", Guid.NewGuid());
				{
					// ASSIGN THE QUOTE ITEM
					Child child49 = new Child();
					// Summary records like this one have null Properties, unlike device records.
					child49.Properties = null;
					child49.PricesByPartNumber = new CustomItemPrices();
					child49.CustomItemPrices = new CustomItemPrices();
					child49.Header = String.Empty;
					child49.Footer = String.Empty;
					child49.MsrpToQuoteMargin = 0;
					child49.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
					child49.Path.Add(childGuidQuote);
					child49.Type = "QuoteItem"; // Examples; ProjectSummary, NetworkSummary, DevicePlacement
					child49.CreationDate = new DateTimeOffset(dateCreated);
					child49.UpdatedDate = new DateTimeOffset(dateCreated);
					child49.EntityVersion = 13;
					child49.Id = childGuidQuote;
					data.Children.Add(child49);
				}

				// The network item's Id is reused as the second Path segment of the first
				// schedule, which places that schedule under it.
				var childGuidNetwork = String.Format("Child_{0}", Guid.NewGuid());
				{
					// ASSIGN THE NETWORK ITEM
					Child child50 = new Child();
					child50.Properties = null;
					child50.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
					child50.Path.Add(childGuidNetwork);
					child50.Name = "Network";
					child50.UniqueSoftwareId = child50.Name;
					child50.SystemDefined = false;
					child50.Locked = false;
					child50.CreationDate = new DateTimeOffset(dateCreated);
					child50.UpdatedDate = new DateTimeOffset(dateCreated);
					child50.EntityVersion = 13;
					child50.Id = childGuidNetwork;
					child50.Type = "NetworkSummaryItem"; // Examples; ProjectSummary, NetworkSummary, DevicePlacement
					data.Children.Add(child50);
				}

				{
					// Schedule filed under the network item through its Path. Its Start and End
					// are month-day strings.
					Child child41 = new Child();
					child41.Properties = null;
					{
						var guid2 = String.Format("Child_{0}", Guid.NewGuid());

						child41.Type = "Schedule";
						child41.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
						child41.Path.Add(childGuidNetwork);
						child41.Path.Add(guid2);
						child41.Start = "11-01"; // MM-DD
						child41.End = "12-30"; // MM-DD
						child41.Days = 124;
						child41.Locked = false;
						child41.CreationDate = new DateTimeOffset(dateCreated);
						child41.UpdatedDate = new DateTimeOffset(dateCreated);
						child41.EntityVersion = 13;
						child41.Id = guid2;
						data.Children.Add(child41);
					}
				}

				{
					// The storage item takes defaultGuid as its Id, the same value the profiles
					// use as their triggered-recording schedule. Unlike the network item, it is
					// marked SystemDefined.
					Child child42 = new Child();
					child42.Properties = null;

					child42.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
					child42.Path.Add(defaultGuid);
					child42.Name = "Storage";
					child42.UniqueSoftwareId = child42.Name;
					child42.SystemDefined = true;
					child42.Locked = false;
					child42.CreationDate = new DateTimeOffset(dateCreated);
					child42.UpdatedDate = new DateTimeOffset(dateCreated);
					child42.EntityVersion = 13;
					child42.Id = defaultGuid;
					child42.Type = "NetworkSummaryItem"; // Examples; ProjectSummary, NetworkSummary, DevicePlacement
					data.Children.Add(child42);
				}
				{
					// Second schedule, filed under the storage item through its Path. It differs
					// from the network schedule only in Days and Id.
					Child child43 = new Child();
					child43.Properties = null;
					{
						var guid4 = String.Format("Child_{0}", Guid.NewGuid());

						child43.Type = "Schedule";
						child43.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
						child43.Path.Add(defaultGuid);
						child43.Path.Add(guid4);
						child43.Start = "11-01"; // MM-DD
						child43.End = "12-30"; // MM-DD
						child43.Days = 127;
						child43.Locked = false;
						child43.CreationDate = new DateTimeOffset(dateCreated);
						child43.UpdatedDate = new DateTimeOffset(dateCreated);
						child43.EntityVersion = 13;
						child43.Id = guid4;
						data.Children.Add(child43);
					}
				}
			}

			return data;
		}

		/// <summary>
		/// Takes out of data.Children the door controllers, doors, "Door" relations, "Reader"
		/// accessories and every relation whose type contains "Reader", then appends them again at
		/// the end. Each controller comes first, followed by the doors and Door relations whose
		/// Path contains its Id. Then come its readers, each followed by the relations whose
		/// ChildId is that reader. A record in these groups that sits under no controller's Id is
		/// not added back and so leaves the export.
		/// </summary>
		private void CleanupAccessories(SiteDesignerData data)
		{
			var doorcontrollers = data.Children.Where(x => x?.Properties?.DoorController != null).ToList();
			var doors = data.Children.Where(x => x.Properties?.Door != null).ToList();
			var doorrelations = data.Children.Where(x => x.RelationType == "Door").ToList();
			var readers = data.Children.Where(x => x.Properties?.Accessory?.Category == "Reader").ToList();
			var readerrelations = data.Children.Where(x => x.RelationType != null && x.RelationType.Contains("Reader")).ToList();
			// The groups were copied with ToList above, so removing items from data.Children here
			// does not disturb these loops.
			foreach (var var in doorcontrollers)
			{
				data.Children.Remove(var);
			}
			foreach (var var in doors)
			{
				data.Children.Remove(var);
			}
			foreach (var var in doorrelations)
			{
				data.Children.Remove(var);
			}
			foreach (var var in readers)
			{
				data.Children.Remove(var);
			}
			foreach (var var in readerrelations)
			{
				data.Children.Remove(var);
			}

			// Example: for a controller with Id C, a door whose Path is [project, C, D] is
			// re-added right after that controller.
			foreach (var doorcontroller in doorcontrollers)
			{
				data.Children.Add(doorcontroller);
				data.Children.AddRange(doors.Where(x => x.Path.Contains(doorcontroller.Id)).ToList());
				data.Children.AddRange(doorrelations.Where(x => x.Path.Contains(doorcontroller.Id)).ToList());
				var controllerreaders = readers.Where(x => x.Path.Contains(doorcontroller.Id)).ToList();
				foreach (var reader in controllerreaders)
				{
					data.Children.Add(reader);
					data.Children.AddRange(readerrelations.Where(x => x.ChildId == reader.Id).ToList());
				}
			}
		}

		/// <summary>
		/// Fills the device-specific Properties slot through the helper for its UnitType, then sets
		/// the other slots to null so that only one kind of product data is serialized. A UnitType
		/// with no case leaves child.Properties as it was.
		/// </summary>
		private static void AssignGenericProduct(string defaultProfileToUse, FenbeVo camera, Child child, UnitType ty)
		{
			switch (ty)
			{
				case UnitType.Camera:
				{
					AssignCameraProperties(defaultProfileToUse, camera, child);
					child.Properties.Speaker = null;
					child.Properties.RadarDetector = null;
					child.Properties.PAC = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Encoder = null;
					child.Properties.Decoder = null;
					child.Properties.Lens = null;
					break;
				}
				case UnitType.Speaker:
				{
					AssignSpeakerProperties(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.RadarDetector = null;
					child.Properties.PAC = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Encoder = null;
					child.Properties.Decoder = null;
					child.Properties.Lens = null;
					break;
				}
				case UnitType.RadarDetector:
				{
					AssignRadarDetectorProperties(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.Speaker = null;
					child.Properties.PAC = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Encoder = null;
					child.Properties.Decoder = null;
					child.Properties.Lens = null;
					break;
				}
				// Alerter has no helper. It gets an empty Alerter, and all other slots are
				// cleared, Environment and Accessory included.
				case UnitType.Alerter:
				{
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
				}
				case UnitType.CardReader:
				{
					AssignCardReaderDeviceProperties(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.PAC = null;
					child.Properties.Speaker = null;
					child.Properties.RadarDetector = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Encoder = null;
					child.Properties.Decoder = null;
					child.Properties.Lens = null;
					// The "Reader" category set here is what CleanupAccessories uses to find
					// reader records.
					child.Properties.Accessory = new Accessory() { Category = "Reader" };
					break;
				}
				case UnitType.DoorController:
				{
					AssignDoorModule(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.Speaker = null;
					child.Properties.RadarDetector = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Encoder = null;
					child.Properties.Decoder = null;
					child.Properties.PAC = null;
					child.Properties.Lens = null;
					// The DoorController object set here is what CleanupAccessories uses to pick
					// out door controllers.
					child.Properties.DoorController = new DoorController();
					break;
				}
				// IO relays and network readers reuse the door module helper but get no
				// DoorController, so CleanupAccessories does not treat them as controllers.
				case UnitType.NetworkIORelay:
				case UnitType.NetworkReaders:
				{
					AssignDoorModule(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.Speaker = null;
					child.Properties.RadarDetector = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Encoder = null;
					child.Properties.Decoder = null;
					child.Properties.Lens = null;
					break;
				}
				case UnitType.PeopleCounter:
				{
					AssignPeopleCounterProperties(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.Speaker = null;
					child.Properties.RadarDetector = null;
					child.Properties.PAC = null;
					child.Properties.Encoder = null;
					child.Properties.Decoder = null;
					child.Properties.Lens = null;
					break;
				}
				case UnitType.VideoEncodeer:
				{
					AssignEncoderProperties(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.Speaker = null;
					child.Properties.RadarDetector = null;
					child.Properties.PAC = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Decoder = null;
					child.Properties.Lens = null;
					break;
				}
				case UnitType.VideoDecoder:
				{
					AssignDecoderProperties(defaultProfileToUse, camera, child);
					child.Properties.Camera = null;
					child.Properties.Speaker = null;
					child.Properties.RadarDetector = null;
					child.Properties.PAC = null;
					child.Properties.PeopleCounter = null;
					child.Properties.Encoder = null;
					child.Properties.Lens = null;
					break;
				}
				case UnitType.MainUnit:
				{
					AssignMainUnitProperties(defaultProfileToUse, camera, child);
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
				case UnitType.SensorUnit:
				{
					AssignSensorProperties(defaultProfileToUse, camera, child);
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
		}

		/// <summary>
		/// Returns the element's Wiring Profile text, or twnc when the parameter is missing or
		/// empty. This matches the fallback in GenerateWiringProfilePrefs, so for the same element
		/// list every returned value is a key in the map.
		/// </summary>
		private string GetProfileProperty(Element element)
		{
			string defaultVal = "twnc";
			Parameter profile = element.LookupParameter("Wiring Profile");
			if (profile != null)
			{
				var tempVal = profile.AsString();
				if (String.IsNullOrEmpty(tempVal))
				{
					tempVal = "twnc";
				}
				return tempVal;
			}
			return defaultVal;
		}

		/// <summary>
		/// Walks the elements and adds each non-empty Wiring Profile value that is not yet a key,
		/// with a new Child_ GUID as its PROFILE Id. The map's comparer makes this check ignore
		/// case. Empty values count as twnc, which is already present. Returns true once any
		/// element has the parameter at all.
		/// </summary>
		private bool GenerateWiringProfilePrefs(List<Element> electricalEquipmentAndFixtures, ref Dictionary<String, String> prefixToConstant)
		{
			Element elem = default;
			bool hasDifferentDefaults = false;
			foreach (var element in electricalEquipmentAndFixtures)
			{ elem = element;
				Parameter profile = elem.LookupParameter("Wiring Profile");
				if (profile == null)
				{
					continue;
				}
				var preferredProfile = profile.AsString();
				if (String.IsNullOrEmpty(preferredProfile))
				{
					preferredProfile = "twnc";
				}

				List<KeyValuePair<string, string>> dict = prefixToConstant.Where(x => x.Key.ToLower() == preferredProfile.ToLower()).ToList();
				var val = dict?.FirstOrDefault();
				var tempVal = String.Empty;

				hasDifferentDefaults = true;
				// COME UP WITH A UNIQUE DEFAULT PROFILE & WIRING
				tempVal = preferredProfile;

				// Example: values "Lobby", "lobby" and "Garage" on three elements add two entries,
				// Lobby and Garage, because the second value matches the first key when case is
				// ignored.
				if (!prefixToConstant.ContainsKey(tempVal))
				{
					var key1 = String.Format("Child_{0}", Guid.NewGuid());
					var val1 = tempVal;
					prefixToConstant.Add(val1, key1);
				}
			}

			prefixToConstant.ContainsKey("hidden");
			return hasDifferentDefaults;
		}

		/// <summary>
		/// Builds one PROFILE record with the indoor scenario. Its Id is the map value that the
		/// device helpers receive as defaultProfileToUse. Triggered recording points at scheduleId,
		/// while continuous recording and live view have no schedule.
		/// </summary>
		private void AssignAdvanced(DateTime dateCreated, string profileId, string scheduleId, SiteDesignerData data, string profileName)
		{
			Child child28 = new Child();
			child28.Properties = null;
			child28.Type = "PROFILE";
			child28.Id = profileId;
			child28.EntityVersion = 13;
			child28.Path = new List<string>();
			child28.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
			child28.Path.Add(profileId);
			child28.CreationDate = new DateTimeOffset(dateCreated);
			child28.UpdatedDate = new DateTimeOffset(dateCreated);
			child28.Name = profileName;
			child28.UniqueSoftwareId = profileName;
			child28.Scenario = new Scenario() { ScenarioId = "Indoor", SceneDetails = 1800, NightLighting = 2, LightStart = "21:30:00", LightEnd = "06:15:00" };
			child28.TriggeredRecording = new ContinuousRecording()
																					{
																						FrameRate = 25,
																						Compression = 30,
																						DayMotion = 3,
																						DayTriggerTime = 25,
																						NightMotion = 1,
																						NightTriggerTime = 5,
																						Schedule = scheduleId,
																						VideoEncoding = "H264",
																						Resolution = "1280x720"
																					};
			child28.ContinuousRecording = new ContinuousRecording()
																			{
																				FrameRate = 15,
																				Compression = 30,
																				DayMotion = 3,
																				DayTriggerTime = 25,
																				NightMotion = 1,
																				NightTriggerTime = 5,
																				Schedule = null,
																				VideoEncoding = "H264",
																				Resolution = "1280x720"
																			};
			child28.LiveView = new ContinuousRecording()
																	{
																		FrameRate = 25,
																		Compression = 30,
																		DayMotion = 3,
																		DayTriggerTime = 25,
																		NightMotion = 1,
																		NightTriggerTime = 5,
																		Schedule = null,
																		VideoEncoding = "H264",
																		Resolution = "1280x720"
																	};
			child28.Audio = new Audio() { LiveViewEnabled = false, RecordingEnabled = false };
			child28.Zipstream = new Zipstream() { GopDefault = 32, GopMax = 300, GopMode = "Dynamic", ZipStrength = 10 };
			child28.Storage = new Storage() { RetentionTime = 7 };
			child28.Locked = false;
			data.Children.Add(child28);
		}

		/// <summary>
		/// Builds the same record as AssignAdvanced, except for the outdoor scenario and its
		/// SceneDetails value.
		/// </summary>
		private void AssignAdvancedAlternate(DateTime dateCreated, string profileId, string scheduleId, SiteDesignerData data, string profileName)
		{
			Child child29 = new Child();
			child29.Properties = null;
			child29.Type = "PROFILE";
			child29.Id = profileId;
			child29.EntityVersion = 13;
			child29.Path = new List<string>();
			child29.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
			child29.Path.Add(profileId);
			child29.CreationDate = new DateTimeOffset(dateCreated);
			child29.UpdatedDate = new DateTimeOffset(dateCreated);
			child29.Name = profileName;
			child29.UniqueSoftwareId = profileName;
			child29.Scenario = new Scenario() { ScenarioId = "Outdoor", SceneDetails = 780, NightLighting = 2, LightStart = "21:30:00", LightEnd = "06:15:00" };
			child29.TriggeredRecording = new ContinuousRecording()
																					{
																						FrameRate = 25,
																						Compression = 30,
																						DayMotion = 3,
																						DayTriggerTime = 25,
																						NightMotion = 1,
																						NightTriggerTime = 5,
																						Schedule = scheduleId,
																						VideoEncoding = "H264",
																						Resolution = "1280x720"
																					};
			child29.ContinuousRecording = new ContinuousRecording()
																			{
																				FrameRate = 15,
																				Compression = 30,
																				DayMotion = 3,
																				DayTriggerTime = 25,
																				NightMotion = 1,
																				NightTriggerTime = 5,
																				Schedule = null,
																				VideoEncoding = "H264",
																				Resolution = "1280x720"
																			};
			child29.LiveView = new ContinuousRecording()
																	{
																		FrameRate = 25,
																		Compression = 30,
																		DayMotion = 3,
																		DayTriggerTime = 25,
																		NightMotion = 1,
																		NightTriggerTime = 5,
																		Schedule = null,
																		VideoEncoding = "H264",
																		Resolution = "1280x720"
																	};
			child29.Audio = new Audio() { LiveViewEnabled = false, RecordingEnabled = false };
			child29.Zipstream = new Zipstream() { GopDefault = 32, GopMax = 300, GopMode = "Dynamic", ZipStrength = 10 };
			child29.Storage = new Storage() { RetentionTime = 7 };
			child29.Locked = false;
			data.Children.Add(child29);
		}

		// EDGE DEVICE --> MAINUNIT
		private long GetLensPIA(FenbeVo camera, int option)
		{
			var lensguid = String.Empty;
			long val = -1;
			lensguid = String.Empty;
			switch (option)
			{
				case 0:
				{
					lensguid = camera.LensID.Split(':').LastOrDefault().Trim();
					break;
				}
				case 1:
				{
					lensguid = camera.LensID1.Split(':').LastOrDefault().Trim();
					break;
				}
				case 2:
				{
					lensguid = camera.LensID2.Split(':').LastOrDefault().Trim();
					break;
				}
				case 3:
				{
					lensguid = camera.LensID3.Split(':').LastOrDefault().Trim();
					break;
				}
				case 4:
				{
					lensguid = camera.LensID4.Split(':').LastOrDefault().Trim();
					break;
				}
			}
			bool result = long.TryParse(lensguid, out val);
			if (result)
			{
				return val;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// Adds a lens device record under the parent device and a ContainedBy relation of type
		/// Lens linking the two; nothing is added when GetLensPIA returns -1.
		/// </summary>
		private void AssignEmbeddedLens(DateTime dateCreated, SiteDesignerData data, FenbeVo camera, Child child, int option)
		{
			var lenspia = GetLensPIA(camera, option);
			if (lenspia > -1)
			{
				Child child29 = new Child();
				var childGuid7 = String.Format("Child_{0}", Guid.NewGuid());
				child29.Properties = new Properties();
				child29.Properties.Accessory = null;
				child29.Properties.Camera = null;
				child29.Properties.RadarDetector = null;
				child29.Properties.Speaker = null;
				child29.Properties.MainUnit = null;
				child29.Properties.SensorUnit = null;
				child29.Properties.PeopleCounter = null;
				child29.Properties.PAC = null;
				child29.Properties.Encoder = null;
				child29.Properties.Decoder = null;
				child29.Properties.Environment = null;
				if (option == 0)
				{
					child29.Properties.Lens = new Lens();
				}
				else
				{
					// Option 0 leaves SensorIndex unset. Options 1 to 4 map to SensorIndex 0 to 3;
					// for example, option 2 gives SensorIndex 1.
					child29.Properties.Lens = new Lens() { SensorIndex = option - 1 };
				}
				child29.Type = "Device";
				child29.ProductId = lenspia;
				child29.Id = childGuid7;
				child29.EntityVersion = 13;
				child29.Path = new List<string>();
				child29.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
				child29.Path.Add(child.Id);
				child29.Path.Add(childGuid7);
				child29.UpdatedDate = new DateTimeOffset(dateCreated);
				child29.CreationDate = new DateTimeOffset(dateCreated);
				child29.Name = string.Empty;
				child29.Description = string.Empty;
				child29.Notes = string.Empty;
				child29.Quantity = 1;
				data.Children.Add(child29);

				// The relation record sits beside the lens under the device in Path and joins the
				// two through ParentId and ChildId.
				Child child30 = new Child();
				var childGuid8 = String.Format("Child_{0}", Guid.NewGuid());
				child30.Properties = null;
				child30.ParentId = child.Id;
				child30.ChildId = childGuid7;
				child30.Path = new List<string>();
				child30.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
				child30.Path.Add(child.Id);
				child30.Path.Add(childGuid8);
				child30.RelationType = "Lens";
				child30.Type = "ContainedBy";
				child30.Id = childGuid8;
				child30.EntityVersion = 13;
				child30.UpdatedDate = new DateTimeOffset(dateCreated);
				child30.CreationDate = new DateTimeOffset(dateCreated);
				data.Children.Add(child30);
			}
		}

		/// <summary>
		/// The PlacementPIA check repeats the caller's, so a direct call with 0 adds nothing. The
		/// placement record carries an empty CustomItemPrices in its Environment slot and is tied
		/// to the device by a ContainedBy relation of type Placement.
		/// </summary>
		private void AssignEmbeddedUnitPlacement(DateTime dateCreated, SiteDesignerData data, FenbeVo camera, Child child)
		{
			if (camera.PlacementPIA != 0)
			{
				Child child33 = new Child();
				var childGuid11 = String.Format("Child_{0}", Guid.NewGuid());
				child33.Properties = new Properties();
				child33.Properties.Accessory = null;
				child33.Properties.Camera = null;
				child33.Properties.RadarDetector = null;
				child33.Properties.Speaker = null;
				child33.Properties.MainUnit = null;
				child33.Properties.SensorUnit = null;
				child33.Properties.PeopleCounter = null;
				child33.Properties.PAC = null;
				child33.Properties.Encoder = null;
				child33.Properties.Decoder = null;
				child33.Properties.Lens = null;
				child33.Properties.Environment = new CustomItemPrices();
				child33.Type = "Device";
				child33.ProductId = camera.PlacementPIA;
				child33.Id = childGuid11;
				child33.EntityVersion = 13;
				child33.Path = new List<string>();
				child33.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
				child33.Path.Add(child.Id);
				child33.Path.Add(childGuid11);
				child33.UpdatedDate = new DateTimeOffset(dateCreated);
				child33.CreationDate = new DateTimeOffset(dateCreated);
				child33.Name = string.Empty;
				child33.Description = string.Empty;
				child33.Notes = string.Empty;
				child33.Quantity = 1;
				data.Children.Add(child33);

				Child child34 = new Child();
				var childGuid12 = String.Format("Child_{0}", Guid.NewGuid());
				child34.Properties = null;
				child34.ParentId = child.Id;
				child34.ChildId = childGuid11;
				child34.Path = new List<string>();
				child34.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
				child34.Path.Add(child.Id);
				child34.Path.Add(childGuid12);
				child34.RelationType = "Placement";
				child34.Type = "ContainedBy";
				child34.Id = childGuid12;
				child34.EntityVersion = 13;
				child34.UpdatedDate = new DateTimeOffset(dateCreated);
				child34.CreationDate = new DateTimeOffset(dateCreated);
				data.Children.Add(child34);
			}
		}

		/// <summary>
		/// Creates an accessory device record under the given device, with an empty Accessory slot,
		/// and returns it so the caller can link it by Id. The Id is a fresh GUID, while
		/// uniqueSoftwareId comes from the caller.
		/// </summary>
		private Child AssignEnvironment(string uniqueSoftwareId, DateTime dateCreated, SiteDesignerData data, Child child, long? productId)
		{
			Child child31 = new Child();
			var childGuid9 = String.Format("Child_{0}", Guid.NewGuid());
			child31.Properties = new Properties();
			child31.Properties.Accessory = new Accessory();
			child31.Properties.Camera = null;
			child31.Properties.RadarDetector = null;
			child31.Properties.Speaker = null;
			child31.Properties.MainUnit = null;
			child31.Properties.SensorUnit = null;
			child31.Properties.Decoder = null;
			child31.Properties.Encoder = null;
			child31.Properties.PAC = null;
			child31.Properties.PeopleCounter = null;
			child31.Properties.Environment = null;
			child31.Properties.Lens = null;
			child31.Type = "Device";
			child31.ProductId = productId;
			child31.Id = childGuid9;
			child31.EntityVersion = 13;
			child31.Path = new List<string>();
			child31.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
			child31.Path.Add(child.Id);
			child31.Path.Add(childGuid9);
			child31.UpdatedDate = new DateTimeOffset(dateCreated);
			child31.CreationDate = new DateTimeOffset(dateCreated);
			child31.Name = string.Empty;
			child31.Description = string.Empty;
			child31.Notes = string.Empty;
			child31.Quantity = 1;
			child31.UniqueSoftwareId = uniqueSoftwareId;
			data.Children.Add(child31);
			return child31;
		}

		/// <summary>
		/// Adds a ContainedBy relation with the given label as RelationType, the device as ParentId
		/// and the accessory Id as ChildId, filed under the device in Path.
		/// </summary>
		private void AssignEnvironmentRelationship(DateTime dateCreated, SiteDesignerData data, Child child, string childguid, string relationship)
		{
			Child child32 = new Child();
			var childGuid10 = String.Format("Child_{0}", Guid.NewGuid());
			child32.Properties = null;
			child32.ParentId = child.Id;
			child32.ChildId = childguid;
			child32.Path = new List<string>();
			child32.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
			child32.Path.Add(child.Id);
			child32.Path.Add(childGuid10);
			child32.RelationType = relationship;
			child32.Type = "ContainedBy";
			child32.Id = childGuid10;
			child32.EntityVersion = 13;
			child32.UpdatedDate = new DateTimeOffset(dateCreated);
			child32.CreationDate = new DateTimeOffset(dateCreated);
			data.Children.Add(child32);
		}

		/// <summary>
		/// Builds the same relation as the overload above, but takes the parent as an Id string, so
		/// it can link records for which no Child object is at hand.
		/// </summary>
		private void AssignEnvironmentRelationship(DateTime dateCreated, SiteDesignerData data, string childpardent, string childguid, string relationship)
		{
			Child child33 = new Child();
			var childGuid11 = String.Format("Child_{0}", Guid.NewGuid());
			child33.Properties = null;
			child33.ParentId = childpardent;
			child33.ChildId = childguid;
			child33.Path = new List<string>();
			child33.Path.Add("Project_" + _doc.Document.ProjectInformation.UniqueId.ToString());
			child33.Path.Add(childpardent);
			child33.Path.Add(childGuid11);
			child33.RelationType = relationship;
			child33.Type = "ContainedBy";
			child33.Id = childGuid11;
			child33.EntityVersion = 13;
			child33.UpdatedDate = new DateTimeOffset(dateCreated);
			child33.CreationDate = new DateTimeOffset(dateCreated);
			data.Children.Add(child33);
		}
	}// END CLASS
}
