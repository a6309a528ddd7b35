/*
 * Groups a settings item with its accessories, split by relation type, and uses that grouping for
 * two jobs. The first is building Revit camera type names from a model name, a mounting
 * environment and the primary mount's model name. The second is deciding whether an existing
 * camera, or a camera family symbol, matches these settings, by comparing PIA ids read from Revit
 * parameters and nested family types. ParseParameterIndex is the helper that turns a nested-type
 * parameter into an integer id for the symbol comparison.
 */
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class AccessoryInfo
    {
        /// <summary>
        /// settingsItem and its accessories list must not be null, because Where is called on the
        /// list directly.
        /// </summary>
        public AccessoryInfo(SettingsItem settingsItem)
        {
            SettingsItem = settingsItem;
            // When several accessories share a relation type, only the first is kept in each slot
            // and the rest are ignored; a type that is absent leaves its slot null.
            PrimaryMount = settingsItem.accessories.Where( a => a.relationType == AccessoryRelationTypes.PrimaryMount ).FirstOrDefault();
            DeviceMount = settingsItem.accessories.Where( a => a.relationType == AccessoryRelationTypes.DeviceMount ).FirstOrDefault();
            EnvironmentMount = settingsItem.accessories.Where( a => a.relationType == AccessoryRelationTypes.EnvironmentEnclosure ).FirstOrDefault();
            Accessory = settingsItem.accessories.Where( a => a.relationType == AccessoryRelationTypes.Accessory ).FirstOrDefault();
            // The housing id is the settings item's own PIA id. The symbol overload of Match
            // compares it only for families whose name contains the camera family marker.
            Housing = settingsItem.piaId;
        }

        public SettingsItem SettingsItem { get; set; }

        public Accessory PrimaryMount { get; set; }
        public Accessory DeviceMount { get; set; }
        public Accessory EnvironmentMount { get; set; }
        public Accessory Accessory { get; set; }
        /// <summary>
        /// Housing is left out of JSON output even though the other slots are serialized.
        /// </summary>
        [JsonIgnore]
        public long? Housing { get; set; }

        /// <summary>
        /// Maps a free-text environment to a type-name suffix by case-insensitive substring search;
        /// text that matches no phrase yields an empty suffix.
        /// </summary>
        private static string GetEnvironmentSuffix( string environment )
        {
            string mountSuffix;

            mountSuffix = $", {environment}";
            // The checks run in order and the first hit wins, so "indoor fixed rail" yields ",
            // Indoor Wall" rather than ", Outdoor Rail".
            if (environment.ToLower().Contains( "indoor dome" ))
                mountSuffix = ", Indoor Ceiling";
            else if (environment.ToLower().Contains( "indoor fixed" ))
                mountSuffix = ", Indoor Wall";
            else if (environment.ToLower().Contains( "indoor mast" ))
                mountSuffix = ", Indoor Pendulum";
            else if (environment.ToLower().Contains( "outdoor dome" ))
                mountSuffix = ", Outdoor Ceiling";
            else if (environment.ToLower().Contains( "outdoor wall" ))
                mountSuffix = ", Outdoor Wall";
            else if (environment.ToLower().Contains( "outdoor pendulum" ))
                mountSuffix = ", Outdoor Pendulum";
            else if (environment.ToLower().Contains( "outdoor hanging" ))
                mountSuffix = ", Outdoor Hanging";
            else if (environment.ToLower().Contains( "rail" ))
                mountSuffix = ", Outdoor Rail";
            else
                mountSuffix = string.Empty;

            return mountSuffix;
        }

        /// <summary>
        /// Gets wanted name for the revit camera type based on model name and mounting environment
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="environment"></param>
        /// <param name="accessoryInfo"></param>
        /// <returns></returns>
        public static string GetCameraTypeName( string modelName, string environment, AccessoryInfo accessoryInfo )
        {
            string cameraTypeName;

            // Without an environment, the name is just the model and the primary mount, e.g. "M1,
            // P1". A missing primary mount still leaves the trailing ", ".
            if (string.IsNullOrEmpty( environment ))
            {
                cameraTypeName = $"{modelName}, {accessoryInfo.PrimaryMount?.modelName}";
                return cameraTypeName;
            }

            string mountSuffix = GetEnvironmentSuffix( environment );

            // Example: model "M1", environment "Outdoor Dome" and primary mount "P1" give "M1,
            // Outdoor Ceiling, P1".
            cameraTypeName = $"{modelName}{mountSuffix}, {accessoryInfo.PrimaryMount?.modelName}";


            return cameraTypeName;
        }

        /// <summary>
        /// Gets wanted name for the revit camera type based on model name and mounting environment
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="environmentId"></param>
        /// <param name="accessoryInfo"></param>
        /// <returns></returns>
        public static string GetCameraTypeName( string modelName, long? environmentId, AccessoryInfo accessoryInfo )
        {
            // A null id returns only the model name, with no mount part, and skips the
            // primary-mount check below.
            if (environmentId is null)
                return $"{modelName}";

            var environment = string.Empty;
            // Only the eight listed ids produce a suffix; any other id gives an empty environment,
            // so the model name is used unchanged.
            switch (environmentId . GetValueOrDefault())
            {
                case 17160:
                    environment = ", Indoor Wall";
                    break;
                case 17161:
                    environment = ", Indoor Ceiling";
                    break;
                case 17162:
                    environment = ", Outdoor Ceiling";
                    break;
                case 17163:
                    environment = ", Outdoor Wall";
                    break;
                case 17164:
                    environment = ", Outdoor Pendulum";
                    break;
                case 17165:
                    environment = ", Outdoor Hanging";
                    break;
                case 17166:
                    environment = ", Outdoor Rail";
                    break;
                case 17169:
                    environment = ", Indoor Pendulum";
                    break;
                default:
                    environment = string.Empty;
                    break;
            }

            string camType = modelName;
            if (!string.IsNullOrEmpty( environment ))
            {
                camType = modelName + environment;
            }

            // Example: id 17163 with model "M1" and primary mount "P1" returns "M1, Outdoor Wall,
            // P1".
            var primaryPiaName = accessoryInfo.PrimaryMount?.modelName;
            if (string.IsNullOrEmpty( primaryPiaName ))
            {
                // When there is no primary mount name, a fresh GUID is returned instead, so every
                // such call yields a different, unique type name.
                return Guid.NewGuid().ToString();
            }

            return $"{camType}, {primaryPiaName}";
        }

        /// <summary>
        /// Both instance overloads pass this object as the accessory info to the static builders.
        /// </summary>
        public string GetCameraTypeName( string modelName, string environment )
        {
            return GetCameraTypeName( modelName, environment, this );
        }

        public string GetCameraTypeName( string modelName, long? environmentId )
        {
            return GetCameraTypeName( modelName, environmentId, this );
        }

        /// <summary>
        /// A placed camera matches when its housing PIA id, its placement PIA id and its primary,
        /// device and environment-enclosure accessory ids all equal those in the settings.
        /// </summary>
        public bool Match( AxisCamera cam )
        {
            // If the PIA id doesn't match return false.
            if (cam.PIAID != SettingsItem.piaId)
                return false;

            // If the environment doesn't match return false.
            if (cam.PlacementPIA != (SettingsItem.environment?.piaId ?? default))
                return false;

            // Check all the accessories....
            var camAccessories = SiteDesignerSettings.BuildAccessories( cam, cam.FamilyInstance, null );
            // Plain Accessory relations are not compared; only these three mount types take part
            // in the match.
            foreach (var relationType in new string[] { AccessoryRelationTypes.PrimaryMount, AccessoryRelationTypes.DeviceMount, AccessoryRelationTypes.EnvironmentEnclosure })
            {
                var camAccessory = camAccessories.FirstOrDefault( a => a.relationType == relationType );
                // A missing accessory on either side counts as id 0, so if both sides lack a mount
                // type, that type still matches.
                var camAccessoryPiaId = camAccessory?.piaId ?? default;

                var thisAccessory = this.SettingsItem.accessories?.FirstOrDefault( a => a.relationType == relationType );
                var thisAccessoryPiaId = thisAccessory?.piaId ?? default;

                if (camAccessoryPiaId != thisAccessoryPiaId)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the integer PIA id encoded as the type name of the nested family type that
        /// paramName points to. Every failure path returns 0: a null symbol, a missing or invalid
        /// parameter, an unmounted camera family or type, a non-numeric name, another element kind,
        /// or any exception.
        /// </summary>
        internal static int ParseParameterIndex( FamilySymbol familySymbol, string paramName )
        {
            int piaId = default;

            try
            {
                int foundIntParam = 0;

                if (familySymbol is null)
                {
                    piaId = foundIntParam;
                    return piaId;
                }

                // The parameter holds an ElementId of the nested type, not the id itself; the id
                // is the referenced type's name.
                ElementId nestedTypeId = familySymbol.LookupParameter( paramName )?.AsElementId();

                if (nestedTypeId == null || nestedTypeId == ElementId.InvalidElementId)
                {
                    piaId = foundIntParam;
                    return piaId;
                }

                // Find the nested element by it's Element ID that we found above.
                var element = familySymbol.Document.GetElement( nestedTypeId );
                // The nested type may be a NestedFamilyTypeReference or a plain FamilySymbol; both
                // branches apply the same rules to family name and type name.
                if (element is NestedFamilyTypeReference nestedRef)
                {
                    var nestedFamilyName = nestedRef.FamilyName;
                    var nestedTypeName = nestedRef.TypeName;
                    // Unmounted camera placeholders are treated as having no accessory, so they
                    // read as 0 even if their type name would parse.
                    if (nestedRef.FamilyName == Constants.UnmountedCameraFamilyName || nestedRef.TypeName == Constants.UnmountedNestedCameraTypeName)
                    {
                        piaId = 0;
                        return piaId;
                    }
                    // Example: a nested type named "5012" yields 5012, while a type named
                    // "Bracket" yields 0.
                    if (int.TryParse( nestedTypeName, out foundIntParam ))
                    {
                        piaId = foundIntParam;
                        return piaId;
                    }
                    else
                    {
                        piaId = 0;
                        return piaId;
                    }
                }
                else if (element is FamilySymbol nestedCustomUnmountedSymbol)
                {
                    var nestedFamilyName = nestedCustomUnmountedSymbol.FamilyName;
                    var nestedTypeName = nestedCustomUnmountedSymbol.Name;
                    if (nestedCustomUnmountedSymbol.FamilyName == Constants.UnmountedCameraFamilyName || nestedCustomUnmountedSymbol.Name == Constants.UnmountedNestedCameraTypeName)
                    {
                        piaId = 0;
                        return piaId;
                    }
                    if (int.TryParse( nestedTypeName, out foundIntParam ))
                    {
                        piaId = foundIntParam;
                        return piaId;
                    }
                    else
                    {
                        piaId = 0;
                        return piaId;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when the referenced element is neither supported kind or when an exception
            // was swallowed.
            piaId = 0;

            return piaId;
        }

        public bool Match( FamilySymbol familySymbol )
        {
            // A family symbol matches unless its placement id, any of its three nested accessory
            // ids, or its housing id contradicts the settings.
            var famIntParamValue = AxisCamera.GetPIAIDFromFamilySymbol( familySymbol );

            // The camera placement PIA id is set directly on camera placement Families.
            long placementID = 0;
            // The placement check applies only when the parameter exists and its resolved text
            // parses as a number; otherwise placementID stays 0 and no environment check is made.
            if (HelperFunctions.CheckForParameter( Constants.FamilyPIAID_Placement, familySymbol.ParametersMap ))
            {
                var famStringParamValue = familySymbol.LookupParameter( Constants.FamilyPIAID_Placement ).AsString();
                famStringParamValue = HelperFunctions.GetResolvedPlacementID( famStringParamValue, familySymbol );
                if (long.TryParse( famStringParamValue, out placementID ))
                {
                    if (placementID != (this.SettingsItem.environment?.piaId ?? default))
                        return false;
                }
            }

            int primaryMountAccessoryFromNestedFamilies = default;
            int accessoryMountAccessoryFromNestedFamilies = default;
            int environmentMountAccessoryFromNestedFamilies = default;
            int piaId = default;

            // Each nested parameter is read only if the family defines it; an absent parameter
            // leaves its value at 0.
            try
            {
                if (HelperFunctions.CheckForParameter( Constants.FamilyPIAID_Primary, familySymbol.ParametersMap ))
                    primaryMountAccessoryFromNestedFamilies = ParseParameterIndex( familySymbol, Constants.FamilyPIAID_Primary );

                if (HelperFunctions.CheckForParameter( Constants.FamilyPIAID_Accessory, familySymbol.ParametersMap ))
                    accessoryMountAccessoryFromNestedFamilies = ParseParameterIndex( familySymbol, Constants.FamilyPIAID_Accessory );

                if (HelperFunctions.CheckForParameter( Constants.FamilyPIAID_EnvironmentEnclosure, familySymbol.ParametersMap ))
                    environmentMountAccessoryFromNestedFamilies = ParseParameterIndex( familySymbol, Constants.FamilyPIAID_EnvironmentEnclosure );

                if (HelperFunctions.CheckForParameter( Constants.FamilyPIAID_Housing, familySymbol.ParametersMap ))
                    piaId = ParseParameterIndex( familySymbol, Constants.FamilyPIAID_Housing );
            }
            catch
            {
                return false;
            }

            // Placement id 17169 accepts the symbol without checking accessories or housing.
            if (placementID == 17169)
                return true;

            // A nested accessory id that differs from the slot's id, where an empty slot counts as
            // 0, still passes if SiteDesignerSettings.IsAccessoryIncluded accepts it for the
            // family's PIA id.
            if (primaryMountAccessoryFromNestedFamilies != (PrimaryMount?.piaId ?? default) && !SiteDesignerSettings.IsAccessoryIncluded( famIntParamValue, primaryMountAccessoryFromNestedFamilies ))
                    return false;
            if (accessoryMountAccessoryFromNestedFamilies != (DeviceMount?.piaId ?? default) && !SiteDesignerSettings.IsAccessoryIncluded( famIntParamValue, accessoryMountAccessoryFromNestedFamilies ))
                    return false;
            if (environmentMountAccessoryFromNestedFamilies != (EnvironmentMount?.piaId ?? default) && !SiteDesignerSettings.IsAccessoryIncluded( famIntParamValue, environmentMountAccessoryFromNestedFamilies ))
                return false;

            // The housing comparison applies only to families whose lower-case name contains the
            // configured marker.
            if (familySymbol.FamilyName.ToLowerInvariant().Contains( Constants.CameraBFamilyStartsWith ))
            {
                // When Housing is null, the lifted comparison with an int is always unequal, so
                // the symbol is rejected.
                if (piaId != Housing)
                    return false;
            }

            return true;
        }
    }
}
