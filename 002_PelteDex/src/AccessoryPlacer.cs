/*
 * Writes accessory choices onto Revit family types by setting element-id parameters that point at
 * nested accessory types. CollectAccessoryParameters first gathers the nested types that the
 * family's types already reference. It then calls SetAccessoryParameter once per accessory slot,
 * passing the matching part of the settings object. Each setter compares the selected id with the
 * stored one. When they differ, it assigns an indexed nested type or a family type named after the
 * id, which GetTargetSpecificType finds or creates, and it records cached accessory info in a
 * SettingsGroup list shared by reference.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using SDCache = PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable

/// <summary>
/// Holds no state of its own: every method works through its arguments, the Revit document and the
/// SDCache family list.
/// </summary>
internal static class AccessoryPlacer {
    /// <summary>
    /// A null document yields an empty list rather than an exception; otherwise it returns the
    /// element types of one built-in category that are NestedFamilyTypeReference instances.
    /// </summary>
    internal static IList<NestedFamilyTypeReference> CollectNestedFamilyTypes(Document? document) {
        // decide
        if (document == null)
            return new List<NestedFamilyTypeReference>();

        // get
        var nested = new FilteredElementCollector(document).OfCategory((BuiltInCategory)(-2008079)).WhereElementIsElementType();
        return nested.OfType<NestedFamilyTypeReference>().ToList();
    }
    /// <summary>
    /// With no selection and a stored id other than null or zero, the parameter on the camera's
    /// FamilySymbol is pointed back at the default type. With a selection whose piaId differs from
    /// the stored id, it is pointed at the type named after that id. Equal ids leave the document
    /// untouched. A null camera gives a null current id, so a selection then compares unequal, but
    /// no parameter is found and nothing changes.
    /// </summary>
    public static void SetMountParameter(UIDocument uIDocument, Family family, AxisCamera? camera, string mountParameterName, SiteDesignerSettings.Accessory? currentSettingsOfMount) {
        var builtInParameterName = GetBuiltInParameterName(mountParameterName);
        // The current id comes from the AxisCamera property that matches the slot name, not from
        // the family type parameter itself.
        var currentPIAID = GetCurrentPIAID(camera, mountParameterName);
        // decide
        if (currentSettingsOfMount == null) {

            // if a version is set but nothing is selected
            // reset to the default type
            if (currentPIAID != null && currentPIAID != 0) {
                // A non-zero id can only come from a non-null camera, and its FamilySymbol must
                // also be set here.
                var mountTypeParameter = camera!.FamilySymbol!.LookupParameter(builtInParameterName);
                // Example: if the camera stores 5 for the mounting slot and nothing is selected,
                // the slot is set to the type named by DEFAULT_SYMBOL, which is created by
                // duplicating the family's first type if no type has that name.
                var defaultSymbol = GetTargetSpecificType(uIDocument, family, SiteDesignerConstants.DEFAULT_SYMBOL);
                if (defaultSymbol != null && mountTypeParameter != null) {
                    mountTypeParameter.Set(defaultSymbol.Id);
                }
            }
        } else if (currentSettingsOfMount.piaId != currentPIAID) {
            // if selected version exists
            // and it is different from existing version
            // change the setting

            var mountTypeParameterOfHousing = camera?.FamilySymbol!.LookupParameter(builtInParameterName);
            if (mountTypeParameterOfHousing != null) {
                // The type name is the id's decimal text, so id 1234 looks for, or creates, a type
                // named "1234".
                var targetFamilySymbol = GetTargetSpecificType(uIDocument, family, currentSettingsOfMount.piaId.ToString());
                if (targetFamilySymbol != null) {
                    mountTypeParameterOfHousing.Set(targetFamilySymbol.Id);
                }
            }
        }

    }
    /// <summary>
    /// Follows the same decision as SetMountParameter, but the current id is parsed from the family
    /// symbol's own parameter. A selected id is first resolved through symbolIndices, the nested
    /// types gathered by CollectAccessoryParameters. Only when no indexed id matches does it fall
    /// back to naming or duplicating a family type. In that path it also records the accessory from
    /// SDCache in allMountingGenericInfo, grouped by family, then family type, then parameter name.
    /// </summary>
    public static void SetAccessoryParameter(UIDocument uIDocument, FamilySymbol familySymbol, Family family, string mountParameterName, SiteDesignerSettings.Accessory? currentSettingsOfMount, List<ElementDetails> symbolIndices, ref List<SettingsGroup> allMountingGenericInfo) {
        // defend
        if (family == null)
            return;

        // local
        var builtInParameterName = "";
        var mountTypeParameter = null as Parameter;
        int? currentPIAID;


        // build
        builtInParameterName = GetBuiltInParameterName(mountParameterName);



        // rebuild
        currentPIAID = SiteDesignerSettings.AccessoryInfo.ParseParameterIndex(familySymbol, builtInParameterName);
        // decide
        if (currentSettingsOfMount == null) {

            // defend
            if (currentPIAID == 0)
                return;

            // when camera model does not have a mount, we undo the mount
            mountTypeParameter = familySymbol.LookupParameter(builtInParameterName);
            // Reached when nothing is selected and the parsed id is anything but 0, including
            // null, so an unparsed parameter is also reset to the default type.
            var defaultSymbol = GetTargetSpecificType(uIDocument, family, SiteDesignerConstants.DEFAULT_SYMBOL);
            if (defaultSymbol != null && mountTypeParameter != null) {
                mountTypeParameter.Set(defaultSymbol.Id);
            }


        } else {
            // GetValueOrDefault turns a null selected id into 0, so a selection without an id and
            // a stored id of 0 count as equal and nothing changes.
            if (currentSettingsOfMount.piaId.GetValueOrDefault() != currentPIAID) {

                // what if the parameter name has not been defined
                mountTypeParameter = familySymbol.LookupParameter(builtInParameterName);
                // decide
                if (mountTypeParameter != null) {
                    var targetFamilySymbol = null as FamilySymbol;

                    // Matches the id's text against each entry's label, which is the nested type's
                    // name. A match with a non-zero element id is assigned directly, without
                    // looking at or adding family types.
                    var symbolParameterId = symbolIndices.FirstOrDefault(i => i.GetLabel() == currentSettingsOfMount.piaId.ToString())?.GetElementId();
                    // decide
                    if (symbolParameterId != null && symbolParameterId.GetValue() != 0L) {
                        // quickly assign
                        mountTypeParameter.Set(symbolParameterId);
                    } else {
                        // The family id read from the symbol picks the cached family entry, whose
                        // accessories are then searched for the selected id. If either lookup
                        // misses, nothing is recorded, but the type is still named or duplicated
                        // below.
                        var familyPIAID = AxisCamera.GetPIAIDFromFamilySymbol(familySymbol);
                        var foundFamilyInfo = SDCache.SDCache.GetFamilies().FirstOrDefault(i => i.GetFamilyId() == familyPIAID);
                        var foundFamilyTypeAccessoryInfo = foundFamilyInfo?.GetFamilyAccessories()?.FirstOrDefault(i => i.GetAccessoryId() == currentSettingsOfMount.piaId);
                        if (foundFamilyTypeAccessoryInfo != null) {
                            // Groups are matched by family element id compared as numbers, items
                            // by family type id, and entries by parameter name. Each level is
                            // created on first use, so repeated calls for the same family, type
                            // and slot add no duplicate entries.
                            var foundMountGenericInfo = allMountingGenericInfo.FirstOrDefault(i => i.GetGroupElementId().GetValue() == familySymbol.Family.Id.GetValue());
                            if (foundMountGenericInfo == null) {
                                foundMountGenericInfo = new();
                                foundMountGenericInfo.SetGroupName(familySymbol.FamilyName);
                                foundMountGenericInfo.SetGroupElementId(familySymbol.Family.Id);
                                allMountingGenericInfo.Add(foundMountGenericInfo);
                            }

                            var foundOrientationGenericInfo = foundMountGenericInfo.GetItems().FirstOrDefault(i => i.GetElementId() == familySymbol.Id);
                            if (foundOrientationGenericInfo == null) {
                                foundOrientationGenericInfo = new();
                                foundOrientationGenericInfo.SetTitle(familySymbol.Name);
                                foundOrientationGenericInfo.SetElementId(familySymbol.Id);
                                foundMountGenericInfo.GetItems().Add(foundOrientationGenericInfo);
                            }

                            var foundAccessoryTypeGenericInfo = foundOrientationGenericInfo.GetItems().FirstOrDefault(i => i.GetLabel() == builtInParameterName);
                            if (foundAccessoryTypeGenericInfo == null) {
                                foundAccessoryTypeGenericInfo = new();
                                foundAccessoryTypeGenericInfo.SetLabel(builtInParameterName);
                                foundAccessoryTypeGenericInfo.SetAccessoryInfo(foundFamilyTypeAccessoryInfo);
                                foundOrientationGenericInfo.GetItems().Add(foundAccessoryTypeGenericInfo);
                            }
                        }
                        // This runs whether or not a cache entry was found, so the parameter is
                        // still set whenever a type with the id's name exists or can be
                        // duplicated.
                        targetFamilySymbol = GetTargetSpecificType(uIDocument, family, currentSettingsOfMount.piaId.ToString());
                        // decide
                        if (targetFamilySymbol != null) {
                            // assign only when a type is found
                            mountTypeParameter.Set(targetFamilySymbol.Id);
                        }
                    }


                }
            }
        }
    }



    /// <summary>
    /// Maps each slot name that callers pass to the name of the parameter stored on the family
    /// types, so lookups use the stored names.
    /// </summary>
    private static string GetBuiltInParameterName(string name) {
        return name switch {
            SiteDesignerConstants.PARAMETER_MOUNTING => SiteDesignerConstants.PARAMETER_MOUNTING_VALUE,
            SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATIONHOUSING => SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATIONHOUSING_VALUE,
            SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION2 => SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION2_VALUE,
            SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION1 => SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION1_VALUE,
            SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION3 => SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION3_VALUE,
            // return
            _ => SiteDesignerConstants.PARAMETER_MOUNTING,
        };
    }

    /// <summary>
    /// Reads the id for a slot from the matching camera property. MODIFICATION3 and any unlisted
    /// name take the default arm and read the mounting id, and a null camera yields null.
    /// </summary>
    private static int? GetCurrentPIAID(AxisCamera? camera, string mountParameterName) {
        int? currentPIAID;
        switch (mountParameterName)
        {
            case SiteDesignerConstants.PARAMETER_MOUNTING:
                currentPIAID = camera?.MountingTypePIA;
                break;
            case SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATIONHOUSING:
                currentPIAID = camera?.HousingAccessoriesTypePIA;
                break;
            case SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION2:
                currentPIAID = camera?.MountingAccessoriesTypePIA;
                break;
            case SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION1:
                currentPIAID = camera?.AccessoriesTypePIA;
                break;
            default:
                currentPIAID = camera?.MountingTypePIA;
                break;
        }
        return currentPIAID;
    }

    /// <summary>
    /// Scans the family's types in the order Revit returns their ids, looking for one whose name
    /// equals targetTypeName, and keeps the first type as a fallback. If none matches, the first
    /// type is duplicated under the target name, which adds a new type to the document. Any
    /// exception from lookup or duplication is swallowed and null is returned. Example: types "A"
    /// and "B" with target "42" give a new type "42" copied from "A".
    /// </summary>
    private static FamilySymbol? GetTargetSpecificType(UIDocument uIDocument, Family family, string? targetTypeName) {
        // build
        var targetSymbol = null as FamilySymbol;
        var defaultSymbol = null as FamilySymbol;
        try {

            // do
            foreach (var elementId in family.GetFamilySymbolIds()) {
                // get
                var elementOnUIDocument = uIDocument.Document.GetElement(elementId);
                var currentSymbol = elementOnUIDocument as FamilySymbol;

                // defend
                if (defaultSymbol == null) {
                    // Only the first element is kept, so a duplicate is always made from that
                    // type.
                    defaultSymbol = currentSymbol;
                }

                // rebuild
                if (currentSymbol!.Name == targetTypeName) {
                    targetSymbol = currentSymbol;
                    break;
                }
            }

            // decide
            if (targetSymbol == null && defaultSymbol != null) {

                // duplicate quietly
                try {
                    targetSymbol = defaultSymbol.Duplicate(targetTypeName!) as FamilySymbol;
                } catch (Exception) { }
            }
        } catch (Exception) { }


        // return
        return targetSymbol;
    }


    /// <summary>
    /// A null symbol or settings object does nothing. Past those checks uIDocument must be
    /// non-null. The method indexes nested types from the accessory parameters of every type in the
    /// symbol's family, then applies the four selected accessories in a fixed order. For housing
    /// families it also applies the housing id last.
    /// </summary>
    internal static void CollectAccessoryParameters(UIDocument? uIDocument, FamilySymbol familySymbol, Family family, SiteDesignerSettings.AccessoryInfo inputAccessoryInfo, ref List<SettingsGroup> allMountingGenericInfo) {
        // defend
        if (familySymbol == null)
            return;
        if (inputAccessoryInfo == null)
            return;

        // local
        const string MODIFICATION_CHECK_STRING = "housing";
        var modificationTypeParameter = string.Empty;


        // build
        var symbolIndices = new List<ElementDetails>();
        // MODIFICATION3 is not in this list, so the current values of the housing parameter are
        // not read into symbolIndices.
        var parameterNames = new List<string> {
            SiteDesignerConstants.PARAMETER_MOUNTING,
            SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATIONHOUSING,
            SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION2,
            SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION1
        };

        // 
        foreach (var parameterName in parameterNames) {
            var builtInParameterName = GetBuiltInParameterName(parameterName);
            modificationTypeParameter = builtInParameterName;

            // do
            foreach (var currentSymbolId in familySymbol.Family.GetFamilySymbolIds()) {
                // get
                var currentSymbol = uIDocument!.Document.GetElement(currentSymbolId) as FamilySymbol;
                // Every type of the family is read, not only familySymbol, so a nested type
                // referenced by any sibling type can be reused for this one.
                var parameter = currentSymbol!.LookupParameter(modificationTypeParameter);

                // do
                if (parameter != null) {


                    // get
                    var nestedType = uIDocument!.Document.GetElement(parameter.AsElementId()) as NestedFamilyTypeReference;

                    // decide
                    var isNotNestedType = nestedType == null;
                    // Parameters whose value does not resolve to a nested family type, for example
                    // an unset id, are skipped.
                    if (isNotNestedType)
                        continue;

                    // An entry is added once per pair of nested type name and element id. The same
                    // name under a different id adds a second entry, and SetAccessoryParameter
                    // then uses the first one it finds.
                    if (symbolIndices.FirstOrDefault(i => i.GetLabel() == nestedType!.Name && i.GetElementId() == parameter.AsElementId()) == null) {
                        // decide
                        var currentSymbolIsModification = currentSymbol.Family.Name.ToLowerInvariant().Contains(MODIFICATION_CHECK_STRING);
                        // Types that belong to a housing family are not indexed, even when they
                        // reference a nested type.
                        if (!currentSymbolIsModification) {
                            // wrap
                            var symbolIndex = new ElementDetails();
                            symbolIndex.SetLabel(nestedType!.Name);
                            symbolIndex.SetElementId(parameter.AsElementId());
                            symbolIndex.SetDescription(nestedType.FamilyName);
                            symbolIndices.Add(symbolIndex);
                        }
                    }
                }
            }
        }

        // do
        CollectNestedFamilyTypes(uIDocument!.Document);


        // set main family type
        // do
        SetAccessoryParameter(uIDocument!, familySymbol, family, SiteDesignerConstants.PARAMETER_MOUNTING, inputAccessoryInfo.PrimaryMount, symbolIndices, ref allMountingGenericInfo);
        // do
        SetAccessoryParameter(uIDocument!, familySymbol, family, SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATIONHOUSING, inputAccessoryInfo.DeviceMount, symbolIndices, ref allMountingGenericInfo);
        // do
        SetAccessoryParameter(uIDocument!, familySymbol, family, SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION2, inputAccessoryInfo.EnvironmentMount, symbolIndices, ref allMountingGenericInfo);
        // do
        SetAccessoryParameter(uIDocument!, familySymbol, family, SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION1, inputAccessoryInfo.Accessory, symbolIndices, ref allMountingGenericInfo);


        // decide
        // selecting a housing may lead to change housing modification settings - therefore they are set here as well
        var currentSymbolIsHousing = familySymbol.FamilyName.ToLowerInvariant().Contains(MODIFICATION_CHECK_STRING);
        // A housing family gets a fifth call that wraps the Housing id in a new Accessory, so the
        // housing slot is compared and set through the same path as the others.
        if (currentSymbolIsHousing) {
            var newAccessoryInfo = new SiteDesignerSettings.Accessory(new SiteDesignerSettings.SettingsItem { piaId = inputAccessoryInfo.Housing });
            // do
            SetAccessoryParameter(uIDocument!, familySymbol, family, SiteDesignerConstants.PARAMETER_HOUSING_MODIFICATION3, newAccessoryInfo, symbolIndices, ref allMountingGenericInfo);
        }
    }
}
