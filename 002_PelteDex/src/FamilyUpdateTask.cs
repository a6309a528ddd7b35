/*
 * Replaces the family type of selected product instances in a Revit document with a replacement
 * type loaded from a local family file, all inside one transaction. Run and RunWithProgress both
 * forward to UpdateFamilies, which, for each product, downloads the replacement through the
 * injected update tool, loads the symbol and swaps the instance's type while keeping its parameter
 * values. Progress goes both to a splash wait form and to an optional IProgress reporter.
 * Cancellation, from a token or from the Locker, stops the loop and rolls the whole transaction
 * back. ValidateUpdate and GetUpdateStatistics are separate read-only checks over the same product
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex;
using PelteDex.ZalbeNo;
using PelteDex.ZalbeNo.Core.Services;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;

/// <summary>
/// Drives a family update pass; the download and file-name lookup are delegated to the update tool
/// given to the constructor.
/// </summary>
internal sealed class FamilyUpdateTask : UpdateHandler
{
    /// <summary>
    /// Supplies the replacement downloads and resolves each product's family file path; it receives
    /// this call's Locker and error list.
    /// </summary>
    private readonly IProductUpdateTool _productUpdateTool;

    internal FamilyUpdateTask(IProductUpdateTool productUpdateTool)
    {
        _productUpdateTool = productUpdateTool;
    }

    /// <summary>
    /// Passes CancellationToken.None and no reporter, so this path can stop only through the Locker
    /// that UpdateFamilies creates itself.
    /// </summary>
    public void Run(ZalbeNo tool, Document doc, UIDocument uiDoc, BindingList<ProductNew> products,
        BindingList<ProductNew> allProducts, ILog log, SplashScreenManager splash, Locker locker,
        ExternalCommandData commandData, Method method)
    {
        UpdateFamilies(tool, doc, uiDoc, products, allProducts, log, splash, commandData, method,
            CancellationToken.None, null);
    }

    public void RunWithProgress(ZalbeNo tool, Document doc, UIDocument uiDoc,
        BindingList<ProductNew> products, BindingList<ProductNew> allProducts, ILog log, SplashScreenManager splash,
        ExternalCommandData commandData, Method method, CancellationToken cancellationToken,
        IProgress<UpdateProgress> progressReporter = null)
    {
        UpdateFamilies(tool, doc, uiDoc, products, allProducts, log, splash, commandData, method,
            cancellationToken, progressReporter);
    }

    /// <summary>
    ///     Main update procedure
    /// </summary>
    internal void UpdateFamilies(ZalbeNo tool, Document doc, UIDocument uiDoc,
        BindingList<ProductNew> products, BindingList<ProductNew> allProducts, ILog log, SplashScreenManager splash,
        ExternalCommandData commandData, Method method, CancellationToken cancellationToken,
        IProgress<UpdateProgress> progressReporter)
    {
        // A fresh Locker per call; it is handed to the wait form and the update tool, and every
        // cancellation point reads it.
        var locker = new Locker();
        // The outer finally calls tool.EndUpdate even when the inner catch rethrows.
        try
        {
            try
            {
                Stopwatch stopWatch = new();
                stopWatch.Start();

                using (var trans = new Transaction(doc, RepositoryLookupEditExtension.AddSpacesToSentence
                           ("AdUserAppendCommands", true)))
                {
                    ICollection<ElementId> itemIds;

                    // Saves the user's selection and clears it during the update; the saved
                    // selection is put back only when the transaction commits.
                    itemIds = uiDoc.Selection.GetElementIds();
                    uiDoc.Selection.SetElementIds(new List<ElementId>());

                    List<Element> cameras = [];
                    // Collects the elements behind the products' Revit ids, skipping invalid ids;
                    // the same list feeds the configuration read here and its write after the
                    // loop.
                    foreach (var id in products.Select(m => m.RevitElementId))
                    {
                        if (new ElementId(id) == ElementId.InvalidElementId)
                        {
                            continue;
                        }

                        cameras.Add(doc.GetElement(new ElementId(id)));
                    }

                    // Reads the configuration before the transaction starts, so the values taken
                    // are the ones from before any type change.
                    var config = JaldeRo.GetFromSelection(cameras, log);

                    trans.Start();

                    List<string> errors = [];
                    var mirrored = false;

                    if (!splash.IsSplashFormVisible) splash.ShowWaitForm();

                    //////////////////////////
                    //Setup progress reporting
                    var progress = new UpdateProgress
                    {
                        Total = products.Count,
                        Current = 0,
                        Status = "Starting update process..."
                    };
                    // Initial report with Current = 0 and Total = products.Count.
                    progressReporter?.Report(progress);

                    splash.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
                    splash.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, products.Count);

                    // Counts products handled, skipped ones included, so progress reaches
                    // products.Count when the loop is not cancelled.
                    var startValue = 0;

                    // Map from product id to the family name already in the project; the path
                    // resolver and the name-mismatch check both use it.
                    var familyNames = FamilyResolver.GetUniqueFamilyNames(doc, null);

                    splash.SendCommand(WaitForm1.WaitFormCommand.SetProgress, startValue);
                    splash.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                        string.Format("Update families: {0}/{1}", startValue, products.Count));

                    foreach (var item in products)
                    {
                        #region =========================Kill the thread  =============================

                        // Folds the token into the Locker so each later check only needs to read
                        // IsCanceled.
                        if (cancellationToken.IsCancellationRequested) locker.IsCanceled = true;
                        if (((ILocked)locker).IsCanceled) break;
                        #endregion

                        progress.Current = startValue;
                        progress.CurrentProduct = item.Name;
                        progress.Status = $"Processing {item.Name}";
                        progressReporter?.Report(progress);

                        splash.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, products.Count);
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetProgress, startValue);
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                            string.Format("Start updating {0} family", item.Name));
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                            string.Format("Update families: {0}/{1}", startValue, products.Count));

                        // A product without a chosen replacement is skipped, but the counter still
                        // advances so the progress bar stays in step.
                        var selectedProduct = item?.SelectedSymbol?.ProductNew;
                        if (selectedProduct == null)
                        {
                            startValue += 1;
                            continue;
                        }

                        // Entries in allProducts with the same Id and ProductSystem as the
                        // replacement; pr is the first of them, or null if there are none.
                        var matchingProducts = new BindingList<ProductNew>(allProducts.Where(m =>
                                m.Id == selectedProduct.Id &&
                                selectedProduct.ProductSystem == m.ProductSystem)
                            .ToList());

                        var pr = matchingProducts.FirstOrDefault();
                        var selSymbol = item.SelectedSymbol;

                        // A one-item list, so the bulk update downloads only this product's
                        // replacement into the local folder; failures are appended to errors by
                        // ref.
                        var downloads = new BindingList<ProductNew>();
                        downloads.Add(item.SelectedSymbol.ProductNew);

                        if (selectedProduct != null)
                            _productUpdateTool.RunBulkUpdate(tool, PluginSettings.Settings.LocalFolder, downloads,
                                locker, splash, allProducts, ref errors, false);

                        // Shows the wait form again if it is no longer visible after the download,
                        // then resends the progress state.
                        if (!splash.IsSplashFormVisible) splash.ShowWaitForm();

                        splash.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, products.Count);
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetProgress, startValue);
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                            string.Format("Start updating {0} family", item.Name));
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                            string.Format("Update families: {0}/{1}", startValue, products.Count));


                        FamilySymbol sym = null;
                        // pr may be null here; the update tool receives it as is.
                        var filename =
                            _productUpdateTool.GetFamilyFileName(locker, pr, PluginSettings.Settings.LocalFolder,
                                ref errors);
                        List<string> symNames = [];
                        // Strips a mirror suffix, e.g. "C:\F\Cam_Mirror_X.rfa" gives
                        // "c:\f\cam.rfa"; without the suffix s2 is just the lowercased filename,
                        // so both checks below test the same file.
                        var s2 = filename.ToLower().Replace(@"_mirror_x.rfa", @".rfa");
                        var fileExists = File.Exists(s2);
                        var mirrorFileEx = File.Exists(filename);

                        var opts = new OverwriteAllFamiliesLoadOptions();

                        #region =========================Kill the thread  =============================

                        if (((ILocked)locker).IsCanceled) break;
                        #endregion


                        var i2 = 0;
                        // Loading happens only when both the given file and its unmirrored
                        // counterpart exist and a replacement symbol is set.
                        if (mirrorFileEx && fileExists && selSymbol != null)
                        {
                            // Reads s2 as Windows-1251 text, with byte-order-mark detection turned
                            // on.
                            var sR = new StreamReader(s2, Encoding.GetEncoding(1251), true);
                            var lineOfText1 = sR.ReadLine();
                            while (!sR.EndOfStream)
                            {
                                var lineOfText = sR.ReadLine();
                                // The first character of the first line is used as the field
                                // separator; only the first field of each later line is kept.
                                var tempStrings = lineOfText.Split(lineOfText1.ToCharArray()[0]);
                                symNames.Add(tempStrings[0]);
                                i2 += 1;
                            }

                            sR.Close();

                            if (File.Exists(selSymbol.Path))
                            {
                                // Picks the file to load from the chosen symbol path and the
                                // family names already in the project; a missing pr gives id 0 and
                                // a null name.
                                var fileToLoad = FamilyResolver.ResolveFamilyPath("UpdateFamilies", familyNames,
                                    pr?.Id ?? 0L, pr?.Name, selSymbol.Path, doc, null);

                                // Only logs a warning when the project's family name for this
                                // product differs from the expected name, ignoring case; the load
                                // below is unchanged.
                                if (pr != null && pr.Id == item.Id && !string.IsNullOrEmpty(item.RevitFamilyName) &&
                                    familyNames.TryGetValue(pr.Id, out var existingName) &&
                                    !string.Equals(existingName, item.RevitFamilyName,
                                        StringComparison.OrdinalIgnoreCase))
                                    log.Warn(
                                        $"Family name mismatch for product {pr.Id}: project has '{existingName}', expected '{item.RevitFamilyName}'. Using '{existingName}'.");

                                // Loads only the named type from the file, with the overwrite-all
                                // load options; the result and the symbol come back in mirrored
                                // and sym.
                                mirrored = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(
                                    fileToLoad,
                                    selSymbol.SymbolName.Trim(), opts,
                                    out sym);
                            }
                        }

                        #region =========================Kill the thread  =============================

                        if (((ILocked)locker).IsCanceled) break;
                        #endregion


                        // The instance's type is swapped only when a symbol was loaded and the
                        // method is Load.
                        if (mirrored)
                            if (sym != null && method == Method.Load)
                            {
                                // Activates the loaded symbol so instances can use it.
                                if (!sym.IsActive) sym.Activate();
                                var fec1 = new FilteredElementCollector(doc).OfClass(typeof(View3D));
                                var listViewIds = fec1.ToList()
                                    .Where(j => j.Name.Contains(item.FamilyInstanceId.ToString()))
                                    .Select(j => j.Id).ToList();
                                var fi = commandData.Application.ActiveUIDocument.Document.GetElement(
                                        new ElementId(item.FamilyInstanceId))
                                    as FamilyInstance;

                                // Captures the instance's parameter values before the type change,
                                // so they can be written back after it.
                                var pset = FamilyInstanceParameterSet.Get(fi);

                                // If the categories differ, the pair is recorded once in errors
                                // and the instance is left unchanged; a missing instance (fi null)
                                // also ends up here, because null never equals the symbol's
                                // category id.
                                if (fi?.Category.Id != sym?.Category.Id)
                                {
                                    if (!errors.Contains($"Семейство {sym?.Name} и {fi?.Name}"))
                                        errors.Add($"Семейство {sym?.Name} и {fi?.Name}");

                                    startValue += 1;

                                    continue;
                                }

                                // The type change is committed in its own subtransaction before
                                // the saved parameters are applied in a second one.
                                using (var tr1 = new SubTransaction(doc))
                                {
                                    tr1.Start();
                                    fi.ChangeTypeId(sym.Id);
                                    tr1.Commit();
                                }

                                using (var tr1 = new SubTransaction(doc))
                                {
                                    tr1.Start();
                                    pset.Set(fi);
                                    tr1.Commit();
                                }
                            }

                        // Marks the product as processed for the end-of-item progress report.
                        startValue++;

                        progress.Current = startValue;
                        // Gives the reporter the same list object, so errors added later also show
                        // through it.
                        progress.Errors = errors;
                        progressReporter?.Report(progress);

                        splash.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, products.Count);
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetProgress, startValue);
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                            string.Format("Start updating {0} family", item.Name));
                        splash.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                            string.Format("Update families: {0}/{1}", startValue, products.Count));

                        #region =========================Kill the thread  =============================

                        if (((ILocked)locker).IsCanceled) break;
                        #endregion
                    }

                    var countOfErrors = 0;


                    // Writes the configuration back onto the collected elements inside the
                    // still-open transaction, so a cancellation rollback undoes it too.
                    if (config is not null) countOfErrors = config.UpdateModel(cameras, log, countOfErrors);

                    // The wait form is closed before any message box appears.
                    splash.CloseWaitForm();

                    #region =========================Kill the thread  =============================

                    // Catches a token cancelled after the last in-loop check, so the commit
                    // decision uses the latest state.
                    if (cancellationToken.IsCancellationRequested) locker.IsCanceled = true;
                    if (((ILocked)locker).IsCanceled)
                    {
                        // Discards every type change and the configuration write; the Locker is
                        // reset in both branches.
                        trans.RollBack();
                        locker.IsCanceled = false;
                    }
                    else
                    {
                        trans.Commit();
                        locker.IsCanceled = false;

                        // Collected errors are shown only after a successful commit, one per line.
                        if (errors.Count > 0)
                        {
                            XtraMessageBox.Show(string.Join(Environment.NewLine, errors), "Update Families");
                            errors.Clear();
                        }

                        // Uses Select for its side effect and calls ToList to force it, which
                        // clears Selected on every item in tool.New.
                        _ = tool.New.Select(m =>
                        {
                            m.Selected = false;
                            return true;
                        }).ToList();
                        uiDoc.Selection.SetElementIds(itemIds);
                    }

                    // Empties the caller's product list whether the transaction committed or
                    // rolled back.
                    products.Clear();

                    #endregion
                }

                stopWatch.Stop();
            }
            catch (Exception ex)
            {
                // Replaces the supplied logger with this class's own logger before logging; the
                // bare throw keeps the original stack trace.
                log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
                throw;
            }
        }
        finally
        {
            tool.EndUpdate();
        }
    }

    /// <summary>
    ///     Validate update request before processing using pattern matching
    /// </summary>
    public UpdateValidationResult ValidateUpdate(BindingList<ProductNew> products, Document doc)
    {
        // The result starts valid; ValidationErrors make it invalid, but Warnings never do.
        var result = new UpdateValidationResult { IsValid = true };

        try
        {
            if (products == null || products.Count == 0)
            {
                result.IsValid = false;
                result.ValidationErrors.Add("No products selected for update");
                return result;
            }

            // Fails for a null document and for a read-only one.
            if (doc is not { IsReadOnly: false })
            {
                result.IsValid = false;
                result.ValidationErrors.Add("Document is not available or is read-only");
                return result;
            }

            // Pattern matching for different validation scenarios
            var productsWithoutReplacements = products.Where(p => p.SelectedSymbol == null).ToList();
            if (productsWithoutReplacements.Any())
            {
                result.Warnings.Add($"{productsWithoutReplacements.Count} products will be removed (no replacement)");
            }

            // Counts products whose end-of-life date is already past in UTC.
            var deprecatedProducts = products.Where(p => p.Properties.EndOfLifeDate < DateTime.UtcNow).ToList();
            if (deprecatedProducts.Any())
            {
                result.Warnings.Add($"{deprecatedProducts.Count} products will be replaced with deprecated versions");
            }

            // Validate family instances exist
            foreach (var product in products)
            {
                // Checks every product and collects each missing instance instead of stopping at
                // the first.
                if (doc.GetElement(new ElementId(product.FamilyInstanceId)) == null)
                {
                    result.ValidationErrors.Add(
                        $"Product {product.Name} with ID {product.FamilyInstanceId} not found in document");
                    result.IsValid = false;
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception becomes an invalid result with its message rather than propagating.
            result.IsValid = false;
            result.ValidationErrors.Add($"Validation error: {ex.Message}");
        }

        return result;
    }

    /// <summary>
    ///     Create update statistics for reporting using pattern matching
    /// </summary>
    public UpdateStatistics GetUpdateStatistics(BindingList<ProductNew> products)
    {
        var stats = new UpdateStatistics();

        // A null list gives statistics with default values.
        if (products == null) return stats;

        stats.TotalProducts = products.Count;
        // With the next count, these always add up to TotalProducts.
        stats.ProductsWithReplacements = products.Count(p => p.SelectedSymbol is not null);
        stats.ProductsWithoutReplacements = products.Count(p => p.SelectedSymbol is null);
        stats.EndOfLifeProducts = products.Count(p => p.Properties.EndOfLifeDate < DateTime.UtcNow);
        // Distinct names of the replacement products, counted once even when several products
        // share a replacement.
        stats.RequiredDownloads = products
            .Where(p => p.SelectedSymbol is { ProductNew: not null })
            .Select(p => p.SelectedSymbol.ProductNew.Name)
            .Distinct()
            .ToList();

        return stats;
    }
}
