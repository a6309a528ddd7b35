using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using DevExpress.XtraSplashScreen;
using TelnoBex.Classes;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.CommonForms;
using PelteDex.Classes.RevitExtensions;
using PelteDex.ZalbeNo;

internal sealed class ProductUpdateCoordinator : IProductDataLoader
{
    private readonly IProductService productService;
    private readonly IProductApiClient azureBlobService;
    private readonly IProductTreeHandler objectUpdateService;

    internal ProductUpdateCoordinator(
        IProductService productService,
        IProductApiClient azureBlobService,
        IProductTreeHandler objectUpdateService)
    {
        this.productService = productService;
        this.azureBlobService = azureBlobService;
        this.objectUpdateService = objectUpdateService;
    }

    /// <summary>
    /// Shows the scanning progress form
    /// </summary>
    public void SetLoadingState(bool isVisible)
    {
        SplashScreenManager.ShowForm(null, typeof(ScanningProjectProgressForm), true, true, false);
    }

    /// <summary>
    /// Gets product information from Azure and updates the bindingList
    /// </summary>
    /// <param name="runInForce">True to run the fetch process, false to bypass</param>
    /// <param name="bindingList">The binding list to update</param>
    /// <param name="config">The configuration object</param>
    /// <param name="errors">Dictionary for storing any errors</param>
    /// <param name="force">force mode for newest version. True always download</param>
    public void LoadConfiguration(bool runInForce, ref BindingList<ProductNew> bindingList, ref Config config, ref Dictionary<string, string> errors, bool force=false)
    {
        Stopwatch sto = new Stopwatch();
        sto.Start();
        // Errors are added to the caller's dictionary through ref, so entries already in it count
        // toward the error check below.
        productService.GetProductsAzurePIA(runInForce, ref bindingList, ref errors, force);
        if (errors.Count > 0)
        {
            Telemetry.LogError("Error GetProductsAzurePIA", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, errors, null);
        }          
        if (errors.Count > 0)
        {
            Telemetry.LogError("Error GetProductsAzurePIA", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, errors, null);
        }
        
        sto.Stop();
    }

    /// <summary>
    /// Finds Axis objects in the Revit document
    /// </summary>
    /// <param name="doc">The Revit document to search</param>
    /// <returns>List of Axis elements</returns>
    public List<Element> CollectProductElements(Document doc)
    {
        var builtInCategories = new List<BuiltInCategory>
        {
            BuiltInCategory.OST_SecurityDevices,
            BuiltInCategory.OST_ElectricalEquipment
        };

        return doc.GetElements(builtInCategories, true)
            .Where(b => AxisCamera.IsZenneRia(b as FamilyInstance))
            .ToList();
    }

    /// <summary>
    /// Adds end-of-life products to the helper list and sets placeholder symbols
    /// </summary>
    /// <param name="bindingList">The binding list to check</param>
    /// <param name="helper">Helper binding list</param>
    public void SyncProductLists(BindingList<ProductNew> bindingList, BindingList<ProductNew> helper)
    {
        // A product counts as end of life only once its EndOfLifeDate is strictly before the
        // current UTC time. A date later today does not count yet.
        var flnamesEndOfLife = bindingList.Where(b => b.Properties.EndOfLifeDate < DateTime.UtcNow).ToList();
        // One instance is shared by every product without a replacement, so all of them reference
        // the same selected symbol.
        var endOfLifeSymbol = new FamilySymbolSelection(string.Empty, "End of Life", string.Empty);

        foreach (var product in flnamesEndOfLife)
        {
            // Skips products helper already holds, so running this again does not add duplicates
            // or reset their symbols.
            if (!helper.Contains(product))
            {
                // Products without replacements
                if (product.Replacement.Count == 0)
                {
                    // Clearing first leaves the placeholder as the only choice, which keeps
                    // SelectedSymbol inside SymbolNames.
                    product.SymbolNames.Clear();
                    product.SymbolNames.Add(endOfLifeSymbol);
                    product.SelectedSymbol = endOfLifeSymbol;
                }
                helper.Add(product);
            }
        }

        var notInLibrarySymbol = new FamilySymbolSelection(string.Empty, "Not in library", string.Empty);
        var endOfLifeLibrarySymbol = new FamilySymbolSelection(string.Empty, "End of Life", string.Empty);

        // This runs after the first loop, so end-of-life products just added to helper are
        // included. ToArray takes a snapshot before the symbol lists change.
        var flnamesUpdateAddLocalLibrary = helper
            .Where(b => b.UpdateType == UpdateType.LIBRARY_NEED_UPDATE_CLOUD_UPDATE)
            .ToArray();

        foreach (var product in flnamesUpdateAddLocalLibrary)
        {
            if (product.UpdateType == UpdateType.LIBRARY_NEED_UPDATE_CLOUD_UPDATE)
            {
                // Missing-library products already past end of life get the "End of Life"
                // placeholder rather than "Not in library".
                var symbol = product.Properties.EndOfLifeDate < DateTime.UtcNow ? endOfLifeLibrarySymbol : notInLibrarySymbol;
                product.SymbolNames.Clear();
                product.SymbolNames.Add(symbol);
                product.SelectedSymbol = symbol;
            }
        }
    }

    /// <summary>
    /// Shows the collected error messages and closes the progress form
    /// </summary>
    /// <param name="bindingList">The main binding list</param>
    /// <param name="errors">Some helper errors</param>
    /// <returns>List of log messages</returns>
    public List<string> FilterAvailableSymbols(BindingList<ProductNew> bindingList, List<string> errors)
    {
        Stopwatch sto = new Stopwatch();
        sto.Start();

        if (errors.Count > 0)
        {
            var txt = new InfoMessageControl(errors);
            var frmInfo = new frmListStringMessage("Error messages summary", errors);
            // ShowDialog blocks until the user closes the summary, so the progress form stays open
            // behind it until then.
            frmInfo.ShowDialog();
        }

        // Closes the progress form opened by SetLoadingState whether or not there were errors.
        SplashScreenManager.CloseForm(false);

        sto.Stop();

        // Returns the same list instance it was given, unchanged.
        return errors;
    }
}
