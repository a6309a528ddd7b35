/*
 * Swaps the type of selected Revit family instances for a chosen replacement symbol inside one
 * document transaction, and offers two read-only checks over the same product list. The two public
 * UpdateProducts overloads both lead to UpdateProductsCore, which saves and clears the user's
 * selection, starts a transaction, and handles each product in turn. For each product it fetches
 * files through the file builder, loads the symbol, checks the category, and swaps the type while
 * keeping instance parameters. A wait form and an optional IProgress reporter both get progress
 * updates, and a cancel from the form or the token rolls back every product together.
 * ValidateUpdateOperation and GetUpdateStatistics only read the list and the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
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
/// Holds only the file builder in a field; all other state lives in locals of each call, so calls
/// do not share progress, errors or cancel flags.
/// </summary>
internal sealed class ProductUpdateHandler : IProductUpdateHandler
{
    /// <summary>
    /// Used per product, first to load and save product files into the local folder and then to
    /// find the family file path for the parent product.
    /// </summary>
    private readonly IProductFileBuilder fileBuilder;

    internal ProductUpdateHandler(IProductFileBuilder fileBuilder)
    {
        this.fileBuilder = fileBuilder;
    }

    /// <summary>
    /// Runs with no cancellation token and no progress reporter, so only the wait form's Locker
    /// flag can stop the loop.
    /// </summary>
    public void UpdateProducts(PelteDex.ZalbeNo.ZalbeNo tool, Document doc, UIDocument uidoc, BindingList<ProductNew> selectedItems, BindingList<ProductNew> products, ILog log, SplashScreenManager worker, Locker locker, ExternalCommandData commandData, Method method)
    {
        UpdateProductsCore(tool, doc, uidoc, selectedItems, products, log, worker, commandData, method, CancellationToken.None, null);
    }

    /// <summary>
    /// Adds external cancellation and an optional reporter; the token is checked at the start of
    /// each product and again before commit.
    /// </summary>
    public void UpdateProducts(PelteDex.ZalbeNo.ZalbeNo tool, Document doc, UIDocument uidoc, BindingList<ProductNew> selectedItems, BindingList<ProductNew> products, ILog log, SplashScreenManager worker, ExternalCommandData commandData, Method method, CancellationToken cancellationToken, IProgress<UpdateProgress> progressReporter = null)
    {
        UpdateProductsCore(tool, doc, uidoc, selectedItems, products, log, worker, commandData, method, cancellationToken, progressReporter);
    }

    /// <summary>
    /// Needs non-null tool, document, UI document, wait form manager and command data. It must run
    /// where Revit allows transactions. Any exception is logged and rethrown, and
    /// tool.ReleaseExecutor runs on every exit path.
    /// </summary>
    internal void UpdateProductsCore(PelteDex.ZalbeNo.ZalbeNo tool, Document doc, UIDocument uidoc, BindingList<ProductNew> selectedItems, BindingList<ProductNew> products, ILog log, SplashScreenManager worker, ExternalCommandData commandData, Method method, CancellationToken cancellationToken, IProgress<UpdateProgress> progressReporter)
    {
        Transaction transaction = null;
        Stopwatch stopWatch = null;
        JaldeRo cameraProperties = null;
        int Id = 0;
        string customFamilyName = default;
        ICollection<ElementId> selectedElementsId = default;
        // This Locker is handed to the wait form below; the loop reads its IsCanceled flag between
        // steps, and the flag is reset to false once the transaction ends.
        Locker locker = new Locker();


        try
        {
            Stopwatch watch = new Stopwatch();
                                  
            stopWatch = watch;
            stopWatch.Start();
            // The transaction is only created here; it starts after the elements and camera data
            // have been read.
            transaction = new Transaction(doc, $"{"Update Axis products".AddSpacesToSentence(true)}");

            try
            {
                // The current selection is saved so it can be restored after a commit; on rollback
                // it stays cleared.
                selectedElementsId = uidoc.Selection.GetElementIds();

                uidoc.Selection.SetElementIds(new List<ElementId>());

                var sel = new List<Element>();

                // Get the FamilyInstance of RichCameras from the Product List
                foreach (var currentIDFamilyInstance in selectedItems.Select(i => (int)i.RevitElementId).ToList())
                {
                    // Ids equal to InvalidElementId are skipped; the cast to int means each
                    // RevitElementId must fit in an int.
                    if (new ElementId(currentIDFamilyInstance) != ElementId.InvalidElementId)
                        sel.Add(doc.GetElement(new ElementId(currentIDFamilyInstance)));
                }

                // Camera data is read from the elements before any change, then written back
                // through UpdateModel after the loop, inside the same transaction.
                cameraProperties = JaldeRo.GetFromSelection(sel, log);

                // Every change made in the loop and by UpdateModel belongs to this one
                // transaction, so a cancel undoes all products together, not just the current one.
                transaction.Start();

                ProductNew selectedProductNew;

                bool success = false;

                List<string> errorMessage = new List<string>();

                if (!worker.IsSplashFormVisible)
                {
                    worker.ShowWaitForm();
                }

                // The same UpdateProgress instance is changed and reported again on each step, so
                // a reporter that keeps the reference sees later values.
                UpdateProgress progress = new UpdateProgress
                {
                    Total = selectedItems.Count,
                    Current = 0,
                    Status = StringTable.Get(-510999320)
                };
                progressReporter?.Report(progress);

                // Gives the wait form the Locker whose flag the loop checks.
                worker.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
                worker.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);

                int progressBar = 0;

                // Loaded family names are keyed by product id and read once; families loaded
                // during the loop do not update this map.
                var loadedFamilyNames = FamilyNameResolver.GetLoadedFamilyNames(doc, null);

                worker.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progressBar);
                worker.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} of {1}", progressBar, selectedItems.Count));

                // progressBar counts every handled product, skipped ones included. With 3 items
                // where the second has no selected symbol, it goes 1, 2, 3, so the form ends at "3
                // of 3".
                foreach (var product in selectedItems)
                {
                    // Breaking here leaves the transaction open; the check after the loop then
                    // rolls it back.
                    if (locker.IsCanceled || cancellationToken.IsCancellationRequested)
                        break;

                    progress.Current = progressBar;
                    progress.CurrentProduct = product.Name;
                    progress.Status = StringTable.Get(-510999351) + product.Name;
                    progressReporter?.Report(progress);

                    worker.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progressBar);
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("Install product: {0}", product.Name));
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} of {1}", progressBar, selectedItems.Count));

                    // Products with no selected replacement are counted and skipped before any
                    // file work.
                    selectedProductNew = product?.SelectedSymbol?.ProductNew;
                    if (selectedProductNew == null)
                    {
                        progressBar++;
                        continue;
                    }

                    // The parent is the first product in the full list with the same Id and
                    // ProductSystem as the replacement; it may be null when none match.
                    var productNew =
                        new BindingList<ProductNew>(products.Where(i => i.Id == selectedProductNew.Id && i.ProductSystem == selectedProductNew.ProductSystem).ToList());
                    var selectedProductNewParent = productNew.FirstOrDefault();

                    var selectedSymbol = product.SelectedSymbol;

                    var productsToLoad =
                        new BindingList<ProductNew>()
                        {
                            product.SelectedSymbol.ProductNew
                        };


                    if (selectedProductNew is not null)
                    {
                        // Errors from loading and saving are appended to the shared errorMessage
                        // list through the ref argument, not thrown.
                        fileBuilder.LoadAndSave(tool, PelteDex.PluginSettings.Settings.LocalFolder, productsToLoad, locker, worker, products, ref errorMessage, false);
                    }

                    // The wait form is shown again if it is no longer visible after the load, and
                    // then its progress is refreshed.
                    if (!worker.IsSplashFormVisible)
                    {
                        worker.ShowWaitForm();
                    }

                    worker.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progressBar);
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("Install product: {0}", product.Name));
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} of {1}", progressBar, selectedItems.Count));

                    FamilySymbol symbol = null;

                    // The family path comes from the parent product, not from the selected symbol,
                    // and further errors go into the same list.
                    string rfaFilePath = fileBuilder.GetRevitFamilyPath(locker, selectedProductNewParent, PelteDex.PluginSettings.Settings.LocalFolder,
                        ref errorMessage);

                    var addedFamilySymbolsId = new List<string>();

                    bool fileInLibrary = File.Exists(rfaFilePath);

                    // The companion file path is lowercased, and every ".rfa" in it becomes
                    // ".txt", so "C:\Lib\Cam.RFA" becomes "c:\lib\cam.txt".
                    var txtFile = rfaFilePath.ToLower().Replace(".rfa", ".txt");
                    bool SymbolsAlreadyAdded = File.Exists(txtFile);

                    OverwriteAllFamiliesLoadOptions familyLoadOptions = new OverwriteAllFamiliesLoadOptions();

                    if (locker.IsCanceled)
                        break;

                    var symbolNum = 0;

                    // A symbol is only loaded when both the family file and its companion text
                    // file exist and a symbol is selected; otherwise success keeps its earlier
                    // value.
                    bool pickNewFamilySymbol = (SymbolsAlreadyAdded && fileInLibrary && selectedSymbol != null);

                    if (pickNewFamilySymbol)
                    {
                        // In the text file, the first line gives the separator and only its first
                        // character is used. Each later line adds its first field, so with ";" the
                        // line "12;Door" adds "12".
                        var file = new StreamReader(txtFile, System.Text.Encoding.GetEncoding("ISO-8859-1"), true);
                        var separator = file.ReadLine();

                        while (!file.EndOfStream)
                        {
                            var line = file.ReadLine();
                            var values = line.Split(separator.ToCharArray()[0]);

                            addedFamilySymbolsId.Add(values[0]);

                            symbolNum++;
                        }

                        file.Close();

                        // The selected symbol's own Path must also exist before any family is
                        // loaded.
                        if (File.Exists(selectedSymbol.Path))
                        {
                            // The returned path is the one passed to LoadFamilySymbol below, not
                            // necessarily selectedSymbol.Path.
                            var familyFilePath = FamilyNameResolver.ResolveFamilyFile(StringTable.Get(-511004050), loadedFamilyNames,
                                selectedProductNewParent?.Id ?? 0L, selectedProductNewParent?.Name, selectedSymbol.Path, doc, null);

                            // Warns, without stopping, when the family already loaded for this
                            // product id has a name that differs, ignoring case, from the
                            // product's RevitFamilyName. TryGetValue fills customFamilyName for
                            // the message.
                            if (selectedProductNewParent != null && selectedProductNewParent.Id == product.Id &&
                                !string.IsNullOrEmpty(product.RevitFamilyName) &&
                                loadedFamilyNames.TryGetValue(selectedProductNewParent.Id, out customFamilyName) &&
                                !string.Equals(customFamilyName, product.RevitFamilyName, StringComparison.OrdinalIgnoreCase))
                            {
                                log.Warn(string.Format(StringTable.Get(-510999260), selectedProductNewParent.Id, customFamilyName, product.RevitFamilyName, customFamilyName));
                            }

                            // Loads into the active UI document with overwrite options, using the
                            // trimmed symbol name; the returned flag decides whether the type swap
                            // below runs.
                            success = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(familyFilePath, selectedSymbol.SymbolName.Trim(),
                                familyLoadOptions, out symbol);
                        }
                    }

                    if (locker.IsCanceled)
                        break;


                    // The type swap only happens for Method.Load and a non-null loaded symbol;
                    // other methods just load the family.
                    if (success)
                    {
                        if (symbol is not null && method == Method.Load)
                        {
                            // The symbol is activated if it is not yet active, before the instance
                            // is switched to it.
                            if (!symbol.IsActive)
                            {
                                symbol.Activate();
                            }

                            var selectedCategoryId =
                                new FilteredElementCollector(doc)
                                    .OfClass(typeof(View3D))
                                    .ToList()
                                    .Where(x => x.Name.Contains(product.FamilyInstanceId.ToString()))
                                    .Select(element => element.Id).ToList();

                            // TryParse sets Id to 0 when FamilyInstanceId's text is not a number.
                            int.TryParse(product.FamilyInstanceId.ToString(), out Id);
                            var currentAxisFamily = commandData.Application.ActiveUIDocument.Document.GetElement(new ElementId(Id)) as FamilyInstance;

                            // Instance parameters are captured before the type change and written
                            // back in the second sub-transaction.
                            var currentAxisParameters = FamilyInstanceParameterSet.Get(currentAxisFamily);

                            // Categories have to be the same
                            var sameCategories = currentAxisFamily?.Category.Id == symbol?.Category.Id;

                            if (!sameCategories)
                            {
                                // The same category message is added only once for each symbol and
                                // instance pair; the product is then counted and skipped.
                                if (!errorMessage.Contains("Mismatching categories: " + symbol?.Name + " -> " + currentAxisFamily?.Name))
                                {
                                    errorMessage.Add("Mismatching categories: " + symbol?.Name + " -> " + currentAxisFamily?.Name);
                                }

                                progressBar++;

                                continue;
                            }

                            // Both sub-transactions sit inside the outer transaction, so a later
                            // rollback still undoes them.
                            using (SubTransaction transactionInstanz = new SubTransaction(doc))
                            {
                                transactionInstanz.Start();
                                currentAxisFamily.ChangeTypeId(symbol.Id);
                                transactionInstanz.Commit();
                            }

                            // Copy Parameter
                            using (SubTransaction transactionCopyParameter = new SubTransaction(doc))
                            {
                                transactionCopyParameter.Start();
                                currentAxisParameters.Set(currentAxisFamily);
                                transactionCopyParameter.Commit();
                            }
                        }
                    }

                    // Advanced for each product that reaches the end of the loop body, swapped or
                    // not.
                    progressBar++;


                    progress.Current = progressBar;
                    // Errors refers to the same list as errorMessage, so it keeps growing and is
                    // later cleared.
                    progress.Errors = errorMessage;
                    progressReporter?.Report(progress);
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedItems.Count);
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progressBar);
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("Install product: {0}", product.Name));
                    worker.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0} of {1}", progressBar, selectedItems.Count));
                    if (locker.IsCanceled)
                        break;
                }

                int progressValue = 0;

                // UpdateModel runs even after a cancel, but its changes still share the outer
                // transaction's commit or rollback.
                if (cameraProperties is not null)
                {
                    progressValue = cameraProperties.UpdateModel(sel, log, progressValue);
                }

                // The wait form is closed before the commit or rollback and before any message box
                // appears.
                worker.CloseWaitForm();

                if (locker.IsCanceled || cancellationToken.IsCancellationRequested)
                {
                    transaction.RollBack();
                    locker.IsCanceled = false;
                }
                else
                {
                    transaction.Commit();
                    locker.IsCanceled = false;

                    // All collected errors are shown in one box, one per line, and then cleared.
                    if (errorMessage.Count > 0)
                    {
                        XtraMessageBox.Show(string.Join(Environment.NewLine, errorMessage), @"Error");
                        errorMessage.Clear();
                    }

                    // All is used only for its side effect; since the lambda always returns true,
                    // every product of the tool is deselected.
                    PelteDex.ZalbeNo.ZalbeNo.GetProducts(tool).All(p =>
                    {
                        p.Selected = false;
                        return true;
                    });

                    // Restore the selected elements
                    uidoc.Selection.SetElementIds(selectedElementsId);
                }
                // The caller's list of selected items is emptied after both commit and rollback.
                selectedItems.Clear();
            }
            finally
            {
                // Runs even when an exception is thrown after the transaction was created.
                transaction.Dispose();
                transaction = null;
            }
            stopWatch.Stop();
        }
        catch (Exception ex)
        {
            // The passed log is replaced by a logger for this class before recording the message;
            // the bare throw keeps the original stack trace.
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Error(ex.Message ?? string.Empty);

            throw; // NOTE: fail-fast; re-throw to let host/UI handle after logging
        }
        finally
        {
            // Runs after success, cancel and exceptions alike, so the tool's executor is released
            // on every path.
            tool.ReleaseExecutor();
        }
    }

    /// <summary>
    /// Validates UpdateOperation before any Revit operations.
    /// Checks all product requirements and data integrity.
    /// </summary>
    /// <param name="operation">Operation to validate</param>
    /// <param name="doc">Current Revit document for context</param>
    /// <returns>Validation result with errors and warnings</returns>
    public UpdateValidationResult ValidateUpdateOperation(BindingList<ProductNew> operation, Document doc)
    {
        // Starts valid and returns early only for an empty list or an unusable document. Later
        // checks add errors without stopping, warnings never change IsValid, and any exception
        // becomes an error instead of propagating.
        var result = new UpdateValidationResult { IsValid = true };

        try
        {
            // Basic operation validation
            if (operation == null || operation.Count == 0)
            {
                result.IsValid = false;
                result.ValidationErrors.Add("Update operation is empty or null");
                return result;
            }

            // Document validation
            if (doc == null || doc.IsReadOnly)
            {
                result.IsValid = false;
                result.ValidationErrors.Add("Document not available for update or is read-only");
                return result;
            }

            // Product validation
            var productsWithoutReplacements = operation.Where(p => p.SelectedSymbol == null).ToList();
            if (productsWithoutReplacements.Any())
            {
                result.Warnings.Add($"{productsWithoutReplacements.Count()} products have replacements selected");
            }

            // Products whose EndOfLifeDate is before the current UTC time count as end-of-life; a
            // product with null Properties ends up in the catch block.
            var endOfLifeProducts = operation.Where(p => p.Properties.EndOfLifeDate < DateTime.UtcNow).ToList();
            if (endOfLifeProducts.Any())
            {
                result.Warnings.Add($"{endOfLifeProducts.Count()} products are end-of-life");
            }

            // Check for existing products in document with proper type handling
            foreach (var product in operation)
            {
                // The id must parse as an int and must also exist in the document. The text "abc"
                // gives an invalid-id error, and "123" with no element 123 gives a missing-element
                // error.
                if (int.TryParse(product.FamilyInstanceId.ToString(), out int familyInstanceId))
                {
                    var existingElement = doc.GetElement(new ElementId(familyInstanceId));
                    if (existingElement == null)
                    {
                        result.ValidationErrors.Add($"Product {product.Name} references non-existent element ID {product.FamilyInstanceId}");
                        result.IsValid = false;
                    }
                }
                else
                {
                    result.ValidationErrors.Add($"Product {product.Name} has invalid family instance ID: {product.FamilyInstanceId}");
                    result.IsValid = false;
                }
            }
        }
        catch (Exception ex)
        {
            result.IsValid = false;
            result.ValidationErrors.Add($"Validation error: {ex.Message}");
        }

        return result;
    }

    /// <summary>
    /// Calculates statistics for UpdateOperation without modifying the object.
    /// </summary>
    /// <param name="operation">Operation to analyze</param>
    /// <returns>Calculated statistics</returns>
    public UpdateStatistics GetUpdateStatistics(BindingList<ProductNew> operation)
    {
        // A null list returns default statistics; products with and without a selected symbol
        // always add up to TotalProducts.
        var stats = new UpdateStatistics();

        if (operation == null)
            return stats;

        stats.TotalProducts = operation.Count;
        stats.ProductsWithReplacements = operation.Count(p => p.SelectedSymbol != null);
        stats.ProductsWithoutReplacements = operation.Count(p => p.SelectedSymbol == null);
        stats.EndOfLifeProducts = operation.Count(p => p.Properties.EndOfLifeDate < DateTime.UtcNow);

        // Replacement names are listed once each, so two products that share the replacement "Cam
        // A" add one entry.
        stats.RequiredDownloads = operation
            .Where(p => p.SelectedSymbol?.ProductNew != null)
            .Select(p => p.SelectedSymbol.ProductNew.Name)
            .Distinct()
            .ToList();

        return stats;
    }
}
