/*
 * Builds, writes and reads the JSON layout of a Revit project's devices.
 * GenerateSiteDesignerSettings turns each accepted element with a non-zero PIAID into a
 * SettingsItem, names it with GetName and attaches the output of GetAccessories. It then files a
 * typed copy in the matching Settings.items list according to the element's UnitType, and passes
 * the deferred FenbeVo objects to HandleLink. ToJson saves the object through a temporary file,
 * while Load, FromJson and ByAccessCode read it from a file, a string or a web service under the
 * en-US culture and restore the previous culture afterwards. ExportMap and FindMap render floor
 * plan views to an image file.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.FenbeVos.Functions;
using PelteDex.Classes.RevitExtensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public partial class SiteDesignerSettings
    {
        private string _fileVersion;
        private string _fileType;
        private Settings _settings;

        /// <summary>
        /// The top-level properties are written as fileVersion, fileType and settings and are left
        /// out when null; FileType and Settings share Order 2, so only FileVersion is pinned to
        /// come first.
        /// </summary>
        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string FileVersion
        {
            get
            {
                return this._fileVersion;
            }
            set
            {
                this._fileVersion = value;
            }
        }

        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType
        {
            get
            {
                return this._fileType;
            }
            set
            {
                this._fileType = value;
            }
        }

        [JsonProperty("settings", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public Settings Settings
        {
            get
            {
                return this._settings;
            }
            set
            {
                this._settings = value;
            }
        }

        /// <summary>
        /// Returns false only when the temporary file cannot be written; a failure deleting the old
        /// file throws, and File.Move errors propagate as well.
        /// </summary>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";

            // Uses its own serializer rather than Converter.Settings, so the file can differ from
            // the string produced by the Serialize.ToJson extension.
            JsonSerializer jsonSerializer = new JsonSerializer();
            // Dates are converted to UTC before they are formatted with this pattern.
            jsonSerializer.Converters.Add(new IsoDateTimeConverter()
            {
                DateTimeFormat = "yyyyMMddTHH:mm:ss.fffzzz",
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });

            // Null members are skipped at every level, not only the three top-level properties
            // marked with NullValueHandling.Ignore.
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;

            try
            {
                using (StreamWriter streamWriter = new StreamWriter(tmp))
                {
                    using (JsonTextWriter writer = new JsonTextWriter(streamWriter))
                    {
                        // A JsonFormat value with no case here keeps the writer's default,
                        // unindented output.
                        switch (jsonFormat)
                        {
                            case JsonFormat.Pretty:
                                writer.Formatting = Formatting.Indented;
                                writer.Indentation = 4;
                                break;
                            case JsonFormat.PrettyTabbed:
                                // Indentation stays at the writer's default count, applied as tab
                                // characters.
                                writer.IndentChar = '\t';
                                writer.Formatting = Formatting.Indented;
                                break;
                        }
                        jsonSerializer.Serialize(writer, this);
                    }
                }
            }
            catch
            {
                return false;
            }
            // Only then is an existing file deleted.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                    // A delete failure goes to the caller instead of returning false, and the new
                    // JSON is then left only in the .tmp file.
                    throw;
                }
            }
            // File.Move will not replace an existing file, which is why the old one is deleted
            // first.
            File.Move(tmp, path);
            return true;
        }

        /// <summary>
        /// Builds a layout from the security-device and generic-model elements the FenbeVo filter
        /// accepts; card readers and sensor units are linked only after every device is placed.
        /// </summary>
        public static SiteDesignerSettings GenerateSiteDesignerSettings(UIDocument uIDocument)
        {
            List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
            builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
            builtInCategories.Add(BuiltInCategory.OST_GenericModel);
            List<Element> elements = uIDocument.Document.GetElements(builtInCategories, true);
            // Elements that are not FamilyInstances reach CalveLio as null after the as-cast.
            List<Element> list = elements.Where(a => FenbeVo.CalveLio(a as FamilyInstance)).ToList();
            SiteDesignerSettings siteDesignerSetting = new SiteDesignerSettings() { };
            UIDocument item = uIDocument;
            // These two values are fixed for every export, whatever the project.
            siteDesignerSetting.FileVersion = "1.0.0";
            siteDesignerSetting.FileType = "Cameras facility layout";
            siteDesignerSetting.Settings = new Settings();
            Settings settings = siteDesignerSetting.Settings;
            // The settings id uses the project information's UniqueId; item ids below use the same
            // urn:uuid: prefix with each element's UniqueId.
            settings.id = "urn:uuid:" + item.Document.ProjectInformation.UniqueId.ToString();
            settings.name = item.Document.ProjectInformation.Name;
            settings.notes = "This Axis Design and installation model is a service of http://www.axis.com It can be viewed in a web browser using Bing Maps: https://www.bing.com/maps/sandbox/?q=facility+layout?mapp=&auth=0&mapcss=&fid=";
            // Local time; ToJson's date converter shifts it to UTC when writing a file.
            settings.exportDate = DateTime.Now;
            // Card readers and sensor units are parked here instead of becoming items in the
            // switch.
            List<FenbeVo> accessPointings = new List<FenbeVo>();
            foreach (Element element in list)
            {
                FenbeVo fenbeVo = new FenbeVo(element);

                //only export objects with a PIAID
                if (fenbeVo.PIAID == 0)
                    continue;

                //get name
                string name = GetName(fenbeVo);

                UnitType unitType = fenbeVo.UnitType;

                bool flag = fenbeVo.GenericProductCategory;

                if (flag)
                {
                    string lower = fenbeVo.FamilySymbol.Name.ToLower();
                    lower.Contains("main unit");
                }

                // One SettingsItem per element with quantity 1, so identical devices give separate
                // entries; id carries the urn:uuid: prefix, while linkedId is the bare UniqueId
                // that ties the entry back to the Revit element.
                SettingsItem settingsItem = new SettingsItem()
                {
                    id = "urn:uuid:" + element.UniqueId.ToString(),
                    linkedId = element.UniqueId.ToString() ?? string.Empty,
                    piaId = new long?(fenbeVo.PIAID),
                    name = name,
                    quantity = 1,
                    accessories = GetAccessories(fenbeVo, element)
                };

                UnitType unitType1 = unitType;
                UnitType unitTypes = unitType1;
                // There is no default case, so a UnitType not listed here adds nothing to
                // settings.items and the element is left out of the export.
                switch (unitTypes)
                {
                    case UnitType.Camera:
                        {
                            Camera camera = new Camera(settingsItem);
                            settings.items.cameras.Add(camera);
                            break;
                        }
                    case UnitType.Speaker:
                        {
                            Speaker speaker = new Speaker(settingsItem);
                            settings.items.speakers.Add(speaker);
                            // Set after the constructor copy, so every exported speaker has height
                            // 0.
                            speaker.installationHeight = 0.00;
                            break;
                        }
                    case UnitType.RadarDetector:
                        {
                            Radar radar = new Radar(settingsItem);
                            settings.items.radars.Add(radar);
                            break;
                        }
                    case UnitType.Alerter:
                        {
                            Alerter alerter = new Alerter(settingsItem);
                            settings.items.alerters.Add(alerter);
                            break;
                        }
                    case UnitType.CardReader:
                        {
                            // The SettingsItem built above, accessories included, is not used for
                            // card readers; only the FenbeVo goes on to HandleLink.
                            accessPointings.Add(fenbeVo);
                            break;
                        }
                    case UnitType.DoorController:
                        {
                            Physicalaccesscontroller accessController = new Physicalaccesscontroller(settingsItem);
                            settings.items.physicalAccessControllers.Add(accessController);
                            break;
                        }
                    // IO relays and network readers are exported as physical access controllers,
                    // in the same list as door controllers.
                    case UnitType.NetworkIORelay:
                    case UnitType.NetworkReaders:
                        {
                            Physicalaccesscontroller accessController = new Physicalaccesscontroller(settingsItem);
                            settings.items.physicalAccessControllers.Add(accessController);
                            break;
                        }
                    case UnitType.PeopleCounter:
                        {
                            Peoplecounter peopleCounter = new Peoplecounter(settingsItem);
                            settings.items.peopleCounters.Add(peopleCounter);
                            break;
                        }
                    case UnitType.VideoEncodeer:
                        {
                            Encoder encoder = new Encoder(settingsItem);
                            settings.items.encoders.Add(encoder);
                            break;
                        }
                    case UnitType.VideoDecoder:
                        {
                            Decoder decoder = new Decoder(settingsItem);
                            settings.items.decoders.Add(decoder);
                            break;
                        }
                    case UnitType.MainUnit:
                        {
                            MainUnit mainUnit = new MainUnit(settingsItem);
                            settings.items.mainUnits.Add(mainUnit);
                            break;
                        }
                    case UnitType.SensorUnit:
                        {
                            accessPointings.Add(fenbeVo);
                            break;
                        }
                }
            }

            // Each parked FenbeVo is handed over in the order the elements were collected,
            // together with the settings that by now hold every other item.
            foreach (FenbeVo accessPointing in accessPointings)
            {
                HandleLink(accessPointing, settings);
            }
            return siteDesignerSetting;
        }

        /// <summary>
        /// Builds an accessory whose id is the element's id plus a suffix, for example UniqueId abc
        /// with suffix _mt gives urn:uuid:abc_mt, and whose piaId is the device's own PIAID.
        /// </summary>
        private static Accessory CreateAccessory(FenbeVo camera, Element element, string suffix, string category)
        {
            SettingsItem settingsItem = new SettingsItem()
            {
                id = "urn:uuid:" + element.UniqueId + suffix,
                piaId = new long?(camera.PIAID)
            };

            Accessory accessory = new Accessory(settingsItem)
            {
                category = category
            };
            // The category is stored both in the single category field and in the categories list.
            accessory.categories.Add(category);
            return accessory;
        }

        /// <summary>
        /// Each of the four PIA values is checked on its own, so a device gets zero to four
        /// accessories and never a null list. With only MountingTypePIA and AccessoriesTypePIA
        /// non-zero, the list holds an id ending _mt under Mounting and one ending _ac under
        /// Accessory; the suffixes keep ids distinct within an element.
        /// </summary>
        private static List<Accessory> GetAccessories(FenbeVo camera, Element element)
        {
            List<Accessory> accessories = new List<Accessory>();
            if (camera.MountingTypePIA != 0)
            {
                accessories.Add(CreateAccessory(camera, element, "_mt", "Mounting"));
            }

            if (camera.HousingAccessoriesTypePIA != 0)
            {
                // Housing and mounting accessories are also filed under Mounting; only the general
                // accessory uses Accessory.
                accessories.Add(CreateAccessory(camera, element, "_ha", "Mounting"));
            }

            if (camera.MountingAccessoriesTypePIA != 0)
            {
                accessories.Add(CreateAccessory(camera, element, "_ma", "Mounting"));
            }

            if (camera.AccessoriesTypePIA != 0)
            {
                accessories.Add(CreateAccessory(camera, element, "_ac", "Accessory"));
            }

            List<Accessory> accessories1 = accessories;
            return accessories1;
        }

        private static void HandleCamera(FenbeVo camera, ref Camera item)
        {
        }

        /// <summary>
        /// Exports the current view to a PNG at path inside a transaction that is rolled back, so
        /// no document change is kept. It returns true once ExportImage finishes; an exception from
        /// the export propagates after the transaction is disposed.
        /// </summary>
        private static bool ExportMap(Document document, string path)
        {
            bool isExported = false;
            using (Transaction transaction = new Transaction(document))
            {
                try
                {
                    transaction.Start("Temporary export transaction");
                    // Fits the visible region of the current view to 6400 pixels across at 300 DPI
                    // and writes PNG for both hidden-line and shaded views.
                    ImageExportOptions options = new ImageExportOptions()
                    {
                        ZoomType = ZoomFitType.FitToPage,
                        PixelSize = 6400,
                        ImageResolution = ImageResolution.DPI_300,
                        FitDirection = FitDirectionType.Horizontal,
                        ExportRange = ExportRange.VisibleRegionOfCurrentView,
                        HLRandWFViewsFileType = ImageFileType.PNG,
                        FilePath = path,
                        ShadowViewsFileType = ImageFileType.PNG
                    };

                    document.ExportImage(options);
                    transaction.RollBack();
                    isExported = true;
                }
                finally
                {
                    transaction.Dispose();
                }
            }
            return isExported;
        }

        /// <summary>
        /// Walks every non-template floor plan, asks Revit to show it, and exports the matching
        /// open UIView after zooming it to fit; it returns true whether or not any image was
        /// written.
        /// </summary>
        private static bool FindMap(UIDocument uiDocument, string path)
        {
            IList<Element> elementCollectors;
            UIView uIView;
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(uiDocument.Document);
            // Only view instances are collected, not view types.
            elementCollectors = filteredElementCollector.OfCategory(BuiltInCategory.OST_Views).WhereElementIsNotElementType().ToElements();
            foreach (Element elementCollector in elementCollectors)
            {
                View view = elementCollector as View;

                if (view.IsTemplate)
                    continue;

                // Compares the ViewType name, so only ViewType.FloorPlan views pass and every
                // other view type is skipped.
                if (view.ViewType.ToString() == "FloorPlan")
                {
                    uiDocument.RequestViewChange(view);
                    // The view is exported only if an open UIView with the same id is found among
                    // the open views.
                    IList<UIView> openUIViews = uiDocument.GetOpenUIViews();
                    foreach (UIView uIView1 in openUIViews)
                    {
                        bool flag = uIView1.ViewId.Equals(view.Id);
                        if (!flag)
                        {
                            continue;
                        }
                        uIView = uIView1;
                        uIView.ZoomToFit();
                        uIView.GetZoomCorners();
                        BoundingBoxXYZ cropBox = view.CropBox;
                        ExportMap(uiDocument.Document, path);
                        // This break leaves only the UIView loop; the outer loop goes on to the
                        // next view.
                        break;
                    }
                }
                else
                {
                    continue;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null when the file does not exist; read and JSON errors are not caught and reach
        /// the caller.
        /// </summary>
        public static SiteDesignerSettings Load(string path)
        {
            SiteDesignerSettings siteDesignerSetting;
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            // en-US is set for the duration of parsing so that culture-dependent conversions, such
            // as decimal separators, do not follow the user's regional settings.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                if (!fileInfo.Exists)
                {
                    siteDesignerSetting = null;
                }
                else
                {
                    string str = File.ReadAllText(path);
                    SiteDesignerSettings siteDesignerSetting1 = JsonConvert.DeserializeObject<SiteDesignerSettings>(str, Converter.Settings);
                    siteDesignerSetting = siteDesignerSetting1;
                }
            }
            finally
            {
                // Restored in every case, including a missing file or a parse exception.
                CultureInfo.CurrentCulture = currentCulture;
            }
            return siteDesignerSetting;
        }

        /// <summary>
        /// Fetches a layout from a web service by access code and returns null on any failure,
        /// because every exception inside the inner try is swallowed.
        /// </summary>
        public static SiteDesignerSettings ByAccessCode(string accesscode)
        {
            SiteDesignerSettings siteDesignerSetting = null;
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            try
            {
                try
                {
                    // Set inside the inner try, yet still undone by the outer finally, even when
                    // an exception was swallowed.
                    CultureInfo.CurrentCulture = new CultureInfo("en-US");
                    var options = new RestClientOptions("https://appservicekaba2.azurewebsites.net");
                    var request = new RestRequest();
                    RestClient restClient = new RestClient(options);
                    // The access code is appended as is to the code query parameter of the request
                    // path.
                    RestRequest restRequest = new RestRequest(string.Concat("/getaxisconfiguration?code=", accesscode));
                    restRequest.RequestFormat = DataFormat.Json;
                    // Blocks on the asynchronous call until the response arrives.
                    var response = restClient.ExecuteAsync(restRequest).GetAwaiter().GetResult();

                    // The response body is parsed with the same Converter.Settings as Load and
                    // FromJson.
                    siteDesignerSetting = JsonConvert.DeserializeObject<SiteDesignerSettings>(response.Content, Converter.Settings);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = currentCulture;
            }
            return siteDesignerSetting;
        }

        /// <summary>
        /// Same en-US parsing as Load; the culture is restored even if parsing throws.
        /// </summary>
        public static SiteDesignerSettings FromJson(string json)
        {
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                return JsonConvert.DeserializeObject<SiteDesignerSettings>(json, Converter.Settings);
            }
            finally
            {
                CultureInfo.CurrentCulture = currentCulture;
            }
        }

        /// <summary>
        /// Chooses the display name from the instance's name and number parameters, falling back to
        /// the family name when both are empty or missing. A name alone gives the name, a number
        /// alone gives the number, and both give name - number, so Lobby and 12 give Lobby - 12.
        /// </summary>
        private static string GetName(FenbeVo camera)
        {
            string familyName = camera.FamilySymbol.FamilyName;
            string str = string.Empty;
            string str1 = string.Empty;
            Autodesk.Revit.DB.Parameter nameParameter = camera.FamilyInstance.GetNameParameter();
            bool flag = nameParameter != null;
            if (flag)
            {
                // A parameter that exists but has no string value counts as empty.
                str = nameParameter.AsString() ?? string.Empty;
            }
            Autodesk.Revit.DB.Parameter numberParameter = camera.FamilyInstance.GetNumberParameter();
            bool flag1 = numberParameter != null;
            if (flag1)
            {
                str1 = numberParameter?.AsString() ?? string.Empty;
            }
            bool flag2 = !string.IsNullOrEmpty(str) || !string.IsNullOrEmpty(str1);
            if (flag2)
            {
                bool flag3 = !string.IsNullOrEmpty(str) && string.IsNullOrEmpty(str1);
                if (flag3)
                {
                    familyName = str ?? string.Empty;
                }
                else
                {
                    bool flag4 = string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(str1);
                    if (flag4)
                    {
                        familyName = str1 ?? string.Empty;
                    }
                    else
                    {
                        familyName = str + " - " + str1;
                    }
                }
            }
            return familyName;
        }
    }
}
