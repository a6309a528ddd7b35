using PelteDex.PluginSettings;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Document = Autodesk.Revit.DB.Document;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    ///     Primary class for the additional addin data not already captured in a telepresence settings file.
    /// </summary>
    public class SiteDesignerSettings
    {
        private string fileVersion;
        private string fileType;
        private Settings settings;
        private AecSettings aecSettings = new AecSettings();

        // Define a static logger variable so that it references the
        // Logger instance named after the current class.
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        ///     Gets or Sets the FileVersion.
        /// </summary>
        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string FileVersion
        {
            get => fileVersion;
            set => fileVersion = value;
        }

        /// <summary>
        ///     Gets or Sets the FileType.
        /// </summary>
        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType
        {
            get => fileType;
            set => fileType = value;
        }

        /// <summary>
        ///     Gets or Sets the AecSettings.
        /// </summary>
        [JsonProperty("aecSettings", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public AecSettings AecSettings
        {
            get => aecSettings;
            set => aecSettings = value;
        }

        /// <summary>
        ///     Gets or Sets the Settings.
        /// </summary>
        [JsonProperty("settings", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public Settings Settings
        {
            get => settings;
            set => settings = value;
        }

        /// Generates a json string from the SiteDesignerSettings instance
        public string ToJsonString(JsonFormat jsonFormat)
        {
            // Used to define a culturally correct datetime formatter
            CultureInfo originalCulture = CultureInfo.CurrentCulture;
            // The culture is switched to en-US while serializing so dates and numbers do not
            // follow the user's locale. If Serialize throws, the original culture is not restored.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            JsonSerializer jsonSerializer = new JsonSerializer();
            jsonSerializer.Converters.Add(new IsoDateTimeConverter
            {
                DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ",
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;

            StringWriter stringwriter = new StringWriter();
            using (JsonTextWriter jsonTextWriter = new JsonTextWriter(stringwriter))
            {
                // Any format other than these two keeps the writer's default, unindented output.
                switch (jsonFormat)
                {
                    case JsonFormat.Pretty:
                        jsonTextWriter.Formatting = Formatting.Indented;
                        jsonTextWriter.Indentation = 4;
                        break;
                    case JsonFormat.PrettyTabbed:
                        jsonTextWriter.IndentChar = '\t';
                        jsonTextWriter.Formatting = Formatting.Indented;
                        break;
                }

                jsonSerializer.Serialize(jsonTextWriter, this);
            }

            CultureInfo.CurrentCulture = originalCulture;

            return stringwriter.ToString();
        }

        /// <summary>
        /// Serializes the characterization object to a json file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="jsonFormat">The json format.</param>
        /// <returns><see cref="bool"/></returns>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";

            JsonSerializer jsonSerializer = new JsonSerializer();
            jsonSerializer.Converters.Add(new IsoDateTimeConverter
            {
                DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ",
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;

            try
            {
                using (var streamWriter = new StreamWriter(tmp))
                using (JsonTextWriter jsonTextWriter = new JsonTextWriter(streamWriter))
                {
                    switch (jsonFormat)
                    {
                        case JsonFormat.Pretty:
                            jsonTextWriter.Formatting = Formatting.Indented;
                            jsonTextWriter.Indentation = 4;
                            break;
                        case JsonFormat.PrettyTabbed:
                            jsonTextWriter.IndentChar = '\t';
                            jsonTextWriter.Formatting = Formatting.Indented;
                            break;
                    }

                    jsonSerializer.Serialize(jsonTextWriter, this);
                }
            }
            // Rolling exceptions up one level as an invalid file state here is the same as a file not existing.
            catch
            {
                return false;
            }

            // Only then is an existing file deleted, and a failed delete throws to the caller.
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
            File.Move(tmp, path);

            return true;
        }

        /// <summary>
        /// Creates an Accessory entry for a given PIA relation (Mounting, Mounting accessories, Housing accessories)
        /// and returns the Accessory.
        /// </summary>
        private static Accessory MakeAccessory(
            Element element,
            string prefix,
            string category,
            string relationType,
            long piaId,
            SettingsItem settingsItem)
        {
            // Only the first accessory with this relation type is compared for reuse; a later
            // entry carrying the same piaId still leads to a new Accessory being built.
            var existing = settingsItem.accessories
                .Where(a => a.relationType == relationType)
                .ToList();

            // Optional: reuse any exact-PIA match if it exists
            if (existing.Count > 0)
            {
                var match = existing.FirstOrDefault();
                // When the first same-relation entry holds a different piaId, a fresh Accessory is
                // built below. The older entry stays in settingsItem.accessories, because the new
                // one is only returned and never added there.
                if (match.piaId == piaId)
                    return match;
            }

            // The id joins the project GUID, the element's UniqueId and the prefix. The same
            // camera and prefix therefore always give the same id, so repeated runs rebuild an
            // identical id instead of a new random one.
            var accessoryItem = new SettingsItem
            {
                id = $"{PelteDex.Classes.RevitExtensions.DocumentExtension.GetProjectGUID(element.Document)}{element.UniqueId}{prefix}",
                piaId = piaId,
                name = string.Empty,
                quantity = 1
            };

            var accessory = new Accessory(accessoryItem)
            {
                category = category,
                relationType = relationType
            };
            accessory.categories.Add(category);

            return accessory;
        }

        /// <summary>
        /// Builds the Accessory entries needed for a camera's PIAIDs
        /// and returns them.
        /// </summary>
        internal static List<Accessory> BuildAccessories(AxisCamera cam, Element element, SettingsItem settingsItem)
        {
            var prefixes = new[] { "mntacctp", "mntacctp2", "haotype" };

            //Mounting, Mounting accessories, Housing accessories

            var toProcess = new[]
            {
                ("location", (long)cam.MountingTypePIA),
                ("mount", (long)cam.MountingAccessoriesTypePIA),
                ("housing", (long)cam.HousingAccessoriesTypePIA),
            };

            // prefixIndex moves forward for every relation, built or skipped, so "location" always
            // gets the first prefix, "mount" the second and "housing" the third. Reordering
            // toProcess changes which prefix each relation receives.
            int prefixIndex = 0;

            List<Accessory> newAccessories = new List<Accessory>();

            foreach ((string accessoryType, long piaId) in toProcess)
            {
                string relationType = prefixes[prefixIndex++];

                // A PIA id of zero means no type is chosen for this relation, so nothing is built.
                if (piaId == 0)
                {
                    continue;
                }

                // Accessories that the camera's own item already lists as element accessories,
                // directly or through their parent, are left out so they are not entered twice.
                if (IsAccessoryIncluded(cam.PIAID, piaId))
                {
                    continue;
                }

                // The argument order here does not follow the parameter names. The accessory-type
                // string goes in as prefix, the looked-up string as category, and the relation's prefix as
                // relationType. In the later call the literal "Accessory of Element" lands in
                // relationType, which is the value the else branch filters on.
                newAccessories.Add(
                    MakeAccessory(element, accessoryType, StringTable.bwk(-1962649675), relationType, piaId, settingsItem));
            }

            if (cam.AccessoriesTypePIA != 0)
            {
                if (!IsAccessoryIncluded(cam.PIAID, cam.AccessoriesTypePIA))
                {
                    newAccessories.Add(
                        MakeAccessory(element, "macctp", StringTable.bwk(-1962649916), "Accessory of Element", cam.AccessoriesTypePIA, settingsItem));
                }
            }
            else
            {
                // With no accessory type on the camera, existing "Accessory of Element" entries
                // are carried over unchanged. A null settingsItem or accessories list gives an
                // empty result here, unlike the calls above, which read settingsItem.accessories
                // without a null check.
                var existing = settingsItem?.accessories?
                        .Where(a => a.relationType == "Accessory of Element")
                        .ToList() ?? new List<Accessory>();

                foreach (Accessory accessory in existing)
                {
                    newAccessories.Add(accessory);
                }
            }

            return newAccessories;
        }

        internal static void ApplySettings(AxisCamera cam, Settings settings)
        {

        }

        /// <summary>
        /// Writes the placement environment of the camera to the settings item.
        /// </summary>
        /// <param name="cam">The camera.</param>
        /// <param name="settingsItem">The settings item.</param>
        internal static void EnsurePlacementEnvironment(AxisCamera cam, SettingsItem settingsItem)
        {

            if (cam.PlacementPIA == 0)
            {
                return;
            }

            // Check for pre-existing ones and if they aren't already in the model, add it.
            if (settingsItem.environment?.piaId == cam.PlacementPIA && !string.IsNullOrEmpty(settingsItem.environment.name))
            {
                return;
            }

            string uiName = cam.PlacementEnvironmentName;

            // Each rebuild creates a new random GUID in the id, so the environment id changes
            // every time this branch runs.
            settingsItem.environment =
                new MountingEnvironment { id = $"{StringTable.bwk(-1962647949)}{System.Guid.NewGuid()}", piaId = cam.PlacementPIA, name = uiName };
        }

        /// <summary>
        /// Writes the electrical information.
        /// </summary>
        internal static void AssignReadersToDoors(AxisCamera cam, Settings settings)
        {
            
            ElectricalSystem? cameraSystem = null;

            var electricalSystems = cam.FamilyInstance.MEPModel.GetElectricalSystems();
            foreach (ElectricalSystem electricalSystem in electricalSystems)
            {
                // Only the first electrical system is ever kept. Later iterations reuse it, so the
                // loop effectively scans that one system's connectors once for each system the
                // camera has.
                if (cameraSystem == null)
                {
                    cameraSystem = electricalSystem;
                }

                if (cameraSystem == null)
                {
                    continue;
                }

                List<Element> connectedElements = new List<Element>();
                ConnectorSet? connectorsSet = cameraSystem is not null ?
                    cameraSystem.ConnectorManager?.Connectors : null;
                if (connectorsSet != null)
                {
                    foreach (Connector connector in connectorsSet)
                    {
                        foreach (Connector pairedConnector in connector.AllRefs)
                        {
                            connectedElements.Add(pairedConnector.Owner);
                        }
                    }
                }

                var electricalEquipment = connectedElements.Where(e => e != null && e.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment).ToList();

                // Get reader circuit
                Element? matchedPanel = null;
                foreach (Element equipment in electricalEquipment)
                {
                    // A paired element counts as the controller when its name equals the circuit's
                    // panel name, ignoring case. Only the first such match is used.
                    if (equipment?.Name.ToLower() == cameraSystem.PanelName.ToLower())
                    {
                        
                        // Controllers are matched by their settings id containing the panel
                        // element's UniqueId, because the stored ids embed it.
                        Physicalaccesscontroller pac = settings.items.physicalAccessControllers.Where(a => a.id.Contains(equipment.UniqueId)).FirstOrDefault();
                        
                        if (pac != null)
                        {

                            if (pac.doors == null)
                            {
                                pac.doors = new List<Door>();
                            }

                            // A controller that has no doors gets one placeholder door whose id is
                            // derived from the panel's UniqueId. The reader always goes onto the
                            // first door.
                            if (pac.doors.Count == 0)
                            {
                                var placeholderDoor = new SettingsItem
                                {
                                    id = $"{equipment.UniqueId.ToString()}-door1",
                                    linkedId = $"{equipment.UniqueId.ToString()}-door1",
                                    name = "Door 1",
                                };
                                pac.doors.Add(new Door(placeholderDoor));
                            }

                            var door = pac.doors.FirstOrDefault();

                            DoorSide doorSide = null;
                            // The reader fills side A first. Once side A exists, every further
                            // call adds the reader to side B, creating side B when it is missing.
                            if (door.sideA == null)
                            {
                                doorSide = new DoorSide();
                                doorSide.readers = new List<SettingsItem>();
                                door.sideA = doorSide;
                            }
                            else
                            {
                                doorSide = door.sideB ?? new DoorSide();
                                if (doorSide.readers == null) doorSide.readers = new List<SettingsItem>();
                                door.sideB = doorSide;
                            }

                            var reader = new SettingsItem
                            {
                                id = $"{cam.FamilyInstance.UniqueId.ToString()}",
                                linkedId = $"{cam.FamilyInstance.UniqueId.ToString()}",
                                piaId = cam.PIAID,
                                name = GetCameraName(cam),
                                quantity = 1,
                                ElementId = cam.FamilyInstance.Id.GetValue()
                            };
                            // Doors carried over from stored settings already hold the readers
                            // of the last import; a reader is not added to the door twice.
                            if (!(door.sideA?.readers?.Any(x => x.id == reader.id) ?? false) && !(door.sideB?.readers?.Any(x => x.id == reader.id) ?? false))
                            {
                                doorSide.readers.Add(reader);
                            }

                        }
                        
                        // The loop stops once the panel is found, even if there is no matching
                        // controller in the settings.
                        matchedPanel = equipment;
                        break;
                    }
                }

                if (matchedPanel != null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the electrical information.
        /// </summary>
        internal static void AssignSensorUnits(AxisCamera cam, Settings settings)
        {
            ElectricalSystem? cameraSystem = null;

            var electricalSystems = cam.FamilyInstance.MEPModel.GetElectricalSystems();
            foreach (ElectricalSystem electricalSystem in electricalSystems)
            {
                if (cameraSystem == null)
                {
                    cameraSystem = electricalSystem;
                }

                if (cameraSystem == null)
                {
                    continue;
                }

                List<Element> connectedElements = new List<Element>();
                ConnectorSet? connectorsSet = cameraSystem is not null ?
                    cameraSystem.ConnectorManager?.Connectors : null;
                if (connectorsSet != null)
                {
                    foreach (Connector connector in connectorsSet)
                    {
                        foreach (Connector pairedConnector in connector.AllRefs)
                        {
                            connectedElements.Add(pairedConnector.Owner);
                        }
                    }
                }

                var electricalEquipment = connectedElements.Where(e => e != null && e.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment).ToList();

                // Get reader circuit
                Element? matchedPanel = null;
                foreach (Element equipment in electricalEquipment)
                {
                    if (equipment?.Name.ToLower() == cameraSystem.PanelName.ToLower())
                    {
                        // This mirrors AssignReadersToDoors but adds the camera as a sensor unit
                        // of the matching main unit. sensorUnits must already exist, because it is
                        // not created here. Calling this again adds a duplicate entry.
                        MainUnit mainUnit = settings.items.mainUnits.Where(a => a.id.Contains(equipment.UniqueId)).FirstOrDefault();
                        if (mainUnit != null)
                        {
                            var sensorUnit = new SettingsItem
                            {
                                id = $"{cam.FamilyInstance.UniqueId.ToString()}",
                                linkedId = $"{cam.FamilyInstance.UniqueId.ToString()}",
                                piaId = cam.PIAID,
                                name = GetCameraName(cam),
                                quantity = 1,
                                ElementId = cam.FamilyInstance.Id.GetValue()
                            };
                            mainUnit.sensorUnits.Add(sensorUnit);
                        }
                        matchedPanel = equipment;
                        break;
                    }
                }

                if (matchedPanel != null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Loads a SD settings file from a json file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns><see cref="SiteDesignerSettings"/></returns>
        public static SiteDesignerSettings Load(string path)
        {
            // Plugin settings are loaded first, apparently because JsonConfig.SerializerSettings
            // relies on them.
            PelteDex.PluginSettings.Settings.Load();

            // Used to define a culturally correct datetime formatter
            CultureInfo originalCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            FileInfo fileInfo = new FileInfo(path);
            // A missing file gives null instead of an exception. The culture is restored before
            // returning on this path too.
            if (!fileInfo.Exists)
            {
                CultureInfo.CurrentCulture = originalCulture;
                return null;
            }

            // The culture is restored in finally, so a file that fails to read or parse does not
            // leave it en-US.
            try
            {
                string json = File.ReadAllText(path);
                return JsonConvert.DeserializeObject<SiteDesignerSettings>(json, JsonConfig.SerializerSettings);
            }
            finally
            {
                CultureInfo.CurrentCulture = originalCulture;
            }
        }

        /// <summary>
        /// Gets the AccessCode JSON from REST API.
        /// </summary>
        /// <param name="accesscode">The access code.</param>
        /// <returns><see cref="SiteDesignerSettings"/></returns>
        public static SiteDesignerSettings ByAccessCode(string accesscode)
        {
            SiteDesignerSettings sds = null;

            // Used to define a culturally correct datetime formatter
            CultureInfo originalCulture = CultureInfo.CurrentCulture;

            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                var options = new RestClientOptions(StringTable.bwk(-1962647847));
                RestRequest request = new RestRequest();
                var client = new RestClient(options);
                // The access code is inserted into the query string without escaping, so
                // characters like & or # change the request.
                request = new RestRequest($"/GetAllaZa?relationCode={accesscode}", RestSharp.Method.Get);
                request.RequestFormat = DataFormat.Json;
                // The async call is blocked on synchronously, which holds the calling (Revit)
                // thread until the service answers.
                var response = client.ExecuteAsync(request).GetAwaiter().GetResult();
                // A network, HTTP or parse failure is swallowed and gives null. Callers must treat
                // null as "not found or unavailable".
                sds = JsonConvert.DeserializeObject<SiteDesignerSettings>(response.Content, JsonConfig.SerializerSettings);
            }
            catch (System.Exception)
            {
            }

            CultureInfo.CurrentCulture = originalCulture;

            return sds;
        }

        /// <summary>
        ///     Deserializes a json string to a SiteDesignerSettings instance
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns><see cref="SiteDesignerSettings"/></returns>
        public static SiteDesignerSettings FromJson(string json)
        {
            // Used to define a culturally correct datetime formatter
            CultureInfo originalCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                return JsonConvert.DeserializeObject<SiteDesignerSettings>(json, JsonConfig.SerializerSettings);
            }
            finally
            {
                CultureInfo.CurrentCulture = originalCulture;
            }
        }

        /// <summary>
        /// Gets the camera number.
        /// </summary>
        /// <param name="cam">The cam.</param>
        /// <returns><see cref="string"/></returns>
        public static string GetCameraNumber(AxisCamera cam)
        {
            return GetCameraNumber(cam.FamilyInstance);
        }

        /// <summary>
        /// Gets the camera number.
        /// </summary>
        /// <param name="el">The element.</param>
        /// <returns><see cref="string"/></returns>
        public static string GetCameraNumber(Element el)
        {
            return el is FamilyInstance fi ? GetCameraNumber(fi) : string.Empty;
        }

        /// <summary>
        /// Gets the camera number.
        /// </summary>
        /// <param name="fi">The fi.</param>
        /// <returns><see cref="string"/></returns>
        public static string GetCameraNumber(FamilyInstance fi)
        {
            Parameter p = fi.GetNumberParameter();
            // A missing parameter and an unset value both give an empty string.
            return p != null ? (p?.AsString() ?? string.Empty) : string.Empty;
        }

        /// <summary>
        /// Sets the camera number.
        /// </summary>
        /// <param name="cam">The cam.</param>
        /// <param name="value">The value.</param>
        /// <returns><see cref="bool"/></returns>
        public static bool SetCameraNumber(AxisCamera cam, string value)
        {
            return SetCameraNumber(cam.FamilyInstance, value);
        }

        /// <summary>
        /// Sets the camera number.
        /// </summary>
        /// <param name="el">The element.</param>
        /// <param name="value">The value.</param>
        /// <returns><see cref="bool"/></returns>
        public static bool SetCameraNumber(Element el, string value)
        {
            return el is FamilyInstance fi ? SetCameraNumber(fi, value) : false;
        }

        /// <summary>
        /// Sets the camera number.
        /// </summary>
        /// <param name="fi">The fi.</param>
        /// <param name="value">The value.</param>
        /// <returns><see cref="bool"/></returns>
        public static bool SetCameraNumber(FamilyInstance fi, string value)
        {
            Parameter p = fi.GetNumberParameter();
            return p != null ? p.Set(value) : false;
        }

        /// <summary>
        /// Gets the camera name.
        /// </summary>
        /// <param name="cam">The cam.</param>
        /// <returns>A name with a parsed number.</returns>
        public static string GetCameraName(AxisCamera cam)
        {
            string result = "FenbeVo";
            string name = string.Empty;
            string number = string.Empty;

            Parameter nameParameter = cam.FamilyInstance.GetNameParameter();
            if (nameParameter != null)
            {
                name = nameParameter?.AsString() ?? string.Empty;
            }

            Parameter numberParameter = cam.FamilyInstance.GetNumberParameter();
            if (numberParameter != null)
            {
                number = numberParameter?.AsString() ?? string.Empty;
            }

            // The name comes out as "Name [Number]", for example "Lobby [A12]". With only one part
            // set, that part is returned alone, and with neither set the default "FenbeVo" is
            // returned. ParseNameAndIdentifier reverses this format.
            if (!string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(number))
            {
                if (!string.IsNullOrEmpty(name) && string.IsNullOrEmpty(number))
                {
                    result = name ?? string.Empty;
                }
                else if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(number))
                {
                    result = number ?? string.Empty;
                }
                else
                {
                    result = $"{name} [{number}]";
                }
            }

            return result;
        }
        /// <summary>
        /// Gets the camera name.
        /// </summary>
        /// <param name="el">The element.</param>
        /// <returns>A name without number.</returns>
        public static string GetCameraName(Element el)
        {
            return el is FamilyInstance fi ? GetCameraName(fi) : string.Empty;
        }

        /// <summary>
        /// Determines whether an accessory is included based on item.settings.json.
        /// Uses hierarchical logic: if accessory's parent is included, child accessories are also included.
        /// </summary>
        /// <param name="cameraPiaId">The camera PIA ID from the model assembly.</param>
        /// <param name="accessoryPiaId">The accessory PIA ID to check (could be written as accessory.piaid in item.settings.json).</param>
        /// <returns>True if the accessory should be included; otherwise false.</returns>
        public static bool IsAccessoryIncluded(long cameraPiaId, long accessoryPiaId)
        {
            Item item = SDCache.GetItemById(cameraPiaId);
            if (item == null)
            {
                return false;
            }

            // Relation types are compared ignoring case.
            var maps = item.Relations.Where(a => a.Type.ToLower() == "element-accessories").ToList();
            List<long> includedPiaIds = new List<long>();
            foreach (var map in maps)
            {
                includedPiaIds.AddRange(map.Items.Select(a => a.Id).ToList());
            }

            if (accessoryPiaId != 0)
            {

                var accessory = SDCache.GetItemById(accessoryPiaId);

                if (accessory == null)
                {
                    return false;
                }

                long parentPiaId = 0;

                // Only model elements fall back to their parent id. For other types parentPiaId
                // stays zero, and that zero only matches if zero is itself in the included list.
                if (accessory.Type == TypeEnum.ModelElement)
                {
                    parentPiaId = accessory.ParentId;
                }

                if (includedPiaIds.Contains(accessoryPiaId))
                {
                    return true;
                }

                if (includedPiaIds.Contains(parentPiaId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the camera name.
        /// </summary>
        /// <param name="fi">The fi.</param>
        /// <returns>A name without number.</returns>
        public static string GetCameraName(FamilyInstance fi)
        {
            Parameter p = fi.GetNameParameter();
            return p != null ? (p.AsString() ?? string.Empty) : string.Empty;
        }

        /// <summary>
        /// Sets the camera name.
        /// </summary>
        /// <param name="cam">The cam.</param>
        /// <param name="value">A name without number.</param>
        /// <returns><see cref="bool"/></returns>
        public static bool SetCameraName(AxisCamera cam, string value)
        {
            return SetCameraName(cam.FamilyInstance, value);
        }

        /// <summary>
        /// Sets the camera name.
        /// </summary>
        /// <param name="el">The element.</param>
        /// <param name="value">A name without number.</param>
        /// <returns><see cref="bool"/></returns>
        public static bool SetCameraName(Element el, string value)
        {
            return el is FamilyInstance fi ? SetCameraName(fi, value) : false;
        }

        /// <summary>
        /// Sets the camera name.
        /// </summary>
        /// <param name="fi">The fi.</param>
        /// <param name="value">A name without number.</param>
        /// <returns><see cref="bool"/></returns>
        public static bool SetCameraName(FamilyInstance fi, string value)
        {
            Parameter p = fi.GetNameParameter();
            return p != null ? p.Set(value) : false;
        }

        /// <summary>
        /// Gets the camera name from settings item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>A name stripped of embedded numbers.</returns>
        public static string GetCameraName(SettingsItem item)
        {
            if (item.name.Contains(" ["))
            {
                // If parsing fails, default leaves both parts null, so the full name is returned
                // unchanged.
                var (stripped, number) = ParseNameAndIdentifier(item.name) ?? default;
                if (stripped != null)
                {
                    return stripped;
                }
            }

            return item.name;
        }

        /// <summary>
        /// Gets the camera number from settings item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>A number embedded in the name.</returns>
        public static string GetCameraNumber(SettingsItem item)
        {
            // Only names containing " [" are parsed. A name like "Cam[A1]" has no space before the
            // bracket and so gives an empty number here, even though the regex would accept it.
            if (item.name.Contains(" ["))
            {
                var (stripped, number) = ParseNameAndIdentifier(item.name) ?? default;
                if (number != null)
                {
                    return number;
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Gets the camera name from the SD multi-cameras.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>The name and the index number.</returns>
        public static (string Name, int Index)? ParseNameFromSDMultiCameras(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return null;

            // Matches: name followed by " #" and a number
            var regex = new Regex(@"^(.*?)\s+#(\d+)$");
            var match = regex.Match(input);

            if (!match.Success)
                return null;

            string name = match.Groups[1].Value.Trim();
            int number = int.Parse(match.Groups[2].Value);

            return (name, number);
        }
        /// <summary>
        /// Parses a name and its embedded identifier.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>The name stripped of the embedded number, and the number.</returns>
        public static (string Name, string Number)? ParseNameAndIdentifier(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return null;

            // Matches: name, optional space, [A12]
            var regex = new Regex(@"^(?<name>.+?)\s*\[(?<number>[^\]]+)\]$");
            var match = regex.Match(input);

            if (!match.Success)
                return null;

            return (
                match.Groups["name"].Value.Trim(),
                match.Groups["number"].Value.Trim()
            );
        }

        private static void InjectSVFDoc(AxisCamera cam, ref Camera camera)
        {
        }

        /// <summary>
        /// Exports the image from a predefined view. This assumes a "Camera Attachment Report" view template
        /// has been applied to the target view.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns><see cref="bool"/></returns>
        private static bool ExportImage(Document doc, string path)
        {
            bool success = false;
            // The export runs inside a transaction that is always rolled back, so no change made
            // in the model during the export is kept. success only reports that ExportImage did
            // not throw.
            using (Transaction t = new Transaction(doc))
            {
                t.Start("Export Image");
                ImageExportOptions options = new ImageExportOptions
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

                doc.ExportImage(options);
                t.RollBack();
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Directly exports images from a view.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns><see cref="bool"/></returns>
        private static bool ExportImages(UIDocument uidoc, string path)
        {
            var views = new FilteredElementCollector(uidoc.Document).OfCategory(BuiltInCategory.OST_Views)
                .WhereElementIsNotElementType().ToElements();

            foreach (var element in views)
            {
                var view = element as View;

                // View templates cannot be shown, so they are skipped.
                if (view.IsTemplate)
                {
                    continue;
                }

                // RequestViewChange only queues the switch. The view is exported only if it is
                // already among the open UI views in this pass.
                if (view.ViewType.ToString() == "FloorPlan")
                {
                    // Open the view
                    uidoc.RequestViewChange(view);

                    IList<UIView> openUIViews = uidoc.GetOpenUIViews();

                    foreach (UIView uiview in openUIViews)
                    {
                        if (uiview.ViewId.Equals(view.Id))
                        {
                            // Get the Revit window rectangle to zoom into.
                            uiview.ZoomToFit();
                            var corners = uiview.GetZoomCorners();
                            var c = view.CropBox;

                            // Every matching floor plan exports to the same path, so each export
                            // replaces the previous file, and the per-view result is ignored.
                            bool success = ExportImage(uidoc.Document, path);
                            break;
                        }
                    }
                }
            }

            return true;
        }
    }
}
