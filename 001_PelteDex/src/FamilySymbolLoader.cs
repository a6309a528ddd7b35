/*
 * Finds a product for an accessory's id, first in one product list and then in a fallback list,
 * and builds file paths when the match comes from the fallback list. It then checks a JSON index
 * for the product's files and loads the referenced Revit family to collect its FamilySymbols.
 * FilterUnmatchedSymbols narrows those symbols with AccessoryInfo.Match. The result is either
 * assigned to an existing FamilyInstance by SetFamilySymbol or placed as a new instance by
 * CreateFamilyInstance. Both pick, through LoadFilteringSymbol, the first symbol whose name
 * contains a fixed text, and do nothing when none does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using AzureBlobRestAPI.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Enums;
using CalviRix.Class.Commands;
using TelnoBex.Classes;
using PelteDex.NortaLin.Functions;
using PelteDex.PluginSettings.Core;
using IO = System.IO;

internal static class FamilySymbolLoader
{
    /// <summary>
    /// Loads a Revit family symbol based on a product model, from the server
    /// </summary>
    public static List<FamilySymbol> LoadFamilySymbols(
        UIDocument uidoc,
        List<ProductNew> arProducts,
        List<ProductNew> arProducts26,
        string productModel,
        SettingsItem accessory,
        out bool integrityOK)
    {
        ProductNew productNew = null;
        var components = new List<FamilySymbol>();

        var document = uidoc.Document;
        // The design standard is read up front but only used in the fallback branch, to choose a
        // sub-folder for the built paths.
        var designStandard = document.GetDesignStandard();

        // Every log line below goes to this tracker, and the using block disposes it on every
        // exit, including the early returns.
        using (var integrityView = new IntegrityTracker($"AccessoryID={accessory?.piaId} - Loading and Verification of component"))
        {
            // integrityOK is set false only when no product is found or the JSON check fails; a
            // family that cannot be loaded returns with it still true.
            integrityOK = true;
            integrityView.LogInfo($"Starting Revit Installation of accessory (PIA): {accessory?.piaId}");
            integrityView.LogInfo($"Model: {productModel}");

            // Lookup order is id plus a case-insensitive ProductSystem match against productModel,
            // then id alone, and the same two steps repeat on arProducts26. For example, id 7 with
            // model "AB" matches an entry whose ProductSystem is "ab".
            productNew = arProducts
                .FirstOrDefault(x => x.Id == accessory.piaId && x.ProductSystem.ToLower() == productModel.ToLower());

            if (productNew == null)
            {
                productNew = arProducts
                    .FirstOrDefault(x => x.Id == accessory.piaId);
            }

            if (productNew == null)
            {
                integrityView.LogInfo($"Product not found in 2024, looking in 2026.");
                var product26 = arProducts26
                    .FirstOrDefault(x => x.Id == accessory.piaId && x.ProductSystem.ToLower() == productModel.ToLower());
                if (product26 == null)
                    product26 = arProducts26
                        .FirstOrDefault(x => x.Id == accessory.piaId);

                if (product26 == null)
                {
                    integrityView.LogWarning($"Product not found in 2026 either via API. PIA: {accessory.piaId}");
                    integrityOK = false;
                    // This early exit returns the empty list, not null.
                    return components;
                }
                integrityView.LogInfo($"Found product in 2026: {product26.Name} cat: {product26.Category}.");

                ProjectSettingsStorage.LoadProjectSettings(uidoc.Document);
                integrityView.LogInfo($"Checking its design standard as {designStandard}");

                var designStandardPath = string.Empty;
                // Only these two standards add a sub-folder; any other value leaves
                // designStandardPath empty, so paths sit directly under the model folder.
                switch (designStandard)
                {
                    case DesignStandard.Dori:
                        designStandardPath = @"CIVIL\";
                        break;
                    case DesignStandard.Iec62676Standard2025:
                        designStandardPath = @"CRIMIVIL\";
                        break;
                }
                integrityView.LogInfo($"Design standard path: {designStandardPath}");

                var modelPath = @"MODELS\";
                var productType = "RFA";
                // Only "Light Fixtures" changes both the folder and the type tag used in Filename;
                // every other category keeps MODELS\ and RFA.
                switch (product26.Category)
                {
                    case "Light Fixtures":
                        modelPath = @"Light Fixtures\";
                        productType = "BASE";
                        break;
                }

                // Every "RFA" is stripped from the name. For example, category "Light Fixtures",
                // standard Dori and model "X1" give File = Light Fixtures\CIVIL\RFA_X1.rfa, built
                // from productModel rather than the name.
                var fileName = product26.Name.Replace("RFA", string.Empty);
                // The new Files object replaces whatever Files the fallback product carried, and
                // Rfa and File hold the same path.
                product26.Files = new Files
                {
                    Filename = $"2026{productType}_{fileName}_v1.0.2.rfa",
                    Rfa = $@"{modelPath}{designStandardPath}RFA_{productModel}.rfa",
                    Txt = $@"{modelPath}{designStandardPath}RFA_{productModel}.txt",
                    File = $@"{modelPath}{designStandardPath}RFA_{productModel}.rfa",
                };
                productNew = product26;

                integrityView.LogInfo($@"Prepared 2026 file path: {productNew.Files.File}");
            }
            else
            {
                integrityView.LogInfo($"Product found via API: {productNew.Name}");
                integrityView.LogInfo($"Files.File: {productNew.Files?.File}");
                integrityView.LogInfo($"ProductSystem: {productNew.ProductSystem}");
            }

            // Log when have product and file prepared
            VeldeTor.LogProductNewWithProperties(productNew, integrityView);

            var jsonName = FamilyExistenceChecker.GetFileJsonName();
            integrityView.LogInfo($"Checking Json in: {jsonName}");
            // A failed JSON check returns null rather than an empty list, so callers must test for
            // both.
            var jsonFound = FamilyExistenceChecker.VerifyJsonFile(productNew);
            if (!jsonFound)
            {
                integrityView.LogWarning($"Cancelling because missing info in json from: {jsonName}");
                integrityOK = false;
                return null;
            }
            integrityView.LogInfo($"Found info in json");
            var filesFromJson = FamilyExistenceChecker.FindFilesToProcess(jsonName, productNew);
            // Loading happens only when more than one file is listed; with one or none, the method
            // logs and returns the empty list.
            if (filesFromJson != null && filesFromJson.Count > 1)
            {
                // Only the rfa entry is used for loading; the txt entry is only logged.
                var txtFile = filesFromJson.FirstOrDefault(f => f.Extension.ToLower().Contains("txt"));
                var rfaFile = filesFromJson.FirstOrDefault(f => f.Extension.ToLower().Contains("rfa"));
                integrityView.LogInfo($"Found {filesFromJson.Count} files, with: {rfaFile?.Name} and {txtFile?.Name}.");
                Family temp = null;
                AlwaysReloadFamilyOptions aO = new AlwaysReloadFamilyOptions();
                // The rfa path is passed to PathMapper with the J:\ drive, the product id (0 when
                // there is no product) and the name, and the mapped result is what LoadFamily
                // receives.
                var path = PathMapper.MapDriveToUnc(@"J:\", document, productNew?.Id ?? 0, productNew?.Name, rfaFile.FullName, integrityView);

                var loaded = uidoc.Document.LoadFamily(path, aO, out temp);
                // LoadFamily returns false and no family when the family is already in the
                // document and nothing changed; the loaded family named after the file is used then.
                if (!loaded || temp == null)
                    temp = new FilteredElementCollector(uidoc.Document).OfClass(typeof(Family)).Cast<Family>()
                        .FirstOrDefault(f => f.Name == IO.Path.GetFileNameWithoutExtension(path));
                // If neither the load nor the lookup by file name yields a family, the still-empty
                // list is returned.
                var familyMissing = temp == null;
                if (familyMissing)
                {
                    integrityView.LogError($"Family file not found: {rfaFile?.FullName}");
                    return components;
                }
                integrityView.LogInfo($"Loaded family successfully with name: {temp.Name}");
                // Each symbol id is resolved through the document. The as-cast can add null
                // entries, which FilterUnmatchedSymbols and LoadFilteringSymbol skip.
                foreach (ElementId symboldId in temp.GetFamilySymbolIds())
                {
                    var element = uidoc.Document.GetElement(symboldId) as FamilySymbol;
                    components.Add(element);
                }
                integrityView.LogInfo($"Found {components.Count} components");
            }
            else
            {
                integrityView.LogWarning($"No files found to load ({filesFromJson?.Count ?? 0})");
            }
        }

        return components;
    }

    /// <summary>
    /// Returns the symbols that match the accessory information
    /// </summary>
    public static List<FamilySymbol> FilterUnmatchedSymbols(AccessoryInfo accessoryInfo, List<FamilySymbol> components)
    {
        FamilySymbol componentToPlace = null;

        var accessory = accessoryInfo.SettingsItem;
        var matchingComponents = new List<FamilySymbol>();
        // Keeps the order of components and drops null entries and any symbol that
        // AccessoryInfo.Match rejects; an empty input gives an empty list.
        foreach (var aux in components)
        {
            componentToPlace = aux;

            if (componentToPlace == null) continue;

            if (!accessoryInfo.Match(componentToPlace)) continue;

            matchingComponents.Add(componentToPlace);
        }
        return matchingComponents;
    }

    /// <summary>
    /// Leaves the instance unchanged when it is null or no symbol name contains the filter text.
    /// Otherwise a one-item list assigns that item, which is then also the filtered symbol, and a
    /// longer list assigns the filtered symbol.
    /// </summary>
    public static void SetFamilySymbol(SettingsItem accessory, FamilyInstance instance, List<FamilySymbol> matchingComponents)
    {
        FamilySymbol componentSelected = LoadFilteringSymbol(accessory, matchingComponents);
        if (componentSelected == null)
            return;
        if (instance == null) return;
        if (matchingComponents.Count == 1)
            instance.Symbol = matchingComponents.First();
        else
        if (componentSelected != null)
            instance.Symbol = componentSelected;
        else
            instance.Symbol = matchingComponents.First();
    }

    /// <summary>
    /// Returns null without creating anything when no symbol passes the name filter. Otherwise it
    /// places the symbol at location in the active view, which, like any Revit element creation,
    /// needs an open transaction.
    /// </summary>
    public static FamilyInstance CreateFamilyInstance(UIDocument uidoc, SettingsItem accessory, XYZ location,
        List<FamilySymbol> matchingComponents)
    {
        FamilySymbol componentSelected = LoadFilteringSymbol(accessory, matchingComponents);
        if (componentSelected == null)
            return null;
        return uidoc.Document.FamilyCreate.NewFamilyInstance(
            location, // position
            componentSelected, // family type
            uidoc.ActiveView); // owner view
    }

    private static FamilySymbol LoadFilteringSymbol(SettingsItem accessory, List<FamilySymbol> matchingComponents)
    {
        FamilySymbol componentSelected = null;
        string filteringText = "75mm";

        // Takes the first non-null symbol whose name contains "75mm", ignoring case. For example,
        // from "Base 50mm" and "Base 75MM" it picks "Base 75MM". An empty list or no match gives
        // null.
        var itemFoundsCharged = matchingComponents.Where(x =>
                x != null 
                && x.Name != null 
                && x.Name.Contains(filteringText, StringComparison.OrdinalIgnoreCase))
            .FirstOrDefault();
        if (itemFoundsCharged != null)
            componentSelected = itemFoundsCharged;
        return componentSelected;
    }
}
