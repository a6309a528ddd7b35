/*
 * Holds a settings document that can be read from a file, a JSON string or a web service by access
 * code, and written back as JSON text or a file, with the current culture switched to en-US around
 * each conversion. The static helpers turn a camera's Revit family instance into settings data:
 * accessory entries from its nonzero part ids, a mounting environment, and a sensor unit attached
 * to the main unit whose id holds the unique id of the panel feeding the camera. Other helpers
 * build display names and export floor plan images, and SiteDesignerSettingsItem wraps one
 * SettingsItem for display.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using PelteDex.Functions.AllaZa.Classes.AzureServices;
using PelteDex.Functions.AllaZa.Classes.Translations;
using PelteDex.Functions.AllaZa.Windows;
using PelteDex.Models;
using CmdResult = Autodesk.Revit.UI.Result;
using Grid = Autodesk.Revit.DB.Grid;
using Level = Autodesk.Revit.DB.Level;
using View = Autodesk.Revit.DB.View;
using PelteDex.Properties;
using static PelteDex.Functions.AllaZa.Classes.BlobService.BlobStorageService;
using AecSetting;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Functions.AllaZa.Classes.AxisRestServices;
using Autodesk.Revit.DB.ExtensibleStorage;
using ExternalDefinitions = PelteDex.Classes.RevitExtensions.ExternalDefinitions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using Newtonsoft.Json;
using Autodesk.Revit.DB.Electrical;
using System.Linq;
using System.Globalization;
using Newtonsoft.Json.Converters;
using RestSharp;


namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public partial class SiteDesignerSettings
    {
        #region private backing fields
        private string _fileVersion;

        private string _fileType;

        /// <summary>
        /// Starts as an empty object, so aecSettings is written out unless it is set to null, while
        /// _Settings starts null and stays out of the JSON until assigned.
        /// </summary>
        private AecSettings _aecSettings = new AecSettings();

        private Settings _Settings;
        #endregion


        #region Public Properties

        /// <summary>
        /// Order 1 puts fileVersion ahead of the other three properties, which share Order 2, and
        /// each of the four is left out of the JSON while it is null.
        /// </summary>
        [JsonProperty(PropertyName = "fileVersion", Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public string FileVersion { get => _fileVersion; set => _fileVersion = value; }

        [JsonProperty(PropertyName = "fileType", Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public string FileType { get => _fileType; set => _fileType = value; }

        [JsonProperty(PropertyName = "aecSettings", Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public AecSettings AecSettings { get => _aecSettings; set => _aecSettings = value; }

        [JsonProperty(PropertyName = "settings", Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public Settings Settings { get => _Settings; set => _Settings = value; }

        #endregion


        #region Methods
        /// <summary>
        /// Serialize object to JSON string.
        /// </summary>
        /// <param name="jsonFormat">Format of produced json</param>
        public string ToJsonString(JsonFormat jsonFormat)
        {
            // Set culture to en-US for consistent json formatting
            var defaultCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            // serialization
            JsonSerializer serializer = new JsonSerializer();
            // DateTime values are converted to UTC and then written with millisecond precision and
            // a space between date and time; ToJson sets up the same converter, so the string and
            // file outputs match.
            serializer.Converters.Add(new IsoDateTimeConverter()
            {
                DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff",
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });
            // This drops null members of nested objects as well, not only the four properties
            // marked above.
            serializer.NullValueHandling = NullValueHandling.Ignore;

            var sw = new StringWriter();
            using (var writer = new JsonTextWriter(sw))
            {
                // Any other JsonFormat value leaves the writer at its default of no indentation,
                // so the JSON comes out on a single line.
                switch (jsonFormat)
                {
                    case JsonFormat.Pretty:
                        writer.Formatting = Formatting.Indented;
                        writer.Indentation = 4;
                        break;

                    case JsonFormat.PrettyTabbed:
                        // Indentation is not set here, so it keeps the writer's default of 2 and
                        // each nesting level gets two tab characters.
                        writer.IndentChar = '\t';
                        writer.Formatting = Formatting.Indented;
                        break;
                };

                serializer.Serialize(writer, this);
            }

            // Set current culture back
            CultureInfo.CurrentCulture = defaultCulture;

            // Return json string
            string json = sw.ToString();
            return json;
        }


        /// <summary>
        /// Serialize object to json file.
        /// </summary>
        /// <param name="path">File name</param>
        /// <param name="jsonFormat">Format of produced json</param>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // Set to true only once serialization finishes; any exception while writing the
            // temporary file makes the method return false instead of throwing.
            bool success;

            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";

            // serialization
            JsonSerializer serializer = new JsonSerializer();
            serializer.Converters.Add(new IsoDateTimeConverter()
            {
                DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff",
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });
            serializer.NullValueHandling = NullValueHandling.Ignore;

            try
            {
                // StreamWriter creates or truncates the .tmp file, and a throw during serialization
                // can leave a partial .tmp file behind before false is returned.
                using (var sw = new StreamWriter(tmp))
                using (var writer = new JsonTextWriter(sw))
                {
                    // Same format handling as ToJsonString: Pretty indents by four spaces and
                    // PrettyTabbed by two tabs per level.
                    switch (jsonFormat)
                    {
                        case JsonFormat.Pretty:
                            writer.Formatting = Formatting.Indented;
                            writer.Indentation = 4;
                            break;

                        case JsonFormat.PrettyTabbed:
                            writer.IndentChar = '\t';
                            writer.Formatting = Formatting.Indented;
                            break;
                    };

                    serializer.Serialize(writer, this);
                }
                success = true;
            }
            catch
            {
                return false;
            }

            // Only then is an existing file deleted
            bool fileExists = File.Exists(path);
            // The existing target must be deleted first because File.Move throws when the
            // destination already exists; a failure to delete or move propagates to the caller
            // rather than returning false.
            if (fileExists) 
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                    throw;
                }
            }
            File.Move(tmp, path);

            // Always true here, since every failure path above either returned false or threw.
            return success;
        }

        /// <summary>
        /// Builds one accessory entry for a camera element. The id is "Accessory" + the element's
        /// UniqueId + name, so an element with UniqueId U and name "Mounting" gets
        /// "AccessoryUMounting", and one element gets a distinct id per name. The name is left
        /// empty, quantity is fixed at 1, and the category is both set and added to the categories
        /// list.
        /// </summary>
        private static Accessory GetNewAccessory(Element element, string name, string category, string relationType, long piaId)
        {
            var settingsItem = new SettingsItem
            {
                id = "Accessory" + element.UniqueId + name,
                piaId = piaId,
                name = string.Empty,
                quantity = 1,
            };
            var accessory = new Accessory(settingsItem)
            {
                category = category,
                relationType = relationType,
            };
            accessory.categories.Add(category);
            return accessory;
        }

        /// <summary>
        /// Adds one accessory for each nonzero part id on the camera, at most four, in the fixed
        /// order mounting, housing accessories, mounting accessories, accessories. A zero id means
        /// no entry, so a camera with only MountingTypePIA set gives a one-item list.
        /// </summary>
        internal static List<Accessory> GetAccessoriesFromCamera(AxisCamera cam, Element element)
        {
            var accessoriesList = new List<Accessory>();
            if (cam.MountingTypePIA != 0)
            {
                // Each entry gets its own relation type: part of requirement for the mount,
                // recommended for housing accessories, and part of system for mounting
                // accessories.
                accessoriesList.Add(GetNewAccessory(element, "Mounting", Resources.AccessoriesCategory, Resources.MountsPartOfRequirement, cam.MountingTypePIA));
            }
            if (cam.HousingAccessoriesTypePIA != 0)
            {
                accessoriesList.Add(GetNewAccessory(element, "HousingAccessories", Resources.AccessoriesCategory, Resources.RecommendedAccessories, cam.HousingAccessoriesTypePIA));
            }
            if (cam.MountingAccessoriesTypePIA != 0)
            {
                accessoriesList.Add(GetNewAccessory(element, "MountingAccessories", Resources.AccessoriesCategory, Resources.PartOfSystem, cam.MountingAccessoriesTypePIA));
            }
            if (cam.AccessoriesTypePIA != 0)
            {
                // Uses its own "Accessories" name, so its id differs from the entries above.
                accessoriesList.Add(GetNewAccessory(element, "Accessories", Resources.NetworkCategory, Resources.NetworkCategory, cam.AccessoriesTypePIA));
            }
            return accessoriesList;

        }

      
        internal static void GetSystemSettingsFromCamera(AxisCamera cam, Settings settings)
        {

        }

        /// <summary>
        /// Sets the item's mounting environment only when the camera has a nonzero placement id;
        /// otherwise the item's existing environment is kept. The id takes a fresh Guid on each
        /// call, so two calls for the same camera give two different ids.
        /// </summary>
        internal static void GetSettingsItemFromCamera(AxisCamera cam, SettingsItem settingsItem)
        {
            if (cam.PlacementPIA != 0)
            {
                settingsItem.environment = new MountingEnvironment()
                {
                    id = "MountingEnvironment" + Guid.NewGuid(),
                    piaId = cam.PlacementPIA,
                };
            }


        }

        /// <summary>
        /// Attaches the camera as a sensor unit to the main unit of the panel that feeds it. For
        /// each electrical system of the camera's family instance, it gathers the owners of every
        /// connector referenced by the system's connectors. It keeps those in the electrical
        /// equipment category and picks the one whose name equals the system's panel name, ignoring
        /// case.
        /// </summary>
        internal static void GetSettingsFromCamera(AxisCamera cam, Settings settings)
        {
            var electricalSytems = cam.FamilyInstance.MEPModel.GetElectricalSystems();
            Element electricalSystem = null;
            foreach (ElectricalSystem system in electricalSytems)
            {
                if (system != null)
                {
                    var elements = new List<Element>();
                    var connectors = system?.ConnectorManager?.Connectors;
                    foreach (Connector mainConnector in connectors)
                    {
                        foreach (Connector item in mainConnector.AllRefs)
                        {
                            elements.Add(item.Owner);
                        }
                    }
                    // The null-conditional on e makes a null owner compare as null, so that owner
                    // is skipped.
                    var electricalPanels = elements.Where(e => e?.Category.Id.IntegerValue == (int)BuiltInCategory.OST_ElectricalEquipment).ToList();
                    foreach (var panel in electricalPanels)
                    {
                        if (panel.Name.ToLower() == system.PanelName.ToLower())
                        {
                            // A main unit is matched when its id contains the panel's UniqueId;
                            // when none matches, nothing is added but the search still stops.
                            var mainUnit = settings.items.mainUnits.Where(m => m.id.Contains(panel.UniqueId)).FirstOrDefault();
                            if (mainUnit != null)
                                mainUnit.sensorUnits.Add(new SettingsItem
                                {
                                    id = "SensorUnit" + cam.FamilyInstance.UniqueId.ToString(), // Don't change this id or updates won't work            
                                    linkedId = "CameraSensorUnit" + cam.FamilyInstance.UniqueId.ToString(),
                                    piaId = cam.PIAID,
                                    name = GetCameraName(cam),
                                    quantity = 1,
                                });
                            // electricalSystem holds the matched panel and serves only as a found
                            // flag. The break below stops after the first system with a matching
                            // panel, so a camera fed by several systems is added at most once.
                            electricalSystem = panel; break;
                        }
                    }

                    if (electricalSystem != null)
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null when the file does not exist. A read or parse error propagates; the
        /// culture is restored in every case.
        /// </summary>
        public static SiteDesignerSettings Load(string path)
        {
            // Set culture to en-US for consistent formatting
            var defaultCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            FileInfo fi = new FileInfo(path);
            // The culture is restored here because this early return comes before the try/finally
            // below.
            if (!fi.Exists)
            {
                // If the file doesn't exist, return null
                CultureInfo.CurrentCulture = defaultCulture;
                return null;
            }
            SiteDesignerSettings siteDesignerSettings;
            // Parsing uses Converter.Settings, not the date converter that ToJson sets up.
            try
            {
                // Read json as string
                String json = File.ReadAllText(path);
                // deserialize json to datas
                siteDesignerSettings = JsonConvert.DeserializeObject<SiteDesignerSettings>(json, Converter.Settings);
            }
            finally
            {
                // Set current culture back
                CultureInfo.CurrentCulture = defaultCulture;
            }

            // Return deserialized json
            return siteDesignerSettings;
        }
        /// <summary>
        /// Fetches a settings document from the web service for an access code. The code is
        /// appended to the query string of the systems endpoint, the call blocks until the
        /// asynchronous request completes, and the response body is parsed with Converter.Settings.
        /// Any exception from the request or the parse is caught, so the method then returns null,
        /// and the culture is restored afterwards either way.
        /// </summary>
        public static SiteDesignerSettings ByAccessCode(string accesscode)
        {
            SiteDesignerSettings siteDesignerSettings = null;
            // Set culture to en-US for consistent formatting
            var defaultCulture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                var options = new RestClientOptions("https://sd.axis.com")
                {
                    
                };
                RestRequest request = new RestRequest();
                RestClient client = new RestClient(options);
                request = new RestRequest("/api/systems/?code=" + accesscode, Method.Get);
                request.RequestFormat = DataFormat.Json;
                // GetAwaiter().GetResult() waits synchronously and rethrows the first exception
                // directly rather than wrapped in an AggregateException.
                var response = client.ExecuteAsync(request).GetAwaiter().GetResult();
                siteDesignerSettings = JsonConvert.DeserializeObject<SiteDesignerSettings>(response.Content, Converter.Settings);

            }
            catch (Exception)
            {

            }
            // Set current culture back
            CultureInfo.CurrentCulture = defaultCulture;

            // Return deserialized json
            return siteDesignerSettings;
        }
        /// <summary>
        /// A parse error propagates; the culture is restored in every case.
        /// </summary>
        public static SiteDesignerSettings FromJson(string json)
        {

            // Set culture to en-US for consistent formatting
            var defaultCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            SiteDesignerSettings siteDesignerSettings;
            try
            {
                // deserialize json to datas
                siteDesignerSettings = JsonConvert.DeserializeObject<SiteDesignerSettings>(json, Converter.Settings);
            }
            finally
            {
                // Set current culture back
                CultureInfo.CurrentCulture = defaultCulture;
            }

            // Return deserialized json
            return siteDesignerSettings;
        }
        /// <summary>
        /// Builds the display name from the instance's name and number parameters and falls back to
        /// the family name when both are empty or missing. For example, name "Lobby" with number
        /// "12" gives "Lobby / 12", only "12" gives "12", and neither gives the family name.
        /// </summary>
        public static string GetCameraName(AxisCamera cam)
        {
            string name = cam.FamilySymbol.FamilyName;
            string newName = string.Empty;
            string newNumber = string.Empty;
            var nameParameter = cam.FamilyInstance.GetNameParameter();
            if (nameParameter != null)
            {
                newName = nameParameter.AsString() ?? string.Empty;
            }
            var numberParameter = cam.FamilyInstance.GetNumberParameter();
            if (numberParameter != null)
            {
                newNumber = numberParameter?.AsString() ?? string.Empty;
            }
            if (!String.IsNullOrEmpty(newName) || !string.IsNullOrEmpty(newNumber))
            {
                if (!string.IsNullOrEmpty(newName) && string.IsNullOrEmpty(newNumber))
                {
                    name = newName ?? string.Empty;
                }
                else if (string.IsNullOrEmpty(newName) && !string.IsNullOrEmpty(newNumber))
                {
                    name = newNumber ?? string.Empty;
                }
                else
                {
                    // Reached only when both values are non-empty; GetCameraNumber splits on this
                    // " / " separator.
                    name = newName + " / " + newNumber;
                }

            }
            return name;
        }
        /// <summary>
        /// Returns the text after the last " / " in the item name, so "Lobby / 12" gives "12". A
        /// name without the separator is returned whole, so "Lobby" also comes back as the number.
        /// </summary>
        public static string GetCameraNumber(SettingsItem item)
        {
            item.name.Contains(" / ");
            var result = item.name.Split(new[] { " / " }, StringSplitOptions.None).LastOrDefault();
            return result;
        }
        private static void GetCameraNameFromRevit(AxisCamera cam, ref Camera camSettings)
        {
           

        }
        /// <summary>
        /// Exports the visible region of the current view to savePath as a PNG image, 6400 pixels
        /// along the horizontal fit direction, at 300 DPI. The export runs inside a transaction
        /// that is always rolled back, so no model change is kept. Returns true whenever the export
        /// does not throw.
        /// </summary>
        private static bool ExportAxisCAD1(Document document, string savePath)
        {
            var imageExportOptions = new ImageExportOptions();
            bool returnvalue = false;
            using (Transaction transaction = new Transaction(document))
            {
                transaction.Start(PelteDex.Properties.Resources.PlaceCameraFromCsv);
                imageExportOptions.ZoomType = ZoomFitType.FitToPage;
                imageExportOptions.PixelSize = 6400;
                imageExportOptions.ImageResolution = ImageResolution.DPI_300;
                imageExportOptions.FitDirection = FitDirectionType.Horizontal;
                imageExportOptions.ExportRange = ExportRange.VisibleRegionOfCurrentView;
                imageExportOptions.HLRandWFViewsFileType = Autodesk.Revit.DB.ImageFileType.PNG;
                imageExportOptions.FilePath = savePath;
                imageExportOptions.ShadowViewsFileType = Autodesk.Revit.DB.ImageFileType.PNG;
                document.ExportImage(imageExportOptions);
                transaction.RollBack();
                returnvalue = true;
            }
            return returnvalue;
        }
        /// <summary>
        /// Walks all non-template view elements. For each floor plan, it asks the UI to switch to
        /// that view, looks among the open UI views for one with the same id, zooms it to fit and
        /// exports the image to savePath. Always returns true.
        /// </summary>
        private static bool ExportAxisCADViewsWithCameras(UIDocument uiDocument, string savePath)
        {
            var collector = new FilteredElementCollector(uiDocument.Document);
            IList<Element> _sheets = collector.OfCategory(BuiltInCategory.OST_Views).WhereElementIsNotElementType().ToElements();
            foreach (View sheet in _sheets)
            {
                if (sheet.IsTemplate == true)
                {
                    continue;
                }
                // The view type is compared by its name, so only ViewType.FloorPlan views are
                // exported.
                if (sheet.ViewType.ToString() == "FloorPlan")
                {
                    uiDocument.RequestViewChange(sheet);
                    var activeView = uiDocument.GetOpenUIViews();
                    foreach (var view in activeView)
                    {
                        if (view.ViewId.Equals(sheet.Id))
                        {
                            UIView uiView = view as UIView;
                            uiView.ZoomToFit();
                            
                            var viewCorners = uiView.GetZoomCorners();
                            var crop = sheet.CropBox;
                            ExportAxisCAD1(uiDocument.Document, savePath);
                            break;

                        }
                    }
                }
            }
            return true;
        }
        #endregion

        
    }
    /// <summary>
    /// Wraps one SettingsItem for display and selection. Every property except Selected reads
    /// through to the wrapped item, so replacing SettingsItem changes all of them, and ElementId
    /// also writes through. Properties marked Browsable(false) are hidden from property grids, and
    /// Name and Number come from the camera name helpers.
    /// </summary>
    public class SiteDesignerSettingsItem
    {
        private SettingsItem _settingsItem;
        private bool _selected;

        public SiteDesignerSettingsItem(SettingsItem item)
        {
            _settingsItem = item;
        }

        [System.ComponentModel.Browsable(false)]
        public SettingsItem SettingsItem { get { return _settingsItem; } set { _settingsItem = value; } }
        public bool Selected { get { return _selected; } set { _selected = value; } }
        [System.ComponentModel.Browsable(false)]
        public List<Networksetting> NetworkSettings => _settingsItem.networkSettings;
        [System.ComponentModel.Browsable(false)]
        public string Id => _settingsItem.id;
        public long? ElementId { get => _settingsItem.ElementId; set => _settingsItem.ElementId = value; }
        [System.ComponentModel.Browsable(false)]
        public string Revision => _settingsItem.revision;
        public string Name => SiteDesignerSettings.GetCameraName(_settingsItem);
        public string Number => SiteDesignerSettings.GetCameraNumber(_settingsItem);
        public string Description => _settingsItem.description;
        public string Notes => _settingsItem.notes;
        [System.ComponentModel.Browsable(false)]
        public int Quantity => _settingsItem.quantity;
        public List<Accessory> Accessories => _settingsItem.accessories;
        [System.ComponentModel.Browsable(false)]
        public string LinkedId => _settingsItem.linkedId;
        public MountingEnvironment Environment => _settingsItem.environment;
        public string ModelName => _settingsItem.modelName;
        public string ModelShortName => _settingsItem.modelShortName;
        public string ProductVariantName => _settingsItem.productVariantName;
        public long? PiaId => _settingsItem.piaId;
    }
}
