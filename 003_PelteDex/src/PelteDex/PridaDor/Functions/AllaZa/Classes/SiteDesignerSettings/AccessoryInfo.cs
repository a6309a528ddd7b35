/*
 * Groups the accessories of one settings item by relation type and uses them to name camera types
 * and to decide whether a placed camera or a Revit family type matches that item. The constructor
 * keeps the first accessory of each mount relation and the first plain accessory, and stores the
 * item's piaId as Housing. The static GetCameraTypeName overloads build a name from a model name,
 * an environment connector and the primary mount's model name, and the instance overloads pass
 * this object in. The two Match methods compare piaIds read from a FenbeVo or from FamilySymbol
 * parameters with the item and its mounts, treating an absent value as 0.
 */
using Autodesk.Revit.DB;
using Newtonsoft.Json;
using System;
using System.Linq;
using Point = System.Windows.Point;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class AccessoryInfo
    {
        /// <summary>
        /// Only the first accessory of each relation is kept, and later ones with the same relation
        /// are ignored. The item and its accessories list are dereferenced without a null check, so
        /// both must be set.
        /// </summary>
        public AccessoryInfo(SettingsItem settingsItem)
        {
            SettingsItem = settingsItem;
            PrimaryMount = settingsItem.accessories.Where( a => a.relationType == RelationshipType.MODEL_MOUNT ).FirstOrDefault();
            DeviceMount = settingsItem.accessories.Where( a => a.relationType == RelationshipType.DEVICE_MOUNT ).FirstOrDefault();
            EnvironmentMount = settingsItem.accessories.Where( a => a.relationType == RelationshipType.ENVIRONMENT_MOUNT ).FirstOrDefault();
            Accessory = settingsItem.accessories.Where(a => a.relationType == RelationshipType.ACCESSORY ).FirstOrDefault();

            // Match(FamilySymbol) compares Housing with the airframe_x parameter of window
            // families. Housing is left out of JSON.
            Housing = settingsItem.piaId;
        }

        public SettingsItem SettingsItem { get; set; }
        public Accessory? PrimaryMount {  get; set; }
        public Accessory? DeviceMount { get; set; }
        public Accessory? EnvironmentMount { get; set; }
        public Accessory? Accessory { get; set; }
        [JsonIgnore]
        public long? Housing { get; set; }

        /// <summary>
        /// Gets the standard-from camera type name, that includes both housing and mounts.
        /// </summary>
        /// <param name="modelName">The housing model name.</param>
        /// <param name="environment">The environment name</param>
        /// <param name="accessoryInfo">The accessory info belonging to this housing.</param>
        /// <returns></returns>
        public static string GetCameraTypeName(string modelName, string environment, AccessoryInfo accessoryInfo)
        {
            var cameraTypeName = "";
            // A null or empty environment skips the connector. A missing primary mount leaves the
            // name ending in "with ", because null interpolates as empty text.
            if (string.IsNullOrEmpty(environment))
            {
                cameraTypeName = $"{modelName} with {accessoryInfo.PrimaryMount?.modelName}";
            }
            else
            {
                var trimEnding = string.Empty;

                // Keywords are tested in this fixed order against the lower-cased environment, and
                // the first hit wins. An environment containing both "doors" and "hallway"
                // therefore gets " at", and one containing none of the keywords gets no connector.
                if (environment.ToLower().Contains("busystop"))
                {
                    trimEnding = " with";
                }
                else if (environment.ToLower().Contains("doors"))
                {
                    trimEnding = " at";
                }
                else if (environment.ToLower().Contains("obstacle"))
                {
                    trimEnding = " at";
                }
                else if (environment.ToLower().Contains("entrance"))
                {
                    trimEnding = " at";
                }
                else if (environment.ToLower().Contains("hallway"))
                {
                    trimEnding = " in";
                }
                else if (environment.ToLower().Contains("elevator"))
                {
                    trimEnding = " at";
                }
                else if (environment.ToLower().Contains("warehouse"))
                {
                    trimEnding = " in a";
                }
                else if (environment.ToLower().Contains("checkout"))
                {
                    trimEnding = " at a";
                }
                else
                {
                    trimEnding = string.Empty;
                }

                // Example: model "M", environment "Warehouse North" and mount "X" give "M in a
                // with X". With no primary mount the result is "M in a with ".
                cameraTypeName = modelName + trimEnding + " with " + accessoryInfo.PrimaryMount?.modelName;
            }

            return cameraTypeName;
        }

        /// <summary>
        /// Builds the same kind of name as the string overload, but takes the connector from the
        /// environment id's offset from 17160, and returns a random name when the primary mount is
        /// missing.
        /// </summary>
        public static string GetCameraTypeName(string modelName, long? environmentId, AccessoryInfo accessoryInfo)
        {
            var cameraTypeName = "";
            // A null id returns "model with mount" even when the mount is missing, unlike the
            // non-null path below.
            if (environmentId == null)
            {
                cameraTypeName = $"{modelName} with {accessoryInfo.PrimaryMount?.modelName}";
            }
            else
            {
                var trimEnding = string.Empty;

                // Example: id 17163 gives offset 3 and connector " in", so model "M" and mount "X"
                // become "M in with X". Offsets 7 and 8, and any offset outside 0 to 9, get no
                // connector.
                switch (environmentId - 17160)
                {
                    case 1:
                        trimEnding = " with";
                        break;
                    case 0:
                        trimEnding = " at";
                        break;
                    case 9:
                        trimEnding = " at";
                        break;
                    case 2:
                        trimEnding = " at";
                        break;
                    case 3:
                        trimEnding = " in";
                        break;
                    case 4:
                        trimEnding = " at";
                        break;
                    case 5:
                        trimEnding = " in a";
                        break;
                    case 6:
                        trimEnding = " at a";
                        break;
                    default:
                        trimEnding = string.Empty;
                        break;
                }
                var modelCheck = modelName;
                if(!string.IsNullOrEmpty(trimEnding))
                    modelCheck = modelName + trimEnding;

                var primaryMount = accessoryInfo.PrimaryMount?.modelName;
                // When the primary mount has no model name, the result is a new GUID string. Each
                // call then returns a different name, and none of them contain the model name.
                if(string.IsNullOrEmpty(primaryMount))
                {
                    cameraTypeName = Guid.NewGuid().ToString();
                }
                else 
                    cameraTypeName = modelCheck + " with " + primaryMount;
            }

            return cameraTypeName;
        }
        /// <summary>
        /// Instance shortcut that names a camera type from this object's own mounts.
        /// </summary>
        public string GetCameraTypeName(string modelName, string environment)
        {
            return GetCameraTypeName(modelName, environment, this);
        }

        public string GetCameraTypeName(string modelName, long? environmentId)
        {
            return GetCameraTypeName(modelName, environmentId, this);
        }


        /// <summary>
        /// Matches a placed camera in three steps. It compares the housing piaId, then compares the
        /// placement with the environment's piaId (0 when there is no environment), then compares
        /// one accessory for each mount relation.
        /// </summary>
        public bool Match(FenbeVo cam)
        {
            if (cam.PIAID != SettingsItem.piaId)
                return false;

            if(cam.PlacementPIA != (SettingsItem.environment?.piaId ?? 0L))
                return false;

            var cameraAccessories = SiteDesignerSettings.GetAccessories( cam, cam.FamilyInstance );
            // Only the three mount relations are compared, so plain ACCESSORY entries never affect
            // the result. A relation missing on both sides counts as 0 on each side and matches.
            foreach(var rel in new[] {RelationshipType.DEVICE_MOUNT,RelationshipType.MODEL_MOUNT,RelationshipType.ENVIRONMENT_MOUNT})
            {
                var relAccessory = cameraAccessories.FirstOrDefault(a=>a.relationType == rel);
                var relAccessoryPIA = relAccessory?.piaId ?? 0L;
                var relPia = SettingsItem.accessories?.FirstOrDefault(a=>a.relationType == rel)?.piaId ?? 0L;
                if(relAccessoryPIA != relPia)
                    return false;            
            }

            return true;
        }

        /// <summary>
        /// Reads an element-id parameter, resolves that element and parses its type name as an int.
        /// Returns 0 when the parameter or element is missing, when the element is neither handled
        /// kind, when the family or type is named "None", when the name is not an integer, or when
        /// any exception is thrown.
        /// </summary>
        internal static int ReadIntParameter(FamilySymbol familySymbol, string paramName)
        {
            try
            {
                ElementId elementId = familySymbol?.LookupParameter(paramName)?.AsElementId();
                if (elementId == null)
                {
                    return 0;
                }

                var element = familySymbol.Document.GetElement(elementId);

                // Nested type references and family symbols both carry the id in their type name.
                // For example, a type named "12345" returns 12345.
                if (element is NestedFamilyTypeReference nestedFamilyTypeRef)
                {
                    var typeNameToPIA = nestedFamilyTypeRef.TypeName;

                    if(nestedFamilyTypeRef.FamilyName == "None" || nestedFamilyTypeRef.TypeName == "None")
                        return 0;

                    if (int.TryParse(typeNameToPIA, out var placementPIA))
                    {
                        return placementPIA;
                    }
                    return 0;
                }
                else if (element is FamilySymbol familySymbolType)
                {
                    var typeName = familySymbolType.Name;

                    if(familySymbolType.FamilyName == "None" || familySymbolType.Name == "None")
                        return 0;

                    if (int.TryParse(typeName, out var placementPIA))
                    {
                        return placementPIA;
                    }
                    return 0;
                }
            }
            catch (Exception )
            {
            }
            return 0;
        }
        /// <summary>
        /// Matches a family type against the settings item using its PlacementPIA, mount and
        /// airframe_x parameters, where any parameter that is absent reads as 0.
        /// </summary>
        public bool Match(FamilySymbol familySymbol)
        {
                // This piaId is used only in the IsAccessoryIncluded fallbacks below.
                var  piaId = FenbeVo.GetPIAIDFromFamilySymbol( familySymbol );

                // Start with PlacementPIA
                var placementParam = "PlacementPIA";
                long placementPIA = 0L;
                if (HelperFunctions.CheckForParameter(placementParam, familySymbol.ParametersMap))
                {
                    string strTypeName = familySymbol.LookupParameter(placementParam).AsString();
                    strTypeName = HelperFunctions.GetResolvedPlacementID(strTypeName, familySymbol);

                    // The environment is checked only when PlacementPIA parses as a number. An
                    // unparseable value leaves placementPIA at 0 and skips the check.
                    if (long.TryParse(strTypeName, out placementPIA) )
                    {
                        // Check PlacementPIA parameter specifically.
                        if (placementPIA != (SettingsItem.environment?.piaId ?? 0L))
                            return false;
                    }
                }

                var mountPIA = 0;
                var environmentModPIA = 0;
                var deviceModPIA = 0;
                var airframe_x = 0;
                // Any exception while reading these parameters makes the type a non-match.
                try
                {
                    var mountParam = HousingParamertersFilters.GetCameraTypeMountParam((long)Axis.Classes.Workbook.RelationType.MODEL_MOUNT);
                    if (HelperFunctions.CheckForParameter(mountParam, familySymbol.ParametersMap))
                        mountPIA = ReadIntParameter(familySymbol, mountParam);

                    var environmentModParam = HousingParamertersFilters.GetCameraTypeMountParam((long)Axis.Classes.Workbook.RelationType.ENVIRONMENT_MOUNT);
                    if (HelperFunctions.CheckForParameter(environmentModParam, familySymbol.ParametersMap))
                        environmentModPIA = ReadIntParameter(familySymbol, environmentModParam);

                    var deviceModParam = HousingParamertersFilters.GetCameraTypeMountParam((long)Axis.Classes.Workbook.RelationType.DEVICE_MOUNT);
                    if (HelperFunctions.CheckForParameter(deviceModParam, familySymbol.ParametersMap))
                        deviceModPIA = ReadIntParameter(familySymbol, deviceModParam);

                    if (HelperFunctions.CheckForParameter("airframe_x", familySymbol.ParametersMap))
                        airframe_x = ReadIntParameter(familySymbol, "airframe_x");
                }
                catch
                {
                    return false;
                }

                const long NO_ACCESSORY_ID = 17169;

                // This is reached with this value only when PlacementPIA parsed to it and it
                // equalled the environment's piaId. The mount and window checks are then skipped.
                if (placementPIA == NO_ACCESSORY_ID)
                    return true;

                // A mount mismatch is allowed when IsAccessoryIncluded returns true for the
                // family's piaId and the value read. A parameter reading 0 matches an item that
                // has no mount of that relation.
                if (mountPIA != (PrimaryMount?.piaId ?? 0L) && !SiteDesignerSettings.IsAccessoryIncluded(piaId, mountPIA))
                    return false;

                if (deviceModPIA != (DeviceMount?.piaId ?? 0L) && !SiteDesignerSettings.IsAccessoryIncluded(piaId, deviceModPIA))
                    return false;

                if (environmentModPIA != (EnvironmentMount?.piaId ?? 0L) && !SiteDesignerSettings.IsAccessoryIncluded(piaId, environmentModPIA))
                    return false;

                // Special handling for window-mount accessory - Start

                if (familySymbol.FamilyName.ToLowerInvariant().Contains("window"))
                {
                    // airframe_x is an int and Housing is a long?, so a null Housing never equals
                    // it and a window family then never matches.
                    if (airframe_x != Housing)
                        return false;
                }
                // Special handling for window-mount accessory - End


            return true;
        }
    }
}
