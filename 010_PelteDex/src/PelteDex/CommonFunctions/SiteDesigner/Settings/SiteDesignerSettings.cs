/*
 * Builds, saves and loads the site designer settings object that is written as JSON.
 * GenerateSiteDesignerSettings scans a Revit document's security devices and electrical equipment.
 * It turns each accepted element with a nonzero PIAID into a typed item in the Settings.items
 * lists, and hands card readers and sensor units to UpdateParents once every other item exists.
 * ToJson writes the result through a temporary file, while Load, FromJson and ByAccessCode read it
 * back from a file, a string or a web service, each parsing under en-US culture with
 * JsonSettingsHolder.JsonSettings. ExportImage and AddImages export PNG images of elevation views
 * from the open document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PelteDex.PridaDor.Functions;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public partial class SiteDesignerSettings
    {
        /// <summary>
        /// fileVersion, fileType and settings are the top-level JSON keys, and each is left out of
        /// the output when null.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore, PropertyName = "fileVersion")]
        public string FileVersion { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore, PropertyName = "fileType")]
        public string FileType { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore, PropertyName = "settings")]
        public Settings Settings { get; set; }

        /// <summary>
        /// Serialize these settings to a JSON file.
        /// </summary>
        /// <param name="path">Target file; an existing file is replaced.</param>
        /// <param name="jsonFormat">Whether to prettify the serialized output. See <see cref="JsonFormat"/> for more detail.</param>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // result is set only on the success path; every failure before the move either returns
            // false or throws.
            bool result;
            
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";

            // This serializer, not the JsonSettingsHolder.JsonSettings the readers use, controls
            // the written output.
            var serializer = new JsonSerializer();
            // Dates are converted to UTC before formatting, so exportDate, taken from local
            // DateTime.Now, gets a trailing Z. For example, 14:30 local time at UTC+2 is written
            // as 12:30:00Z, and seconds are the finest unit kept.
            serializer.Converters.Add(new IsoDateTimeConverter
            {
                DateTimeStyles = DateTimeStyles.AdjustToUniversal, DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ"
            });
            // Nulls are dropped for every property, including those on nested items that carry no
            // attribute of their own.
            serializer.NullValueHandling = NullValueHandling.Ignore;

            // Any failure while writing or serializing is reported as false; the .tmp file may
            // be partly written at that point.
            try
            {
                // Creating the StreamWriter replaces any .tmp file left behind by an earlier
                // failed call.
                using (StreamWriter sw = new StreamWriter(tmp))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    // Pretty indents four spaces per level. PrettyTabbed uses tab characters but
                    // keeps the writer's default indentation count, so each level gets that many
                    // tabs. Condensed and any other value leave Formatting at None, which gives a
                    // single line.
                    switch (jsonFormat)
                    {
                        case JsonFormat.Pretty:
                            writer.Formatting = Formatting.Indented;
                            ((JsonTextWriter)writer).Indentation = 4;
                            break;
                        case JsonFormat.PrettyTabbed:
                            ((JsonTextWriter)writer).IndentChar = '\t';
                            writer.Formatting = Formatting.Indented;
                            break;
                        case JsonFormat.Condensed:
                            break;
                        default:
                            break;
                    }

                    // The whole object, with Settings and all its item lists, is written in one
                    // call; the using blocks flush and close the writers before the move.
                    serializer.Serialize(writer, this);
                }

                result = true;
            }
            catch
            {
                return false;
            }

            // Only then is the existing file removed; if the delete throws, the exception
            // reaches the caller instead of becoming a false return.
            if (File.Exists(path))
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
            // File.Move also throws to the caller on failure, so a true result means the file at
            // path now holds the new JSON.
            File.Move(tmp, path);

            return result;
        }

        /// <summary>
        /// Builds the settings from the security and electrical equipment in the document, keeping
        /// only elements AxisCamera.IsZenneRia accepts.
        /// </summary>
        public static SiteDesignerSettings GenerateSiteDesignerSettings(UIDocument uIDocument)
        {
            Settings commonSettings;
            SiteDesignerSettings settings = new SiteDesignerSettings();
            UIDocument uiDocument = uIDocument;

            // Only these two categories are searched, so devices placed in any other category are
            // not exported.
            List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
            builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
            builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);

            var unsortedElements =
                Classes.RevitExtensions.DocumentExtension.GetElements(uiDocument.Document, builtInCategories, true);

            // Each element is cast to FamilyInstance before the check, so an element of another
            // kind reaches IsZenneRia as null.
            var allAxisElements = unsortedElements
                .Where(a => AxisCamera.IsZenneRia(a as FamilyInstance))
                .ToList();


            settings.FileVersion = "1.3.0";
            settings.FileType = "site-designer-settings";
            settings.Settings = new Settings();
            commonSettings = settings.Settings;
            // The id and the name both come from the project information, so exporting the same
            // project twice gives the same id.
            commonSettings.id = "xxx-yyyyyyyy-yyyy-yyyy-yyyy-yyyyyyyyyyyy-zzzz:" +
                               uiDocument.Document.ProjectInformation.UniqueId;

            commonSettings.name = uiDocument.Document.ProjectInformation.Name;
            commonSettings.notes = "xxx-yyyyyyyy-yyyy-yyyy-yyyy-yyyyyyyyyyyy-zzzz";
            // This is stored as local time; ToJson converts it to UTC when writing.
            commonSettings.exportDate = DateTime.Now;

            // Card readers and sensor units are collected here instead of becoming items in the
            // first pass.
            List<AxisCamera> pridaDorNotSensors = new List<AxisCamera>();

            //update settings
            foreach (Element a in allAxisElements)
            {
                AxisCamera axisCamera = new AxisCamera(a);

                // An element with a PIAID of 0 produces no item and no accessories.
                if (axisCamera.PIAID == 0)
                {

                }
                else
                {
                    // See ElementFullName: the label and number from the instance parameters, or
                    // else the family name.
                    string name_ = ElementFullName(axisCamera);
                    UnitType unitType = axisCamera.UnitType;
                    bool generic = axisCamera.GenericProductCategory;

                    if (generic)
                    {
                        string fsName = axisCamera.FamilySymbol.Name.ToLower();
                        bool isNVR = fsName.Contains("nvr");
                    }

                    // One SettingsItem holds the fields common to every kind, and the switch below
                    // wraps it in the type that matches the unit. linkedId is the element's Revit
                    // UniqueId, and piaId is the PIAID widened to long.
                    SettingsItem settingsItem = new SettingsItem()
                    {
                        id = "xxx_" + a.UniqueId.ToString(),
                        linkedId = a.UniqueId.ToString() ?? String.Empty,
                        piaId = (long)axisCamera.PIAID,
                        name = name_,
                        quantity = 1,
                        accessories = CreateAccessories(axisCamera, a)
                    };

                    // Door controllers, network IO relays and network readers all go into
                    // physicalAccessControllers. A unit type with no case here produces nothing,
                    // so a new UnitType needs its own case before it is exported.
                    switch (unitType)
                    {
                        case UnitType.Camera:
                            var newCamera = new Camera(settingsItem);
                            commonSettings.items.cameras.Add(newCamera);
                            break;
                        case UnitType.Speaker:
                            var newSpeaker = new Speaker(settingsItem);
                            commonSettings.items.speakers.Add(newSpeaker);

                            // Speakers are exported with an installation height of 0.
                            newSpeaker.installationHeight = 0.0;

                            break;
                        case UnitType.RadarDetector:
                            var newRadar = new Radar(settingsItem);
                            commonSettings.items.radars.Add(newRadar);
                            break;
                        case UnitType.Alerter:
                            var newAlerter = new Alerter(settingsItem);
                            commonSettings.items.alerters.Add(newAlerter);
                            break;
                        case UnitType.CardReader:

                            // The card reader's SettingsItem is dropped here; only the AxisCamera
                            // is kept for the second pass.
                            pridaDorNotSensors.Add(axisCamera);
                            break;
                        case UnitType.DoorController:
                            var newAccessManager = new Physicalaccesscontroller(settingsItem);
                            commonSettings.items.physicalAccessControllers.Add(newAccessManager);

                            break;
                        case UnitType.NetworkIORelay:
                        case UnitType.NetworkReaders:
                            var newAccessManager2 = new Physicalaccesscontroller(settingsItem);
                            commonSettings.items.physicalAccessControllers.Add(newAccessManager2);
                            break;
                        case UnitType.PeopleCounter:
                            var newPeopleCounter = new Peoplecounter(settingsItem);
                            commonSettings.items.peopleCounters.Add(newPeopleCounter);

                            break;
                        case UnitType.VideoEncodeer:
                            var newEncoder = new Encoder(settingsItem);
                            commonSettings.items.encoders.Add(newEncoder);
                            break;
                        case UnitType.VideoDecoder:
                            var newDecoder = new Decoder(settingsItem);
                            commonSettings.items.decoders.Add(newDecoder);
                            break;
                        case UnitType.MainUnit:
                            var newMainUnit = new MainUnit(settingsItem);
                            commonSettings.items.mainUnits.Add(newMainUnit);
                            break;
                        case UnitType.SensorUnit:
                            pridaDorNotSensors.Add(axisCamera);
                            break;
                        default:
                            break;
                    }
                }

            }

            //update sensors
            foreach (AxisCamera a in pridaDorNotSensors)
            {
                UpdateParents(a, commonSettings);
            }

            return settings;
        }

        /// <summary>
        /// Builds one accessory whose id is the prefixed element UniqueId followed by the suffix,
        /// giving one id per suffix per element. Its piaId is the device's PIAID. The category is
        /// set both as the single category and as an entry of categories.
        /// </summary>
        private static Accessory CreateAccessory(AxisCamera axisCamera, Element element, string suffix, string categoty)
        {
            Accessory oi = new Accessory(new SettingsItem()
            {
                id = "xxx_" + element.UniqueId + suffix,
                piaId = (long)axisCamera.PIAID,
            })
            {
                category = categoty
            };

            oi.categories.Add(categoty);

            return oi;
        }

        /// <summary>
        /// Adds up to four accessories, one for each nonzero PIA type field, in this order:
        /// mounting, housing, mounting accessory, accessory. Each gets the category "custom". For
        /// example, if only MountingTypePIA and AccessoriesTypePIA are nonzero on element U, the
        /// ids end in U_mounting and U_accessory. If all four are 0, the list is empty rather than
        /// null.
        /// </summary>
        private static List<Accessory> CreateAccessories(AxisCamera a, Element element)
        {
            List<Accessory> accessories = new List<Accessory>();



            if (a.MountingTypePIA != 0)
            {
                accessories.Add(CreateAccessory(a, element, "_mounting", "custom"));
            }

            if (a.HousingAccessoriesTypePIA != 0)
            {
                accessories.Add(CreateAccessory(a, element, "_housing", "custom"));
            }

            if (a.MountingAccessoriesTypePIA != 0)
            {
                accessories.Add(CreateAccessory(a, element, "_mountingaccessory", "custom"));
            }

            if (a.AccessoriesTypePIA != 0)
            {
                accessories.Add(CreateAccessory(a, element, "_accessory", "custom"));
            }



            return accessories;
        }

        /// <summary>
        /// Returns null when the file is missing. Parsing runs under en-US culture and restores the
        /// caller's culture, also when reading or parsing throws.
        /// </summary>
        public static SiteDesignerSettings Load(string path)
        {
            CultureInfo originalCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            try
            {
                FileInfo fileInfo = new FileInfo(path);
                if (!fileInfo.Exists)
                {
                    return null;
                }

                string json = File.ReadAllText(path);
                // Parse errors are not caught here; they reach the caller after the culture has
                // been restored.
                return JsonConvert.DeserializeObject<SiteDesignerSettings>(json, JsonSettingsHolder.JsonSettings);
            }
            finally
            {
                CultureInfo.CurrentCulture = originalCulture;
            }
        }

        /// <summary>
        /// Fetches settings from the configuration web service by access code. The code is appended
        /// to the base URL as the accessKey query value, the request is sent with RestSharp, and
        /// the response body is parsed with the shared JSON settings. Any exception, from the
        /// request or from parsing, is swallowed and gives null.
        /// </summary>
        public static SiteDesignerSettings ByAccessCode(string accesscode)
        {
            SiteDesignerSettings settings = null;
            CultureInfo originalCulture = CultureInfo.CurrentCulture;

            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                string baseUrl = "https://cc-api.axis.com/configsrv/v1/projectid/";
                var options = new RestSharp.RestClientOptions(baseUrl);
                RestSharp.RestRequest restRequest = new RestSharp.RestRequest();
                var client = new RestSharp.RestClient(options);

                var request = new RestSharp.RestRequest("?accessKey=" + accesscode);
                request.RequestFormat = RestSharp.DataFormat.Json;

                // The asynchronous call is waited on synchronously, so the calling thread blocks
                // until the service answers.
                var response = client.ExecuteAsync(request).GetAwaiter().GetResult();

                settings = JsonConvert.DeserializeObject<SiteDesignerSettings>(response.Content, JsonSettingsHolder.JsonSettings);
            }
            catch (Exception)
            {

            }


            // The catch block handles every exception, so this restore is reached even though it
            // sits outside a finally block.
            CultureInfo.CurrentCulture = originalCulture;
            return settings;
        }

        /// <summary>
        /// Same culture handling as Load, without the file check; the culture is restored even if
        /// parsing throws.
        /// </summary>
        public static SiteDesignerSettings FromJson(string json)
        {
            CultureInfo originalCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            try
            {
                return JsonConvert.DeserializeObject<SiteDesignerSettings>(json, JsonSettingsHolder.JsonSettings);
            }
            finally
            {
                CultureInfo.CurrentCulture = originalCulture;
            }
        }

        /// <summary>
        /// Builds the item name from two instance parameters. A label alone gives the label, a
        /// number alone gives the number, and both together give "label - number". If both are null
        /// or empty, the family name is kept. For example, label "Lobby" and number "C12" give
        /// "Lobby - C12".
        /// </summary>
        private static string ElementFullName(AxisCamera axisCamera)
        {
            string name_ = axisCamera.FamilySymbol.FamilyName;
            string label = String.Empty;
            string number = String.Empty;

            var q = Classes.RevitExtensions.FamilyInstanceExtension.GetNameParameter(axisCamera.FamilyInstance);

            if (q != null)
            {
                label = q.AsString() ?? String.Empty;
            }


            Parameter code = Classes.RevitExtensions.FamilyInstanceExtension.GetNumberParameter(axisCamera.FamilyInstance);

            if (code != null)
            {
                number = code?.AsString() ?? String.Empty;
            }

            if (!String.IsNullOrEmpty(label) || !String.IsNullOrEmpty(number))
            {
                if (!String.IsNullOrEmpty(label) && String.IsNullOrEmpty(number))
                {
                    name_ = label ?? String.Empty;
                }
                else if (String.IsNullOrEmpty(label) && !String.IsNullOrEmpty(number))
                {
                    name_ = number ?? String.Empty;
                }
                else
                {
                    name_ = label + " - " + number;
                }
            }

            return name_;
        }

        /// <summary>
        /// Exports the visible region of the current view as a PNG at 300 DPI to path, fitted
        /// horizontally to 6400 pixels. The export runs inside a transaction that is then rolled
        /// back, so any document changes made during it are undone. An exception from the export
        /// propagates instead of producing false.
        /// </summary>
        private static bool ExportImage(Document doc, string path)
        {
            ImageExportOptions ieo = new ImageExportOptions();
            bool result = false;
            using (Transaction t = new Transaction(doc))
            {
                t.Start("IK-Export image");
                ieo.ZoomType = ZoomFitType.FitToPage;
                ieo.PixelSize = 6400;
                ieo.ImageResolution = ImageResolution.DPI_300;
                ieo.FitDirection = FitDirectionType.Horizontal;
                ieo.ExportRange = ExportRange.VisibleRegionOfCurrentView;
                ieo.HLRandWFViewsFileType = ImageFileType.PNG;
                ieo.FilePath = path;
                ieo.ShadowViewsFileType = ImageFileType.PNG;

                doc.ExportImage(ieo);
                t.RollBack();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Walks all non-template views. For each elevation it requests a view change, looks for a
        /// matching open UI view, zooms that view to fit and calls ExportImage with the same path.
        /// An elevation with no matching open UI view is skipped, and the method returns true
        /// whenever it finishes.
        /// </summary>
        private static bool AddImages(UIDocument uidoc, string path)
        {
            var document = uidoc.Document;

            var undefinedElements = new FilteredElementCollector(document).OfCategory(BuiltInCategory.OST_Views).WhereElementIsNotElementType().ToElements();

            foreach (View item in undefinedElements)
            {
                if (item.IsTemplate)
                {
                    continue;
                }

                // The view type is compared by its enum name, which matches only
                // ViewType.Elevation.
                bool isElevation = item.ViewType.ToString() == "Elevation";

               

                if (isElevation)
                {
                    uidoc.RequestViewChange(item);

                    var uiViewz = uidoc.GetOpenUIViews();

                    foreach (var u in uiViewz)
                    {
                        if (u.ViewId.Equals(item.Id))
                        {
                            UIView uiview = u;
                            uiview.ZoomToFit();
                            uiview.GetZoomCorners();
                            var a = item.CropBox;

                            ExportImage(document, path);

                            break;
                        }
                    }
                }




            }


            return true;
        }
    }
}
