/*
 * Finds a catalog product for a settings item, fetches its files, loads its Revit family into the
 * document and picks which family type a camera uses. LoadFamilySymbols looks for the product in
 * the local list first and then in the filtered online list. For an online product it builds
 * relative file paths from the design standard, the category and the series name. It then fetches
 * the files, loads the .rfa and returns the family's types. SelectSymbol picks among those types
 * by environment name, then by accessory keyword, and AssignSymbol and CreateFamilyInstance both
 * apply its pick.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using PelteDex.PluginSettings.Core.Enums;
using CalviRix.Class.Commands;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal static class FamilySymbolHelper
{
    /// <summary>
    /// Returns the loaded family's types. It returns an empty list when no product matches, when
    /// there is no .rfa, or when the family can't be loaded, and null when the product blob is
    /// missing. success is set false only for a missing product or blob; the other failures leave
    /// it true.
    /// </summary>
    public static List<Autodesk.Revit.DB.FamilySymbol> LoadFamilySymbols(UIDocument revitAppUiDocument, List<ProductNew> products, List<ProductNew> filteredProductsX, string family_name, SiteDesignerSettings.SettingsItem settingsItem, out Boolean success)
    {
        // The tracker is disposed when the method returns, on every exit path.
        using var tracker = new IntegrityTracker($"GetFamilySymbols:ProductId={settingsItem?.piaId}");
        success = true;
        // Matching prefers the id together with a case-insensitive series name; the fallback below
        // matches on id alone.
        ProductNew productNew = products.FirstOrDefault(d => d.Id == settingsItem.piaId && d.ProductSystem.ToLower() == family_name.ToLower());
        List<Autodesk.Revit.DB.FamilySymbol> familySymbols = new ();
        Autodesk.Revit.DB.Document doc = revitAppUiDocument.Document;
        tracker.LogInfo($"Looking for product '{settingsItem?.piaId}'");
        tracker.LogInfo($"Series '{family_name}'");
        DesignStandard design_std;
        
        design_std   = DesignStandardHelper.GetDesignStandard(doc);
        if (productNew == null)
        {
            productNew = products.FirstOrDefault(d => d.Id == settingsItem.piaId);
        }
        if (productNew == null)
        {
            tracker.LogInfo("Looking in online catalog");
            // The online list is searched with the same two-step match: id and series first, then
            // id only.
            ProductNew onlineProduct = filteredProductsX.FirstOrDefault(d => d.Id == settingsItem.piaId && d.ProductSystem.ToLower() == family_name.ToLower());
            if (onlineProduct == null)
            {
                onlineProduct = filteredProductsX.FirstOrDefault(d => d.Id == settingsItem.piaId);
            }
            if (onlineProduct == null)
            {
                tracker.LogWarning($"Product '{settingsItem.piaId}' not found");
                success = false;
                return familySymbols;
            }
            tracker.LogInfo($"Found product '{onlineProduct.Name}' and category '{onlineProduct.Category}'");
          
            ProjectSettingsStore.LoadProjectSettings(revitAppUiDocument.Document);
            tracker.LogInfo($"design_std: '{design_std}'");
            string prefix = string.Empty;
            
            // Only these two standards set a folder prefix; any other standard leaves it empty.
            switch (design_std)
            {
                case DesignStandard.Dori:
                    prefix = "Spectrum";
                    break;
                case DesignStandard.Iec62676Standard2025:
                    prefix = "Revit";
                    break;
            }
            tracker.LogInfo("Prefix: '" + prefix + "'");
            string folder = "cameras";
            string cameraLibraryFolder = "cameras";
            if (onlineProduct.Category == "Indoor Cameras")
            {
                folder = "Indoor_cameras";
                cameraLibraryFolder = "Indoor_cameras";
            }
            // Example: Name "Camera X1", category "Indoor Cameras", standard Dori, series "ABC"
            // give Filename "Indoor_camerasX1_Combine.3dm" and Rfa
            // "Indoor_camerasSpectrum\ABC.rfa". The folder and prefix are joined with no
            // separator.
            string cameraName = onlineProduct.Name.Replace("Camera ", string.Empty);
            onlineProduct.Files = new Files
            {
                Filename = $"{cameraLibraryFolder}{cameraName}_Combine.3dm",
                Rfa = $"{folder}{prefix}\\{family_name}.rfa",
                Txt = $"{folder}{prefix}\\{family_name}.txt",
                File = $"{folder}{prefix}\\{family_name}.rfa"
            };
            productNew = onlineProduct;
            tracker.LogInfo("File: " + productNew.Files.File);
        }
        else
        {
            tracker.LogInfo($"Found product '{productNew.Name}'");
            tracker.LogInfo("File: " + productNew.Files?.File);
            tracker.LogInfo("System: " + productNew.ProductSystem);
        }
        // Both branches pass through the path update, so local and online products reach the fetch
        // step the same way.
        ProductFileUpdater.UpdateFilePaths(productNew, tracker);
        string destinationPath = ProductDownloader.GetStandardFolder();
        tracker.LogInfo("LocalRootFolder: " + destinationPath);
        // This exit returns null rather than an empty list, so callers must handle both.
        if (!ProductDownloader.ProductBlobExists(productNew))
        {
            tracker.LogWarning("Couldn't find root folder " + destinationPath);
            success = false;
            return null;
        }
        tracker.LogInfo("Root Folder exists");
        List<FileInfo> productFiles = ProductDownloader.DownloadProductFiles(destinationPath, productNew);
        // Two or more files are needed, because an .rfa and a .txt are expected. A single file
        // counts as incomplete and only logs a warning.
        if (productFiles != null && productFiles.Count > 1)
        {
            // FileInfo.Extension keeps the leading dot and is lowercased here, so ".RFA" matches
            // too.
            FileInfo rfaFile = productFiles.FirstOrDefault((FileInfo log) => log.Extension.ToLower().Contains(".rfa"));
            FileInfo txtFile = productFiles.FirstOrDefault((FileInfo log) => log.Extension.ToLower().Contains(".txt"));
            tracker.LogInfo($"Found {productFiles.Count} files. RFA: {rfaFile?.Name}, TXT: {txtFile?.Name}");
            Autodesk.Revit.DB.Family family = null;
            // The reload options are handed to LoadFamily so that an already loaded family can be
            // reloaded.
            IFamilyLoadOptions reloadOptions = new AlwaysReloadFamilyOptions();
            if (rfaFile == null)
            {
                tracker.LogWarning("GetFamilySymbols: Couldn't find the family file");
                return familySymbols;
            }
            // The resolver supplies the path that is loaded. The fallback lookup below compares
            // family names against this path's file name, not against the fetched file's name.
            string fileName = FamilyResolver.ResolveFamilyPath("Cameras", doc, productNew?.Id ?? 0, productNew?.Name, rfaFile.FullName, tracker);
            // LoadFamily returns false and no family when the family is already in the document
            // and nothing changed; the loaded family named after the file is used then.
            if (!revitAppUiDocument.Document.LoadFamily(fileName, reloadOptions, out family) || family == null)
                family = new FilteredElementCollector(revitAppUiDocument.Document).OfClass(typeof(Autodesk.Revit.DB.Family)).Cast<Autodesk.Revit.DB.Family>()
                    .FirstOrDefault(f => f.Name == Path.GetFileNameWithoutExtension(fileName));
            if (family == null)
            {
                tracker.LogError("LoadFamily : " + rfaFile?.FullName, null);
                return familySymbols;
            }
            tracker.LogInfo($"Family {family.Name} loaded");
            // The ids are cast with "as", so an entry can be null. ExcludeMatchingSymbols skips
            // null entries, and SelectSymbol's environment filter does too.
            foreach (ElementId item in family.GetFamilySymbolIds())
            {
                Autodesk.Revit.DB.FamilySymbol familySymbol = revitAppUiDocument.Document.GetElement(item) as Autodesk.Revit.DB.FamilySymbol;
                familySymbols.Add(familySymbol);
            }
            tracker.LogInfo($"Found {familySymbols.Count} family symbols to choose from");
        }
        else
        {
            tracker.LogWarning($"GetFamilySymbols: Couldn't find all files({productFiles?.Count ?? 0})");
        }
        return familySymbols;
    }

    /// <summary>
    /// Keeps only the non-null types for which ai.Match is true, in their input order, and returns
    /// a new list. The input list is left unchanged.
    /// </summary>
    public static List<Autodesk.Revit.DB.FamilySymbol> ExcludeMatchingSymbols(SiteDesignerSettings.AccessoryInfo ai, List<Autodesk.Revit.DB.FamilySymbol> familySymbols)
    {
        List<Autodesk.Revit.DB.FamilySymbol> matchingSymbols = new List<Autodesk.Revit.DB.FamilySymbol>();
        foreach (Autodesk.Revit.DB.FamilySymbol familySymbol in familySymbols)
        {
            if (familySymbol == null)
            {
                continue;
            }
            if (!ai.Match(familySymbol))
            {
                continue;
            }
            matchingSymbols.Add(familySymbol);
        }
        return matchingSymbols;
    }

    /// <summary>
    /// Picks the first type whose name contains the environment name, ignoring case. Among those,
    /// an accessory keyword match wins. Example: environment "Outdoor", types "Outdoor Cone",
    /// "Outdoor Wing" and "Indoor", and a cone-category accessory with model "WingMount": the Cone
    /// search finds no accessory model containing "cone", so the Wing search returns "Outdoor
    /// Wing".
    /// </summary>
    public static Autodesk.Revit.DB.FamilySymbol SelectSymbol(SiteDesignerSettings.SettingsItem si, List<Autodesk.Revit.DB.FamilySymbol> familySymbols)
    {
        if (familySymbols == null || familySymbols.Count == 0)
        {
            return null;
        }
        string name = si?.environment?.name;
        if (string.IsNullOrWhiteSpace(name))
        {
            return familySymbols.FirstOrDefault();
        }
        List<Autodesk.Revit.DB.FamilySymbol> environmentSymbols = familySymbols.Where(d => d != null && d.Name != null && d.Name.Contains(name, StringComparison.OrdinalIgnoreCase)).ToList();
        if (environmentSymbols.Count > 0)
        {
            Autodesk.Revit.DB.FamilySymbol selectedSymbol = null;
            // Cone is tried only when several environment types exist. Wing and Down are tried
            // even for one.
            if (environmentSymbols.Count > 1)
            {
                // The keyword search runs over the types matching the environment only, so its
                // pick never belongs to another environment.
                selectedSymbol = FindSymbolByAccessoryKeyword(si, environmentSymbols, "Cone");
            }
            if (selectedSymbol == null)
            {
                selectedSymbol = FindSymbolByAccessoryKeyword(si, environmentSymbols, "Wing");
            }
            if (selectedSymbol == null)
            {
                selectedSymbol = FindSymbolByAccessoryKeyword(si, environmentSymbols, "Down");
            }
            if (selectedSymbol == null)
            {
                selectedSymbol = environmentSymbols.FirstOrDefault();
            }
            return selectedSymbol;
        }
        // If no type name contains the environment name, the first type in the whole list is used.
        return familySymbols.FirstOrDefault();
    }

    /// <summary>
    /// Needs a non-null si. SelectSymbol only calls this after a non-empty environment name was
    /// read from si.
    /// </summary>
    private static Autodesk.Revit.DB.FamilySymbol FindSymbolByAccessoryKeyword(SiteDesignerSettings.SettingsItem si, List<Autodesk.Revit.DB.FamilySymbol> familySymbols, string searchKey)
    {
        string key = searchKey.ToLower();
        // Every keyword is checked only against accessories whose category contains "cone"; the
        // keyword is looked for in the accessory's model name.
        if (si.accessories != null && si.accessories.Any(d => d.category.ToLower().Contains("cone") && d.modelName.ToLower().Contains(key)))
        {
            // The first type in list order whose name contains the keyword wins.
            List<Autodesk.Revit.DB.FamilySymbol> keywordSymbols = familySymbols.Where(d => d.Name.ToLower().Contains(key)).ToList();
            if (keywordSymbols.Count > 0)
            {
                return keywordSymbols.FirstOrDefault();
            }
        }
        return null;
    }

    /// <summary>
    /// Changes the type of an existing instance. Nothing changes when no type can be selected or
    /// when the instance is null.
    /// </summary>
    public static void AssignSymbol(SiteDesignerSettings.SettingsItem si, FamilyInstance cameraSymbolInstance, List<Autodesk.Revit.DB.FamilySymbol> familySymbols)
    {
        Autodesk.Revit.DB.FamilySymbol familySymbol = SelectSymbol(si, familySymbols);
        if (familySymbol == null)
        {
            return;
        }
        if (cameraSymbolInstance != null)
        {
            // With exactly one type in the list, that type is assigned directly.
            if (familySymbols.Count == 1)
            {
                cameraSymbolInstance.Symbol = familySymbols.First();
            }
            else if (familySymbol != null)
            {
                cameraSymbolInstance.Symbol = familySymbol;
            }
            else
            {
                cameraSymbolInstance.Symbol = familySymbols.First();
            }
        }
    }

    /// <summary>
    /// Places the selected type at the given point in the active view and returns null when no type
    /// can be selected. Like LoadFamily above, NewFamilyInstance changes the document, so it needs
    /// an open Revit transaction.
    /// </summary>
    public static FamilyInstance CreateFamilyInstance(UIDocument revitAppUiDocument, SiteDesignerSettings.SettingsItem settingsItem, XYZ location, List<Autodesk.Revit.DB.FamilySymbol> familySymbols)
    {
        Autodesk.Revit.DB.FamilySymbol fs = null;
        fs = SelectSymbol(settingsItem, familySymbols);
        if (fs == null)
        {
            return null;
        }
        return revitAppUiDocument.Document.FamilyCreate.NewFamilyInstance(location, fs, revitAppUiDocument.ActiveView);
    }
}
