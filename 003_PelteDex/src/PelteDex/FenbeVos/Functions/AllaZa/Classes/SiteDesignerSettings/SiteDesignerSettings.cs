/*
 * Reads and writes a site-designer settings document as JSON, from a file, a string or a remote
 * address built from an access code, and fills its items from Revit camera elements. Serialization
 * and file loading switch the current culture to en-US and restore it afterwards, so numbers and
 * dates don't follow the user's locale. Static helpers find the electrical panel a camera is wired
 * to and add the camera as a reader on an access controller's door or as a sensor unit on a main
 * unit. Other helpers build accessory entries from the camera's catalog ids, read and write the
 * camera's name and number parameters, and split display names such as "Lobby [12]".
 */
using PelteDex.Classes.RevitExtensions;
using PelteDex.Forms;
using PelteDex.PluginSettings;
using TelnoBex.PIAAPI.Classes.DataSource;
using Autodesk.Revit.DB;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Application = PelteDex.Classes.Application;
using Document = Autodesk.Revit.DB.Document;
using Method = RestSharp.Method;

namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Root of the JSON document: each property maps to one top-level key and is left out of the
    /// output when null.
    /// </summary>
    public class SiteDesignerSettings
    {
        private string fileVersionValue;
        private string fileTypeValue;
        private Settings settingsValue;
        /// <summary>
        /// Created with the instance, so a new object writes an aecSettings key even when nothing
        /// sets it, while settings stays null and is omitted until assigned.
        /// </summary>
        private AecSettings aecSettingsValue = new AecSettings();

        public SiteDesignerSettings()
        {
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        ///     FileVersion
        /// </summary>
        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string FileVersion
        {
            get => fileVersionValue;
            set => fileVersionValue = value;
        }


        /// <summary>
        ///     FileType
        /// </summary>
        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType
        {
            get => fileTypeValue;
            set => fileTypeValue = value;
        }

        [JsonProperty("aecSettings", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public AecSettings AecSettings
        {
            get => aecSettingsValue;
            set => aecSettingsValue = value;
        }


        [JsonProperty("settings", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public Settings Settings
        {
            get => settingsValue;
            set => settingsValue = value;
        }

        /// <summary>
        ///     ToJsonString
        /// </summary>
        public string ToJsonString(JsonFormat jsonFormat)
        {
            // The caller's culture is saved here and put back after serialization, so only this
            // call runs under en-US.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var jsonSerializer = new JsonSerializer();
            // Dates are converted to universal time before being written with this pattern.
            jsonSerializer.Converters.Add(new IsoDateTimeConverter
            {
                DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.sssZ",
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });
            // Applies the null rule to every member, including nested types without their own
            // attribute.
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
            var textWriter = new StringWriter();
            using (var writer = new JsonTextWriter(textWriter))
            {
                var pretty = jsonFormat;
                // Pretty indents by 4 spaces. PrettyTabbed sets only the tab character, so the
                // writer's default indentation count of Json.NET applies. Any other value keeps
                // the writer's default formatting, which writes everything on one line.
                switch (pretty)
                {
                    case JsonFormat.Pretty:
                        writer.Formatting = Formatting.Indented;
                        writer.Indentation = 4;
                        break;
                    case JsonFormat.PrettyTabbed:
                        writer.IndentChar = '\t';
                        writer.Formatting = Formatting.Indented;
                        break;
                }

                jsonSerializer.Serialize(writer, this);
            }

            CultureInfo.CurrentCulture = culture;

            // Read after the using block, so the JsonTextWriter has been disposed and flushed into
            // the StringWriter.
            return textWriter.ToString();
        }

        /// <summary>
        ///     ToJson
        /// </summary>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            var tmp = path + ".tmp";

            var jsonSerializer = new JsonSerializer();
            jsonSerializer.Converters.Add(new IsoDateTimeConverter
            {
                DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.sssZ",
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
            try
            {
                // Both writers are disposed at the end of the block, so the .tmp file is closed
                // and complete before the move below.
                using (var sw = new StreamWriter(tmp))
                using (JsonTextWriter w = new JsonTextWriter(sw))
                {
                    var pretty = jsonFormat;
                    switch (pretty)
                    {
                        case JsonFormat.Pretty:
                            w.Formatting = Formatting.Indented;
                            w.Indentation = 4;
                            break;
                        case JsonFormat.PrettyTabbed:
                            w.IndentChar = '\t';
                            w.Formatting = Formatting.Indented;
                            break;
                    }

                    jsonSerializer.Serialize(w, this);
                }
            }
            catch
            {
                // Any failure while writing returns false without touching the target file; the
                // partial .tmp file is left behind.
                return false;
            }

            // The target is removed first because File.Move throws when the destination already
            // exists. A failure here, or in the move, goes to the caller instead of returning
            // false.
            if (File.Exists(path))
                try
                {
                    File.Delete(path);
                }
                catch
                {
                    throw;
                }
            File.Move(tmp, path);

            return true;
        }

        /// <summary>
        /// Returns the first accessory in the settings item that has this relation type when its
        /// piaId equals the requested one. Otherwise it builds a new accessory. Only that first
        /// match is compared, so with two "accessory" entries where just the second has the id, a
        /// new one is still created.
        /// </summary>
        private static Accessory CreateAccesoryHelperElement(Element element, string settingsName, string category,
            string relationName, long piaId, SettingsItem settingsItem)
        {
            var existingAccessories = settingsItem?.accessories?.Where(a => a.relationType == relationName).ToList();

            var existingAccessoriesCount = existingAccessories?.Count;
            Accessory? result;

            // The count is an int?; with no settings item or no accessories it is null, null > 0
            // is false, and a new accessory is built.
            if (existingAccessoriesCount > 0)
            {
                var a = existingAccessories!.FirstOrDefault();
                if (a!.piaId == piaId)
                {
                    return a;
                }
            }

            // The id joins a random number, the element's UniqueId and the settings name, so each
            // new accessory gets a different id even for the same element and type.
            var item = new SettingsItem
            {
                id = $"{Application.Random.Next()}{element.UniqueId}{settingsName}",
                piaId = piaId,
                name = string.Empty,
                quantity = 1
            };
            result = new Accessory(item)
            {
                category = category,
                relationType = relationName
            };
            // The category is both set as the single value and added to the categories list.
            result.categories.Add(category);

            return result;
        }

        /// <summary>
        /// Gets list of included accessories
        /// </summary>
        internal static List<Accessory?> GetIncludedAccessories(FenbeVo fenbeVo, Element element,
            SettingsItem? settingsItem)
        {
            var result = new List<Accessory?>();

            // Matched to the tuples below by position: mountingType uses motherboardAccessory,
            // mountingsAccessoriesType uses cameraHousingAccessory and housingsAccessoriesType
            // uses cameraMountAccessory.
            string[] relationNames =
            [
                "motherboardAccessory",
                "cameraHousingAccessory",
                "cameraMountAccessory"
            ];

            var piaIds = new[]
            {
                ("mountingType", (long)fenbeVo.MountingTypePIA),
                ("mountingsAccessoriesType", (long)fenbeVo.MountingAccessoriesTypePIA),
                ("housingsAccessoriesType", (long)fenbeVo.HousingAccessoriesTypePIA)
            };

            // idx advances for every type, added or skipped, so each type keeps the relation name at
            // its own position.
            var idx = 0;
            foreach (var (settingsName, piaId) in piaIds)
            {
                var relationName = relationNames[idx++];
                // A type is skipped when none is chosen (0) or when the camera's catalog data
                // already includes it.
                if (piaId == 0 || IsAccessoryIncluded(fenbeVo.PIAID, piaId))
                {
                    continue;
                }

                result.Add(CreateAccesoryHelperElement(element, settingsName, "item", relationName, piaId,
                    settingsItem));
            }

            // With a general accessory type chosen, at most one entry is added, and none when the
            // camera already includes it. With no type chosen, the settings item's existing
            // "accessory" entries are passed through as they are.
            if (fenbeVo.AccessoriesTypePIA != 0)
            {
                if (!IsAccessoryIncluded(fenbeVo.PIAID, fenbeVo.AccessoriesTypePIA))
                {
                    result.Add(CreateAccesoryHelperElement(element, "generalAccessory", "item", "accessory",
                        fenbeVo.AccessoriesTypePIA, settingsItem));
                }
            }
            else
            {
                var resultList = settingsItem?.accessories?
                    .Where(a => a.relationType == "accessory")
                    .ToList();

                resultList ??= new List<Accessory>();
                foreach (var item in resultList)
                {
                    result.Add(item);
                }
            }

            return result;
        }


        internal static void HandleCategories(FenbeVo cam, Settings settings)
        {
        }

        /// <summary>
        /// Sets the item's mounting environment from the camera's placement. It does nothing when
        /// no placement is chosen, or when the current environment already has that piaId and a
        /// name.
        /// </summary>
        internal static void HandleEnvironment(FenbeVo cam, SettingsItem item)
        {
            if (cam.PlacementPIA == 0)
            {
                return;
            }

            if (item.environment?.piaId == cam.PlacementPIA &&
                !String.IsNullOrEmpty(item.environment.name))
            {
                return;
            }

            var env = cam.PlacementEnvironmentName;
            // The id ends in a new Guid, so every replacement gets a fresh id.
            item.environment = new MountingEnvironment
            {
                id = $"{StringLookup.cob(996073693)}{Guid.NewGuid()}",
                piaId = cam.PlacementPIA,
                name = env
            };
        }

        internal static void HandleReaders(FenbeVo camera, Settings settings)
        {
            // Searches the camera's electrical systems for the panel that serves it. The first
            // system with a matching panel ends the search.
            var elSystems = camera.FamilyInstance.MEPModel.GetElectricalSystems();

            Element? panel = null;

            foreach (var electricalSystem in elSystems)
            {
                if (electricalSystem == null)
                {
                    continue;
                }

                if (panel != null)
                {
                    break;
                }

                var connectors = new List<Element?>();
                var connectorSet = electricalSystem.ConnectorManager?.Connectors;

                if (connectorSet is null)
                {
                    continue;
                }

                // AllRefs gives the connectors each system connector is joined to; their owners
                // include the panel and the other wired devices.
                foreach (Connector con in connectorSet)
                {
                    foreach (Connector c in con.AllRefs)
                    {
                        connectors.Add(c.Owner);
                    }
                }

                var panels = connectors
                    .Where(a => a is not null && a.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment)
                    .ToList();
                foreach (var p in panels)
                {
                    // A panel counts only when its element name equals the system's panel name,
                    // ignoring case.
                    if (p is null || !(p.Name.ToLower() == electricalSystem.PanelName.ToLower()))
                    {
                        continue;
                    }

                    // The controller is found by its id containing the panel's UniqueId, so
                    // controller ids must embed that value.
                    var accessController = settings.items.physicalAccessControllers
                        .Where(a => a.id.Contains(p.UniqueId))
                        .FirstOrDefault();
                    if (accessController is not null)
                    {
                        if (accessController.doors is null)
                        {
                            accessController.doors = new List<Door>();
                        }

                        // A controller with no doors gets one door whose ids come from the panel
                        // UniqueId with an "x" or "-x" suffix and whose name is "x".
                        if (accessController.doors.Count == 0)
                        {
                            var item = new SettingsItem
                            {
                                id = p.UniqueId.ToString() + "x",
                                linkedId = $"{p.UniqueId}-x",
                                name = "x",
                            };
                            accessController.doors.Add(new Door(item));
                        }

                        var mDoor = accessController.doors.FirstOrDefault();
                        DoorSide? side = null;
                        // Readers always go on the first door. The first call fills sideA. Every
                        // later call adds this camera to sideB, creating sideB when it is missing.
                        if (mDoor.sideA == null)
                        {
                            side = new DoorSide
                            {
                                readers = new List<SettingsItem>()
                            };
                            mDoor.sideA = side;
                        }
                        else
                        {
                            side = mDoor.sideB ?? new DoorSide
                            {
                                readers = new List<SettingsItem>()
                            };
                            // A sideB read from JSON may lack its readers list, so one is created
                            // before adding.
                            side.readers ??= new List<SettingsItem>();
                            mDoor.sideB = side;
                        }

                        // The id is the camera's UniqueId, which stays the same between runs, so
                        // the duplicate check below can recognise a reader from an earlier import.
                        var settingsItem = new SettingsItem
                        {
                            id = camera.FamilyInstance.UniqueId.ToString(),
                            linkedId = $"{camera.FamilyInstance.UniqueId}-x",
                            piaId = camera.PIAID,
                            name = GetCameraName(camera),
                            quantity = 1,
                            ElementId = camera.FamilyInstance.Id.GetValue()
                        };
                        // Doors carried over from the previous settings already hold the readers
                        // of the last import; a reader is not added to the door twice.
                        if (!(mDoor.sideA?.readers?.Any(x => x.id == settingsItem.id) ?? false) && !(mDoor.sideB?.readers?.Any(x => x.id == settingsItem.id) ?? false))
                        {
                            side.readers.Add(settingsItem);
                        }
                    }

                    // The panel is recorded even when no controller matches it, so the search
                    // still ends at the first matching panel.
                    panel = p;
                    break;
                }

                if (panel is not null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Uses the same panel search as HandleReaders. When a main unit's id contains the panel's
        /// UniqueId, the camera is appended to that unit's sensor units. Each call appends a new
        /// entry.
        /// </summary>
        internal static void HandleSensorUnits(FenbeVo camera, Settings settings)
        {
            var elSystems = camera.FamilyInstance.MEPModel.GetElectricalSystems();

            Element? panel = null;

            foreach (var electricalSystem in elSystems)
            {
                if (electricalSystem is null)
                {
                    continue;
                }

                if (panel is not null)
                {
                    break;
                }

                var connectors = new List<Element?>();
                var connectorSet = electricalSystem.ConnectorManager?.Connectors;

                if (connectorSet is null)
                {
                    continue;
                }

                foreach (Connector con in connectorSet)
                {
                    foreach (Connector c in con.AllRefs)
                    {
                        connectors.Add(c.Owner);
                    }
                }

                var panels = connectors
                    .Where(a => a is not null && a.Category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment)
                    .ToList();
                foreach (var p in panels)
                {
                    if (p is null || !(p.Name.ToLower() == electricalSystem.PanelName.ToLower()))
                    {
                        continue;
                    }

                    var mainUnit = settings.items.mainUnits
                        .Where(a => a.id.Contains(p.UniqueId))
                        .FirstOrDefault();
                    if (mainUnit is not null)
                    {
                        var settingsItem = new SettingsItem
                        {
                            id = camera.FamilyInstance.UniqueId.ToString(),
                            linkedId = $"{camera.FamilyInstance.UniqueId}-x",
                            piaId = camera.PIAID,
                            name = GetCameraName(camera),
                            quantity = 1,
                            ElementId = camera.FamilyInstance.Id.GetValue()
                        };
                        mainUnit.sensorUnits.Add(settingsItem);
                    }

                    panel = p;
                    break;
                }
            }
        }

        /// <summary>
        ///     Load
        /// </summary>
        public static SiteDesignerSettings Load(string path)
        {
            // Plugin settings are loaded on every call, before the file is checked.
            PluginSettings.Settings.Load();
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var fi = new FileInfo(path);
            // A missing file gives null, with the culture restored first.
            if (!fi.Exists)
            {
                CultureInfo.CurrentCulture = culture;
                return null;
            }

            var json = File.ReadAllText(path);
            // The result may be null, so each level of the chain below is checked with ?.
            var s = JsonConvert.DeserializeObject<SiteDesignerSettings>(json, SerializerConfig.JsonSettings);
            if (s?.Settings?.items?.physicalAccessControllers is not null)
            {
                foreach (var a in s.Settings.items.physicalAccessControllers)
                {
                    if (a.doors is not null && a.doors.Count > 0)
                    {
                        foreach (var b in a.doors)
                        {
                            if (b.sideA?.readers is not null)
                            {
                                foreach (var c in b.sideA.readers)
                                {
                                }
                            }

                            if (b.sideB?.readers is not null)
                            {
                                foreach (var c in b.sideB.readers)
                                {
                                }
                            }
                        }
                    }
                }
            }

            CultureInfo.CurrentCulture = culture;
            return s;
        }

        /// <summary>
        /// Deserializes a Settings object from a JSON string retrieved by access code.
        /// </summary>
        public static SiteDesignerSettings ByAccessCode(string accesscode)
        {
            // Stays null unless the request and the deserialization both succeed. Any exception is
            // swallowed and null is returned.
            SiteDesignerSettings? s = null;
            var originalCulture = CultureInfo.CurrentCulture;

            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                var options = new RestClientOptions("https://www.axis.com/ajax/webapi/json/rpc");
                var client = new RestClient(options);
                // The access code is appended as it is to a fixed storage address; the request
                // uses that absolute address.
                var rq = new RestRequest("https://garnevo.blob.core.windows.net/sitedesigner/" + accesscode,
                    Method.Get)
                {
                    RequestFormat = RestSharp.DataFormat.Json
                };
                // Blocks the calling thread until the response arrives.
                var response = client.ExecuteAsync(rq).GetAwaiter().GetResult();
                s = JsonConvert.DeserializeObject<SiteDesignerSettings>(response.Content,
                    SerializerConfig.JsonSettings);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on success and on failure, so the caller's culture is always restored.
                CultureInfo.CurrentCulture = originalCulture;
            }
            
            return s;
        }

        public static SiteDesignerSettings? FromJson(string json)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            // Parse errors are not caught and reach the caller.
            var s = JsonConvert.DeserializeObject<SiteDesignerSettings>(json, SerializerConfig.JsonSettings);
            CultureInfo.CurrentCulture = culture;
            return s;
        }

        public static string GetCameraNumber(FenbeVo cam)
        {
            // The number comes from the element's number parameter, read through the overloads
            // below.
            var result = GetCameraNumber(cam.FamilyInstance);
            return result;
        }

        public static string GetCameraNumber(Element el)
        {
            if (el is FamilyInstance fi)
            {
                return GetCameraNumber(fi);
            }

            return string.Empty;
        }

        public static string GetCameraNumber(FamilyInstance? fi)
        {
            // Gives an empty string when the instance is null or has no number parameter.
            var par = fi?.GetNumberParameter();
            if (par is not null)
            {
                return par?.AsString() ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// These setters return false when the element isn't a FamilyInstance or has no number
        /// parameter. Otherwise they return the result of Parameter.Set, which the Revit API only
        /// allows inside an open transaction.
        /// </summary>
        public static bool SetCameraNumber(FenbeVo cam, string? value)
        {
            var result = SetCameraNumber(cam.FamilyInstance, value);
            return result;
        }

        public static bool SetCameraNumber(Element el, string? value)
        {
            if (el is FamilyInstance fi)
            {
                return SetCameraNumber(fi, value);
            }

            return false;
        }

        public static bool SetCameraNumber(FamilyInstance? fi, string? value)
        {
            var par = fi?.GetNumberParameter();
            if (par is not null)
            {
                return par.Set(value);
            }

            return false;
        }

        /// <summary>
        /// Builds the display name from the name and number parameters. With both set, "Lobby" and
        /// "12" give "Lobby [12]". With only one set, that value is used alone. With neither set,
        /// the name is "FenbeVo".
        /// </summary>
        public static string GetCameraName(FenbeVo cam)
        {
            var r = "FenbeVo";
            var a = string.Empty;
            var b = string.Empty;

            var p = cam.FamilyInstance.GetNameParameter();
            if (p is not null)
            {
                a = p.AsString() ?? string.Empty;
            }

            var x = cam.FamilyInstance.GetNumberParameter();
            if (x is not null)
            {
                b = x?.AsString() ?? string.Empty;
            }

            if (!string.IsNullOrEmpty(a) || !string.IsNullOrEmpty(b))
            {
                if (!string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
                {
                    r = a ?? string.Empty;
                }
                else if (string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b))
                {
                    r = b ?? string.Empty;
                }
                else
                {
                    r = a + " [" + b + "]";
                }
            }

            return r;
        }

        /// <summary>
        /// Goes to the FamilyInstance overload, so the result is the raw name parameter without the
        /// number.
        /// </summary>
        public static string GetCameraName(Element el)
        {
            if (el is FamilyInstance fi)
            {
                return GetCameraName(fi);
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines, if a certain accessory is included with a certain camera.
        /// </summary>
        public static bool IsAccessoryIncluded(long cameraPiaId, long accessoryPiaId)
        {
            // Uses the cached catalog entry for the camera; with no entry, nothing counts as
            // included.
            var dataAll = Functions.SDSettings.SDCache.SDCache.GetDataByPiaId(cameraPiaId);
            if (dataAll == null)
            {
                return false;
            }

            var carItems = dataAll.Relations;

            // Gathers the item ids of every relation whose type is "cars_category", in any case,
            // into one list.
            var car = carItems
                .Where(a => a.Type.ToLower() == "cars_category")
                .ToList();
            var motherboard = new List<long>();

            foreach (var c in car)
            {
                motherboard.AddRange(c.Items.Select(a => a.Id).ToList());
            }

            var includedAccessories = new List<Accessory>();

            // An accessory id of 0 skips the checks and gives false.
            if (accessoryPiaId != 0)
            {
                var item = Functions.SDSettings.SDCache.SDCache.GetDataByPiaId(accessoryPiaId);
                if (item == null)
                {
                    return false;
                }

                long accId = 0;
                // For a variant, its parent id is also looked up. For example, a variant whose
                // ParentId is 500 counts as included when the list holds 500, even if the
                // variant's own id isn't there.
                if (item.Type == TypeEnum.Variant)
                {
                    accId = item.ParentId;
                }

                var isContainedInCar = motherboard.Contains(accessoryPiaId);
                if (isContainedInCar)
                {
                    return true;
                }

                var isParentContainedInCar = motherboard.Contains(accId);
                if (isParentContainedInCar)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns only the raw name parameter, unlike the FenbeVo overload, which also adds the
        /// number.
        /// </summary>
        public static string GetCameraName(FamilyInstance? fi)
        {
            var par = fi?.GetNameParameter();
            if (par is not null)
            {
                return par.AsString() ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same pattern as the number setters: false without a FamilyInstance or name parameter,
        /// otherwise the result of Parameter.Set.
        /// </summary>
        public static bool SetCameraName(FenbeVo cam, string? value)
        {
            var result = SetCameraName(cam.FamilyInstance, value);
            return result;
        }

        public static bool SetCameraName(Element el, string? value)
        {
            if (el is FamilyInstance fi)
            {
                return SetCameraName(fi, value);
            }

            return false;
        }

        public static bool SetCameraName(FamilyInstance? fi, string? value)
        {
            var par = fi?.GetNameParameter();
            if (par is not null)
            {
                return par.Set(value);
            }

            return false;
        }

        /// <summary>
        /// Returns the part of the item name before the bracketed number: "Lobby [12]" gives
        /// "Lobby". A name without " [" is returned unchanged.
        /// </summary>
        public static string GetCameraName(SettingsItem item)
        {
            string result;

            if (item.name.Contains(" ["))
            {
                var e = ParseNameAndIdentifier(item.name);

                result = e.HasValue switch
                {
                    true => e.Value.Item1,
                    _ => item.name
                };
            }
            else
            {
                result = item.name;
            }

            return result;
        }

        /// <summary>
        /// Returns the bracketed part of the item name: "Lobby [12]" gives "12", and a name without
        /// " [" gives an empty string.
        /// </summary>
        public static string GetCameraNumber(SettingsItem item)
        {
            string result;

            if (item.name.Contains(" ["))
            {
                var e = ParseNameAndIdentifier(item.name);

                result = e.HasValue switch
                {
                    true => e.Value.Item2,
                    _ => string.Empty
                };
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// ParseNameFromSDMultiCameras
        /// </summary>
        /// <param name="input"></param>
        /// <returns>Tuple[name,number]</returns>
        public static (string, int)? ParseNameFromSDMultiCameras(string input)
        {
            // Blank input gives null, as does input that does not end in a space and a number in
            // parentheses.
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            // "Entrance (3)" gives ("Entrance", 3); "Entrance" or "Entrance (x)" gives null. A
            // number too large for an int makes int.Parse throw.
            Regex rx = new(@"^(.*?) \((\d+)\)$");
            var m = rx.Match(input);

            if (!m.Success)
            {
                return null;
            }

            var name = m.Groups[1].Value.Trim();
            var number = int.Parse(m.Groups[2].Value);
            return (name, number);
        }

        public static (string name, string id)? ParseNameAndIdentifier(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            // The name part is lazy and the bracket part is optional and anchored at the end, so
            // single-line input always matches. "Lobby [12]" gives ("Lobby", "12") and "Lobby"
            // gives ("Lobby", ""). With more than one bracket, as in "A [1] [2]", the id runs from
            // the first "[" to the last "]" and is "1] [2".
            Regex rx = new(@"^(?<name>.*?)(?:\s*\[(?<id>.*?)\])?$");
            var m = rx.Match(input);

            if (!m.Success)
            {
                return null;
            }

            // Both parts are trimmed, so spaces around the name or inside the brackets are
            // dropped.
            return (
                m.Groups["name"].Value.Trim(),
                m.Groups["id"].Value.Trim()
            );
        }
    }
}
