/*
 * Loads a product's Revit family into the document and chooses which of its types to use.
 * LoadFamilySymbols finds the product by the settings' piaId, first in the product list and then
 * in the system product list, for which it builds the file names itself. It then downloads the
 * files, loads the .rfa and returns the family's symbols. PickSymbol then chooses one symbol by
 * the settings' environment name and environment accessories, and ApplySymbol and
 * CreateFamilyInstance build on it. The calls that change the document (LoadFamily, setting
 * Symbol, NewFamilyInstance) need an open Revit transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using PelteDex.PluginSettings.Core.Enums;
using CalviRix.Class.Commands;
using TelnoBex.Classes;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal static class FamilySelector
{
    /// <summary>
    /// Returns an empty list with success false when no product has the id, and null with success
    /// false when the files are missing after download. When loading fails or too few files are
    /// found, it returns an empty list and leaves success true.
    /// </summary>
    public static List<FamilySymbol> LoadFamilySymbols(UIDocument uidoc, List<ProductNew> products, List<ProductNew> systemProducts, string productSystem, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem settings, out bool success)
    {
        using (IntegrityTracker tracker = new IntegrityTracker($"SingletonGetracker_{settings?.piaId}"))
        {
            success = true;
            tracker.LogInfo($"{StringLookup.Get(996057241)}{settings?.piaId}");
            tracker.LogInfo($"Product system argument: {productSystem}");
            // Product systems are compared case-insensitively; productSystem and each compared
            // ProductSystem must be non-null for ToLower.
            ProductNew product = products.FirstOrDefault(p => p.Id == settings?.piaId && p.ProductSystem.ToLower() == productSystem.ToLower());
            List<FamilySymbol> symbols = new List<FamilySymbol>();
            Document doc = uidoc.Document;
            DesignStandard designStandard = DesignStandardHelper.GetDesignStandard(doc);
            // A product with the same id in any product system is accepted when none matches the
            // requested system.
            if (product == null)
            {
                product = products.FirstOrDefault(p => p.Id == settings?.piaId);
            }

            if (product == null)
            {
                tracker.LogInfo($"Product not found in Products investigating if is the case System product");
                ProductNew systemProduct = systemProducts.FirstOrDefault(p => p.Id == settings?.piaId && p.ProductSystem.ToLower() == productSystem.ToLower());
                // The same two-step lookup is repeated, so an exact product-system match still
                // wins over an id-only match.
                systemProduct ??= systemProducts.FirstOrDefault(p => p.Id == settings?.piaId);
                if (systemProduct == null)
                {
                    tracker.LogWarning($"Product with PIA: {settings?.piaId} not found.");
                    success = false;
                    return symbols;
                }

                tracker.LogInfo($"{StringLookup.Get(996057542)}{systemProduct.Name}{StringLookup.Get(996057577)}{systemProduct.Category}{StringLookup.Get(996077524)}");
                SettingsStorage.LoadSettings(uidoc.Document);
                tracker.LogInfo($"{StringLookup.Get(996057594)}{designStandard}");
                // Stays empty for any standard other than the two handled, so the paths below then
                // have no suffix.
                string standardSuffix = string.Empty;
                switch (designStandard)
                {
                    case DesignStandard.Dori:
                        standardSuffix = StringLookup.Get(996057499);
                        break;
                    case DesignStandard.Pcvs:
                        standardSuffix = StringLookup.Get(996057519);
                        break;
                }

                tracker.LogInfo(StringLookup.Get(996057523) + standardSuffix + StringLookup.Get(996057438));
                string folder = StringLookup.Get(996057470);
                string prefix = StringLookup.Get(996057363);
                // This one category swaps both the folder and the prefix; every other category
                // keeps the defaults set just above.
                if (systemProduct.Category == StringLookup.Get(996057382))
                {
                    folder = StringLookup.Get(996058823);
                    prefix = StringLookup.Get(996058841);
                }

                string modelName = systemProduct.Name.Replace(StringLookup.Get(996058861), string.Empty);
                // Replaces any Files the system product had. Rfa and File get the same path, and
                // Txt differs only in extension. For folder "F", suffix "S", middle part "M" and
                // productSystem "abc", Rfa is "FSMabc.rfa" and Txt is "FSMabc.txt".
                systemProduct.Files = new Files();
                systemProduct.Files.Filename = $"{StringLookup.Get(996058865)}{prefix}{StringLookup.Get(996058765)}{modelName}{StringLookup.Get(996058768)}";
                systemProduct.Files.Rfa = $"{folder}{standardSuffix}{StringLookup.Get(996070113)}{productSystem}.rfa";
                systemProduct.Files.Txt = $"{folder}{standardSuffix}{StringLookup.Get(996070113)}{productSystem}.txt";
                systemProduct.Files.File = $"{folder}{standardSuffix}{StringLookup.Get(996070113)}{productSystem}.rfa";
                // From here both branches use the same product, so the download and load steps
                // below apply to either source.
                product = systemProduct;
                tracker.LogInfo(StringLookup.Get(996058797) + product.Files.File);
            }
            else
            {
                tracker.LogInfo($"Found in Products: {product.Name}");
                tracker.LogInfo($"File path: {product.Files?.File}");
                tracker.LogInfo($"Location folder: {product.ProductSystem}");
            }

            ProductFileHelper.DownloadProductFiles(product, tracker);
            string file = ProductCatalog.GetStandardFolder();
            tracker.LogInfo($"File downloaded path: {file}");
            // The existence check is made after the download attempt, so files already cached pass
            // without a new download.
            if (!ProductCatalog.ProductFilesExist(product))
            {
                tracker.LogWarning($"Family not downloaded in {file}");
                success = false;
                return null;
            }
            else
            {
                tracker.LogInfo($"Download successfully");
            }

            List<FileInfo> files = ProductCatalog.GetProductFiles(file, product);
            // More than one file is required, so a single downloaded file, even an .rfa, falls to
            // the warning branch.
            if (files?.Count > 1)
            {
                // Matches on the extension ignoring case; the first .rfa and the first .txt found
                // are used.
                FileInfo rfa = files.FirstOrDefault(f => f.Extension.ToLower().Contains(".rfa"));
                FileInfo txt = files.FirstOrDefault(f => f.Extension.ToLower().Contains(".txt"));
                tracker.LogInfo($"Downloaded or cached files found, {files.Count}: RFA component: {rfa?.Name}, MD component: {txt?.Name}");
                Family family = null;
                AlwaysReloadFamilyOptions options = new AlwaysReloadFamilyOptions();
                // The path actually loaded comes from FamilyResolver, which is given the product
                // id (0 when the product is null), the name and the downloaded .rfa path.
                string rfaPath = FamilyResolver.ResolveFamilyPath(StringLookup.Get(996060895), doc, product?.Id ?? 0L, product?.Name, rfa.FullName, tracker);
                bool loaded = uidoc.Document.LoadFamily(rfaPath, options, out family);
                // LoadFamily returns false and no family when the family is already in the
                // document and nothing changed; the loaded family named after the file is used then.
                if (!loaded || family == null)
                    family = new FilteredElementCollector(uidoc.Document).OfClass(typeof(Family)).Cast<Family>()
                        .FirstOrDefault(f => f.Name == Path.GetFileNameWithoutExtension(rfaPath));
                // Leaves success true and returns the still-empty list.
                if (family == null)
                {
                    tracker.LogError($"Error while loading Family at {rfa?.FullName}");
                    return symbols;
                }
                else
                {
                    tracker.LogInfo($"Family loaded, name: {family.Name}");
                }

                #region Create Symbol
                // The "as" cast puts null into the list for any id that is not a FamilySymbol;
                // FilterAccessorySymbols skips such entries.
                foreach (ElementId symbolElementId in family.GetFamilySymbolIds())
                {
                    symbols.Add(uidoc.Document.GetElement(symbolElementId) as FamilySymbol);
                }

                tracker.LogInfo($"Family Symbols count found: {symbols.Count}");
                #endregion
            }
            else
            {
                tracker.LogWarning($"Files downloaded: {files?.Count ?? 0} files saved, make sure this product product has a Rfa.");
            }

            return symbols;
        }
    }

    /// <summary>
    /// Keeps the input order and drops null entries and those the accessory's Match rejects.
    /// </summary>
    public static List<FamilySymbol> FilterAccessorySymbols(PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.AccessoryInfo acc, List<FamilySymbol> list2)
    {
        List<FamilySymbol> list = new List<FamilySymbol>();

        foreach (FamilySymbol fs in list2)
        {
            if (fs == null)
            {
                continue;
            }

            bool isMatch = acc.Match(fs);
            if (!isMatch)
            {
                continue;
            }

            list.Add(fs);
        }

        return list;
    }

    /// <summary>
    /// With no environment name, or no symbol whose name contains it (ignoring case), the first
    /// symbol is returned. Otherwise the full list is searched by environment phrase, from most to
    /// least specific. Example: symbols "Base" and "Outdoor visit environment", environment
    /// "outdoor", no environment accessories: one match, every phrase lookup returns null, and
    /// "Outdoor visit environment" is returned.
    /// </summary>
    public static FamilySymbol PickSymbol(PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem settings, List<FamilySymbol> symbols)
    {
        if (symbols == null || symbols.Count == 0)
            return null;
        string envName = settings?.environment?.name;
        if (string.IsNullOrWhiteSpace(envName))
        {
            return symbols.FirstOrDefault();
        }

        var match = symbols.Where(s => s?.Name != null && s.Name.Contains(envName, System.StringComparison.OrdinalIgnoreCase)).ToList();

        if (match.Count > 0)
        {
            FamilySymbol result = null;
            // The combined phrase is only tried when several symbols match. The phrase lookups
            // search the whole list, so their result need not contain the environment name.
            if (match.Count > 1)
            {
                result = GetSymbolWithEnvironment(settings, symbols, "visit environment + mount");
            }

            if (result == null)
            {
                result = GetSymbolWithEnvironment(settings, symbols, "visit environment");
            }

            if (result == null)
            {
                result = GetSymbolWithEnvironment(settings, symbols, "mount environment");
            }

            if (result == null)
            {
                result = match.FirstOrDefault();
            }

            return result;
        }
        else
        {
            return symbols.FirstOrDefault();
        }
    }

    private static FamilySymbol GetSymbolWithEnvironment(PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem settings, List<FamilySymbol> symbols, string name)
    {
        // A non-empty environment name here implies settings is non-null. A null accessories list
        // yields null, which is treated as false below. The phrases passed in are lower-case, so
        // the lower-cased comparisons work.
        var homeEnvironment = settings.accessories?.Any(a => a.category.ToLower().Contains("environment") && a.modelName.ToLower().Contains(name));

        if (homeEnvironment != true)
        {
            return null;
        }

        // Returns the first symbol whose lower-cased name contains the phrase, only when an
        // environment accessory names that same phrase.
        List<FamilySymbol> match = symbols.Where(f => f.Name.ToLower().Contains(name)).ToList();

        if (match.Count > 0)
        {
            FamilySymbol result = match.FirstOrDefault();
            return result;
        }

        return null;
    }

    public static void ApplySymbol(PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem settings, FamilyInstance fi, List<FamilySymbol> cameraSymbols)
    {
        var cameraFS = PickSymbol(settings, cameraSymbols);
        if (cameraFS == null)
        {
            return;
        }

        // The instance is left unchanged when no symbol can be picked or the instance is null.
        if (fi == null)
            return;
        // With a single symbol that symbol is applied. Otherwise the symbol PickSymbol chose is
        // applied.
        if (cameraSymbols.Count == 1)
        {
            fi.Symbol = cameraSymbols.First();
        }
        else if (cameraFS != null)
        {
            fi.Symbol = cameraFS;
        }
        else
        {
            fi.Symbol = (cameraSymbols.First<FamilySymbol>());
        }
    }

    /// <summary>
    /// Places the picked symbol at pt using the NewFamilyInstance overload that takes the active
    /// view. Returns null without creating anything when no symbol can be picked.
    /// </summary>
    public static FamilyInstance CreateFamilyInstance(UIDocument uidoc, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem settings, XYZ pt, List<FamilySymbol> symbols)
    {
        var cameraFS = PickSymbol(settings, symbols);
        if (cameraFS == null)
        {
            return null;
        }

        FamilyInstance result = uidoc.Document.FamilyCreate.NewFamilyInstance(pt, cameraFS, uidoc.ActiveView);
        return result;
    }
}
