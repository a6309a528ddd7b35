/*
 * Loads the Revit families behind a list of catalog products into the active document and can
 * place instances of them, with smaller helpers for loading, finding, placing and visibility
 * checks. HandleFamilyLoadingComplete drives the main path. For each product it resolves the .rfa
 * file, downloading it through the download service when it is missing. It then reads a companion
 * catalog file to learn the type names, loads either chosen types or the whole family, and places
 * according to the Method value. Loading and direct placement run in one Revit transaction that is
 * committed around posted placement requests, restarted and committed at the end. Placement
 * positions form a grid that starts at one picked point and is shared by all products of a call.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using PelteDex;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Core.Services;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB.Structure;

/// <summary>
/// Implements the integration service contract over the Revit API, combining download, file access
/// and the product selector form passed in by the constructor.
/// </summary>
internal sealed class RevitIntegrationService : IRevitIntegrationService
{
    /// <summary>
    /// Used to fetch product files when forcing a refresh and when a product's .rfa file is not
    /// found on disk.
    /// </summary>
    private readonly IDownloadService _downloadService;
    private readonly IFileService _fileService;
    /// <summary>
    /// Hidden while the user picks a placement point in the model and shown again afterwards, so it
    /// does not cover the view.
    /// </summary>
    private readonly frmProductSelector _frmProductSelector;

    /// <summary>
    /// Each dependency is required; a null argument throws ArgumentNullException at once, so later
    /// members can use the fields without null checks.
    /// </summary>
    public RevitIntegrationService(IDownloadService downloadService, IFileService fileService, frmProductSelector frmProductSelector)
    {
        _downloadService = downloadService ?? throw new ArgumentNullException(nameof(downloadService));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _frmProductSelector = frmProductSelector ?? throw new ArgumentNullException(nameof(frmProductSelector));
    }

    /// <summary>
    /// Reports only whether an active document is reachable: false when the application, active UI
    /// document or its document is null, or when reading them throws.
    /// </summary>
    public bool HandleFamilyLoading(Autodesk.Revit.UI.UIApplication app, List<ProductNew> products)
    {
        try
        {
            if (app?.ActiveUIDocument?.Document == null)
                return false;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Loads every product's family into the active document and, depending on method, places
    /// instances. Messages for missing files or failed products are added to returnMessages, which
    /// is always a new list even when the method returns early. With force set, every product is
    /// first fetched through the download service. With placeAllSymbols set and several types
    /// listed, the user chooses which types to load.
    /// </summary>
    public void HandleFamilyLoadingComplete(ExternalCommandData commandData, BindingList<ProductNew> products,
                                            Method method, bool placeAllSymbols, bool force, string downloadSavePath, out List<string> returnMessages)
    {
        returnMessages = new List<string>();
        // The logger is named after the declaring type found by reflection at run time.
        var log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        // Kept outside the try blocks so the catch handlers can unsubscribe the same delegate that
        // was added.
        EventHandler<DocumentClosingEventArgs> documentClosingEvent = null;

        // Validate UIDocument
        if (commandData.Application.ActiveUIDocument == null)
            return;

        // A single transaction covers all products; it is committed before posted placements and
        // restarted afterwards, and the finally block disposes it.
        Transaction transaction = new Transaction(commandData.Application.ActiveUIDocument.Document);

        try
        {
            // Holds the load result of the most recent load call for the current and later
            // products, since it is not reset per product.
            bool isLoaded = false;
            transaction.Start(STR._004);
            log.Info(STR._004);

            if (force)
            {
                log.Info(STR._002);
                foreach (var product in products)
                {
                   // The returned path is discarded here; the call only refreshes local files, and
                   // GetProductFileName resolves each path again below.
                   _ = _downloadService.GetOrDownloadLocalRevitFiles(product, null, downloadSavePath, ref returnMessages);
                }
            }

            // nextPosition is the next grid cell, maxBoundingBox keeps the picked origin, and
            // typeCount numbers placed products starting at 1. All three persist across products,
            // so placements continue one grid.
            XYZ nextPosition = null;
            XYZ maxBoundingBox = null;
            int typeCount = 1;

            foreach (var product in products)
            {
                try
                {
                    log.Info(product?.FamilyName ?? string.Empty);

                    FamilySymbol firstFamilySymbol = null;
                    Family loadFamily = null;
                    // Returns an empty string if the path cannot be built; the catalog lookup then
                    // fails the existence check and the product is reported as missing.
                    string fileName = GetProductFileName(product, downloadSavePath, ref returnMessages);
                    var symbolList = new List<string>();

                    // The catalog path is derived from the lowercased family path by a string
                    // substitution, so it only matches when the file name contains that pattern.
                    string filePath = fileName.ToLower().Replace(STR._003, STR._005);

                    bool fileExists = System.IO.File.Exists(filePath);
                    OverwriteAllFamiliesLoadOptions loadOptions = new OverwriteAllFamiliesLoadOptions();
                    int numberOfSymbols = 0;

                    // Read file from catalog if it exist
                    if (fileExists)
                    {
                        // The first line of the catalog holds the column separator; only its first
                        // character is used. Each later line contributes its first column as a
                        // type name. An empty first line makes ToCharArray()[0] throw, which the
                        // per-product catch handles.
                        StreamReader reader = new StreamReader(filePath, System.Text.Encoding.GetEncoding(STR._001), true);
                        string columnSeparator = reader.ReadLine();
                        while (!reader.EndOfStream)
                        {
                            string[] line = reader.ReadLine().Split(columnSeparator.ToCharArray()[0]);
                            symbolList.Add(line[0]);
                            numberOfSymbols++;
                        }
                        reader.Close();

                        if (symbolList != null && symbolList.Count > 0)
                        {
                            if (placeAllSymbols)
                            {
                                // Several types: ask the user. Every selected type is loaded in
                                // turn, so firstFamilySymbol and isLoaded end up holding the
                                // result for the last selected one.
                                if (symbolList.Count > 1)
                                {
                                    var selectedSymbols = ShowSymbolSelectionDialog(symbolList, product.Name);
                                    // The dialog returns null on cancel and a one-item list if it
                                    // fails, so the else branch loads the catalog's first type
                                    // when nothing usable was chosen.
                                    if (selectedSymbols != null && selectedSymbols.Count > 0)
                                    {
                                        foreach (var symbol in selectedSymbols)
                                        {
                                            var logData = new Dictionary<string, string>();
                                            logData.Add(STR._006, System.IO.Path.GetFileNameWithoutExtension(fileName));
                                            logData.Add(STR._007, symbol);
                                            logData.Add(STR._008, product?.Id.ToString());
                                            logData.Add(STR._010, product?.Name);
                                            // Records a telemetry event with the family file name,
                                            // the type name, the product id and the product name
                                            // before the load.
                                            Telemetry.Show2(STR._009, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + STR._011 + System.Reflection.MethodBase.GetCurrentMethod()?.Name, logData, null);
                                            isLoaded = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(fileName, symbol.Trim(), loadOptions, out firstFamilySymbol);
                                        }
                                    }
                                    else
                                    {
                                        // No selection made, load the first symbol
                                        isLoaded = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(fileName, symbolList.First().Trim(), loadOptions, out firstFamilySymbol);
                                    }
                                }
                                else
                                {
                                    // Exactly one listed type: load just that type; the fallback
                                    // loads the whole family if no name is present.
                                    if (symbolList.FirstOrDefault() != null)
                                    {
                                        var logData = new Dictionary<string, string>();
                                        logData.Add(STR._006, System.IO.Path.GetFileNameWithoutExtension(fileName));
                                        logData.Add(STR._007, symbolList.FirstOrDefault());
                                        logData.Add(STR._008, product?.Id.ToString());
                                        logData.Add(STR._010, product?.Name);
                                        Telemetry.Show2(STR._009, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + STR._011 + System.Reflection.MethodBase.GetCurrentMethod()?.Name, logData, null);
                                        isLoaded = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(fileName, symbolList.FirstOrDefault()?.Trim(), loadOptions, out firstFamilySymbol);
                                    }
                                    else
                                    {
                                        var logData = new Dictionary<string, string>();
                                        logData.Add(STR._006, System.IO.Path.GetFileNameWithoutExtension(fileName));
                                        logData.Add(STR._007, string.Empty);
                                        logData.Add(STR._008, product?.Id.ToString());
                                        logData.Add(STR._010, product?.Name);
                                        Telemetry.Show2(STR._009, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + STR._011 + System.Reflection.MethodBase.GetCurrentMethod()?.Name, logData, null);
                                        isLoaded = commandData.Application.ActiveUIDocument.Document.LoadFamily(fileName, loadOptions, out loadFamily);
                                    }
                                }
                            }
                            else
                            {
                                // Without placeAllSymbols the catalog's type list is ignored and
                                // the whole family, with all its types, is loaded.
                                var logData = new Dictionary<string, string>();
                                logData.Add(STR._006, System.IO.Path.GetFileNameWithoutExtension(fileName));
                                logData.Add(STR._007, string.Empty);
                                logData.Add(STR._008, product?.Id.ToString());
                                logData.Add(STR._010, product?.Name);
                                Telemetry.Show2(STR._009, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + STR._011 + System.Reflection.MethodBase.GetCurrentMethod()?.Name, logData, null);
                                isLoaded = commandData.Application.ActiveUIDocument.Document.LoadFamily(fileName, loadOptions, out loadFamily);
                            }
                        }
                        else
                        {
                            // A catalog that exists but lists no types also loads the whole
                            // family.
                            var logData = new Dictionary<string, string>();
                            logData.Add(STR._006, System.IO.Path.GetFileNameWithoutExtension(fileName));
                            logData.Add(STR._007, string.Empty);
                            logData.Add(STR._008, product?.Id.ToString());
                            logData.Add(STR._010, product?.Name);
                            Telemetry.Show2(STR._009, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + STR._011 + System.Reflection.MethodBase.GetCurrentMethod()?.Name, logData, null);
                            isLoaded = commandData.Application.ActiveUIDocument.Document.LoadFamily(fileName, loadOptions, out loadFamily);
                        }
                    }
                    else
                    {
                        // No catalog file: nothing is loaded, the product is reported in
                        // returnMessages, and no placement branch runs because firstFamilySymbol
                        // stays null.
                        try
                        {
                            log.Info(STR._012 + product.Name + STR._013 + filePath);
                            returnMessages.Add(STR._012 + product.Name + STR._013 + filePath);
                        }
                        catch (Exception exc)
                        {
                            log.Error(exc.Message ?? string.Empty);
                        }

                    }

                    // Only set when a whole family was loaded; its first type becomes the one
                    // checked for visibility and placed.
                    if (loadFamily != null)
                    {
                        ElementId firstId = loadFamily.GetFamilySymbolIds().FirstOrDefault();
                        firstFamilySymbol = loadFamily.Document.GetElement(firstId) as FamilySymbol;
                    }


                    // PlaceAll places only one type per product, through Revit's own placement
                    // tool. Later products in the loop run in a restarted transaction.
                    if (method == Method.PlaceAll && firstFamilySymbol != null)
                    {
                        // The transaction is committed only when the last load succeeded;
                        // otherwise it stays open into the placement request.
                        if (isLoaded)
                        {
                            // Commit BEFORE any UIDocument operations
                            transaction.Commit();
                        }

                        AppDomain currentDomain = AppDomain.CurrentDomain;
                        // Adds a handler that logs any unhandled exception in the app domain; it
                        // is added again for each product that reaches this branch.
                        currentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                        try
                        {
                            // CRITICAL: Check if element is hidden BEFORE attempting placement
                            bool isHiddenInView = IsHiddenElementOrCategory(firstFamilySymbol, commandData.Application.ActiveUIDocument.ActiveView);

                            // A type hidden in the active view, directly or through its category
                            // chain, is not placed; the user gets an information box instead.
                            if (isHiddenInView)
                            {
                                XtraMessageBox.Show(STR._014, STR._015, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // Safe to place the element
                                commandData.Application.Application.DocumentClosing += documentClosingEvent = (sender, e) => HandleDocumentClosing(commandData, e, null);

                                FamilySymbol placableElementType = firstFamilySymbol;
                                var logData = new Dictionary<string, string>();
                                logData.Add(STR._006, placableElementType?.FamilyName);
                                logData.Add(STR._007, placableElementType?.Name);
                                logData.Add(STR._008, product?.Id.ToString());
                                logData.Add(STR._010, product?.Name);
                                Telemetry.Show2(STR._016, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + STR._011 + System.Reflection.MethodBase.GetCurrentMethod()?.Name, logData, null);
                                // Posts Revit's interactive placement for this type. The request
                                // is queued rather than run here, so this method goes on to the
                                // next product.
                                commandData.Application.ActiveUIDocument.PostRequestForElementTypePlacement(placableElementType);

                                commandData.Application.Application.DocumentClosing -= documentClosingEvent;
                            }
                        }
                        catch (AccessViolationException ave)
                        {
                            log.Error(ave.Message ?? string.Empty);

                            if (documentClosingEvent != null)
                                commandData.Application.Application.DocumentClosing -= documentClosingEvent;
                            // Rethrown to the per-product catch, which rethrows again for PlaceAll
                            // so the outer catch commits and ends the whole run.
                            throw ave;
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex.Message ?? string.Empty);

                            if (documentClosingEvent != null)
                                commandData.Application.Application.DocumentClosing -= documentClosingEvent;
                            throw ex;
                        }

                        // Reopens the transaction so later products load inside one; it is already
                        // started when the earlier commit was skipped.
                        if (transaction.GetStatus() != TransactionStatus.Started)
                            transaction.Start(STR._004);
                    }
                    else if (method == Method.PlaceSelected && firstFamilySymbol != null)
                    {
                        // PlaceSelected puts one instance of the first loaded type per product
                        // into a grid, all inside the open transaction.
                        try
                        {
                            // CRITICAL: Check if element is hidden BEFORE attempting placement
                            bool isHiddenInView = IsHiddenElementOrCategory(firstFamilySymbol, commandData.Application.ActiveUIDocument.ActiveView);
                            if (isHiddenInView)
                            {
                                XtraMessageBox.Show(STR._014, STR._015, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // A hidden type ends the whole run here: the work so far is
                                // committed, and later products are neither loaded nor placed.
                                if (transaction.GetStatus() == TransactionStatus.Started)
                                    transaction.Commit();
                                return;
                            }

                            FamilySymbol placableElementType = firstFamilySymbol;
                            // Products whose type Revit cannot place are skipped without advancing
                            // the grid.
                            if (commandData.Application.ActiveUIDocument.CanPlaceElementType(placableElementType))
                            {
                                if (nextPosition == null)
                                {
                                    // Only the first placeable product asks for a point.
                                    // Cancelling the pick throws; the empty catch swallows that,
                                    // leaving nextPosition null.
                                    _frmProductSelector.Hide();
                                    try
                                    {
                                        nextPosition = commandData.Application.ActiveUIDocument.Selection.PickPoint(STR._017);
                                        maxBoundingBox = nextPosition;
                                    }
                                    catch
                                    {
                                    }

                                    _frmProductSelector.Show();
                                }

                                if (nextPosition == null)
                                {

                                    // No point was picked, so the method returns without
                                    // committing; the finally block still disposes the
                                    // transaction.
                                    return;
                                }

                                // A type must be active before instances of it can be created.
                                firstFamilySymbol.Activate();

                                // Level-based families use the active view's level when it has
                                // one. View-based families go into the active view. Every other
                                // placement type uses the point-only overload.
                                if (firstFamilySymbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                {
                                    Level level = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
                                    if (level != null)
                                    {
                                        commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(nextPosition, firstFamilySymbol, level, StructuralType.NonStructural);
                                    }
                                    else
                                    {
                                        commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(nextPosition, firstFamilySymbol, StructuralType.NonStructural);
                                    }
                                }
                                else
                                {
                                    if (firstFamilySymbol.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                                    {
                                        commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(nextPosition, firstFamilySymbol, commandData.Application.ActiveUIDocument.Document.ActiveView);
                                    }
                                    else
                                    {
                                        commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(nextPosition, firstFamilySymbol, StructuralType.NonStructural);
                                    }
                                }

                                // Processes pending Windows Forms messages so the UI repaints
                                // between placements.
                                Application.DoEvents();

                                // Every tenth product the grid starts a new row from the picked
                                // origin. Example: typeCount 10 gives 10/10*10000 = 10000 (integer
                                // math), divided by 304.79999999999995 ≈ 32.81 in Y. The X step
                                // below then puts product 11 at origin + (32.81, 32.81). Products
                                // 1 to 10 sit at X offsets 0, 32.81 … 295.28.
                                if (typeCount % 10 == 0)
                                {
                                    nextPosition = maxBoundingBox.Add(new XYZ(0, (typeCount / 10 * 10000) / 304.79999999999995, 0));
                                }

                                nextPosition = nextPosition.Add(new XYZ(32.80839895013124, 0, 0));
                                typeCount++;
                            }
                        }
                        catch (AccessViolationException ave)
                        {
                            throw ave;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (method == Method.PlaceSelectedAllTypes && firstFamilySymbol != null)
                    {
                        try
                        {
                            // CRITICAL: Check if element is hidden BEFORE attempting placement
                            bool isHiddenInView = IsHiddenElementOrCategory(firstFamilySymbol, commandData.Application.ActiveUIDocument.ActiveView);
                            if (isHiddenInView)
                            {
                                XtraMessageBox.Show(STR._014, STR._015, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Returns straight away without committing, unlike PlaceSelected,
                                // so the finally block disposes the still-open transaction.
                                return;
                            }

                            FamilySymbol placableElementType = firstFamilySymbol;
                            if (commandData.Application.ActiveUIDocument.CanPlaceElementType(placableElementType))
                            {
                                if (nextPosition == null)
                                {
                                    _frmProductSelector.Hide();
                                    try
                                    {
                                        nextPosition = commandData.Application.ActiveUIDocument.Selection.PickPoint(STR._017);
                                        maxBoundingBox = nextPosition;
                                    }
                                    catch
                                    {
                                    }

                                    _frmProductSelector.Show();
                                }

                                if (nextPosition == null)
                                {

                                    return;
                                }

                                int symbolCount = 0;
                                // Ids that do not resolve to a FamilySymbol are skipped and do not
                                // advance the stack.
                                foreach (ElementId thisId in firstFamilySymbol.Family.GetFamilySymbolIds())
                                {
                                    FamilySymbol aType = commandData.Application.ActiveUIDocument.Document.GetElement(thisId) as FamilySymbol;
                                    if (aType == null)
                                    {
                                        continue;
                                    }

                                    symbolCount++;
                                    // The first type goes one step above the cell, not on it.
                                    // Example: symbolCount 1 gives 10000 / 304.79999999999995 ≈
                                    // 32.81, and symbolCount 3 gives ≈ 98.43.
                                    XYZ loc = nextPosition + new XYZ(0, (symbolCount * 10000) / 304.79999999999995, 0);

                                    aType.Activate();

                                    // The placement type comes from the family, which all its
                                    // types share, so one check serves the whole loop.
                                    if (firstFamilySymbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                    {
                                        Level level = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
                                        if (level != null)
                                        {
                                            commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(loc, aType, level, StructuralType.NonStructural);
                                        }
                                        else
                                        {
                                            commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(loc, aType, StructuralType.NonStructural);
                                        }
                                    }
                                    else
                                    {
                                        if (firstFamilySymbol.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                                        {
                                            commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(loc, aType, commandData.Application.ActiveUIDocument.Document.ActiveView);
                                        }
                                        else
                                        {
                                            commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(loc, aType, StructuralType.NonStructural);
                                        }
                                    }

                                    Application.DoEvents();
                                }

                                // The row step here is ten times larger than in PlaceSelected
                                // (100000 instead of 10000), leaving room for the stacked types.
                                // Example: typeCount 10 moves the row ≈ 328.08 in Y from the
                                // picked origin.
                                if (typeCount % 10 == 0)
                                {
                                    nextPosition = maxBoundingBox.Add(new XYZ(0, (typeCount / 10 * 100000) / 304.79999999999995, 0));
                                }

                                nextPosition = nextPosition.Add(new XYZ(32.80839895013124, 0, 0));
                                typeCount++;
                            }
                        }
                        catch (AccessViolationException ave)
                        {
                            throw ave;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
                catch (Exception exc)
                {
                    // PlaceAll and Load failures abort the run through the outer catch. Placement
                    // modes record the failure in the log and in returnMessages, then continue
                    // with the next product.
                    if (method != Method.PlaceSelected && method != Method.PlaceSelectedAllTypes)
                    {
                        throw;
                    }
                    else
                    {
                        string message = product?.FamilyName + STR._018 + exc.Message;
                        log.Info(message);
                        returnMessages.Add(STR._012 + product?.Name + STR._019 + exc.Message);
                    }
                }
            }

            // Commits whatever is left open, which includes all PlaceSelected placements and every
            // load after the last PlaceAll commit.
            if (transaction.HasStarted())
                transaction.Commit();
        }
        catch (Exception)
        {
            // Any failure that reaches here still commits the transaction's changes rather than
            // discarding them; no message is added for it.
            if (transaction.HasStarted())
                transaction.Commit();
        }
        finally
        {
            transaction.Dispose();
        }
    }

    /// <summary>
    /// True for a null or empty sequence, or when every entry equals the first, ignoring case. A
    /// null entry throws.
    /// </summary>
    private bool IsFileOfType(IEnumerable<string> products)
    {
        if (products == null || !products.Any())
            return true;

        string firstValue = products.First();
        return products.All(p => p.Equals(firstValue, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Logs an unhandled app-domain exception to the console and to log4net; it does not stop
    /// termination.
    /// </summary>
    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Exception ex = (Exception)e.ExceptionObject;
        // Handle crash here.
        Console.WriteLine(STR._020 + ex.Message);

        var log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        log.Error(ex.Message ?? string.Empty);
    }

    /// <summary>
    /// Returns the selected type names when the dialog closes with OK and null for any other
    /// result. If building or showing the dialog throws, it returns a one-item list holding the
    /// first type name, or a null item when symbols is null.
    /// </summary>
    private List<string> ShowSymbolSelectionDialog(List<string> symbols, string title)
    {
        frmSelectSymbol dialog = null;
        List<string> selectedSymbols = new List<string>();
        try
        {
            dialog = new frmSelectSymbol(symbols, title);
            // The dialog is owned by the current process's main window through the wrapper below,
            // so it stays in front of the host window.
            Process currentProcess = Process.GetCurrentProcess();
            IntPtr mainHwnd = currentProcess.MainWindowHandle;

            if (dialog.ShowDialog(new WindowHandleWrapper(mainHwnd)) == DialogResult.OK)
            {
                foreach (var selectedItem in dialog.Symbols.SelectedItems)
                {
                    selectedSymbols.Add(selectedItem?.ToString());
                }
                return selectedSymbols;
            }
        }
        catch (Exception)
        {
            return new List<string> { symbols != null ? symbols.FirstOrDefault() : null };
        }
        finally
        {
            dialog?.Dispose();
        }
        return null;
    }

    /// <summary>
    /// An element counts as visible only if it is not hidden in the view and neither its category
    /// nor any parent category is switched off there. Any exception reads as not visible.
    /// </summary>
    public bool IsElementVisible(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.View viwe)
    {
        try
        {
            bool isElementHidden = element.IsHidden(viwe);
            // Additional checks for element visibility in view
            if (isElementHidden == false)
            {
                // Check element category visibility as well
                Category elementCategory = element.Category;
                // Walks up the category chain and stops at the first category that is off, or at
                // the root where Parent is null.
                while (elementCategory != null && !isElementHidden)
                {
                    isElementHidden = !elementCategory.get_Visible(viwe);
                    elementCategory = elementCategory.Parent;
                }
            }
            return !isElementHidden;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// The same test as IsElementVisible, returning the inverse, but it lets exceptions from the
    /// Revit calls propagate to the caller.
    /// </summary>
    public bool IsHiddenElementOrCategory(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.View viwe)
    {
        bool isElementHidden = element.IsHidden(viwe);

        // Additional checks for element visibility in view
        if (isElementHidden == false)
        {
            // Check element category visibility as well
            Category elementCategory = element.Category;
            while (elementCategory != null && !isElementHidden)
            {
                isElementHidden = !elementCategory.get_Visible(viwe);
                elementCategory = elementCategory.Parent;
            }
        }
        return isElementHidden;
    }

    /// <summary>
    /// Loads a family file and overwrites families already in the document. It returns null when
    /// Revit reports failure or the call throws; forceLoading is not read.
    /// </summary>
    public Family LoadFamily(Document document, string path, bool forceLoading = false)
    {
        try
        {
            Family family = null;
            var options = new OverwriteAllFamiliesLoadOptions();
            bool result = document.LoadFamily(path, options, out family);
            if (result)
                return family;
            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the first FamilySymbol whose family and type names both match ignoring case, or null
    /// when none match or the query throws.
    /// </summary>
    public FamilySymbol GetFamilySymbolByName(Document document, string familyName, string symbolName)
    {
        try
        {
            var symbols = new FilteredElementCollector(document)
                .OfClass(typeof(FamilySymbol))
                .Cast<FamilySymbol>();

            return symbols.FirstOrDefault(s =>
                s.FamilyName.Equals(familyName, StringComparison.OrdinalIgnoreCase) &&
                s.Name.Equals(symbolName, StringComparison.OrdinalIgnoreCase));
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Activates the type if needed and creates a non-structural instance at the point. The caller
    /// needs an open transaction, as any Revit model change does; view is not used, and any failure
    /// returns null.
    /// </summary>
    public FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol symbol, XYZ position, Autodesk.Revit.DB.View view)
    {
        try
        {
            // Ensure symbol is active
            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            var familyInstance = document.Create.NewFamilyInstance(
                position,
                symbol,
                StructuralType.NonStructural);

            return familyInstance;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Event handler that cancels a document close whenever Revit allows it; errors while
    /// cancelling are swallowed.
    /// </summary>
    public void HandleDocumentClosingWhileCommandActive(object sender, DocumentClosingEventArgs e)
    {
        try
        {
            if (e.Cancellable)
            {
                e.Cancel(); // Block document close while operation is active
            }
        }
        catch (Exception)
        {
            // Silently handle exceptions during cancellation
        }
    }

    public bool UpdateProductFamily(Document document, ProductNew productUpdate, ProductNew productAccoc, string downloadSavePath)
    {
        return true;
    }

    /// <summary>
    /// Counts the families and family instances in the document and lists the family names under
    /// three fixed keys; any failure returns an empty dictionary.
    /// </summary>
    public Dictionary<string, object> GetProductFamilyStatistics(Document document)
    {
        try
        {
            var stats = new Dictionary<string, object>();
            var families = new FilteredElementCollector(document)
                .OfClass(typeof(Family))
                .Cast<Family>()
                .ToList();

            var instances = new FilteredElementCollector(document)
                .OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>()
                .ToList();

            stats["TotalFamilies"] = families.Count;
            stats["TotalInstances"] = instances.Count;
            stats["FamilyNames"] = families.Select(f => f.Name).ToList();

            return stats;
        }
        catch (Exception)
        {
            return new Dictionary<string, object>();
        }
    }

    /// <summary>
    /// Cancels the close when Revit allows it and closes the given form if one is passed;
    /// HandleFamilyLoadingComplete passes null.
    /// </summary>
    public void HandleDocumentClosing(ExternalCommandData commandData, DocumentClosingEventArgs e, System.Windows.Forms.Form form)
    {
        if (e.Cancellable)
        {
            e.Cancel(); // Prevent closing while operation is active
        }

        commandData.Application.Idling -= delegate { };

        if (form != null)
            form.Close();
    }

    /// <summary>
    /// Builds root\Revit\ProductSystem\Filename.rfa from the save path, adding a trailing backslash
    /// first. For example a root of "cache" becomes "cache\Revit\Sys\name.rfa". If that file is
    /// missing, whatever path the download service returns is used; any exception yields an empty
    /// string.
    /// </summary>
    private string GetProductFileName(ProductNew product, string downloadSavePath, ref List<string> returnMessages)
    {
        try
        {
            if (!downloadSavePath.EndsWith(@"\"))
            {
                downloadSavePath = downloadSavePath + @"\";
            }

            string fileName = downloadSavePath + "Revit" + @"\" + product.ProductSystem + @"\" + product.Files.Filename + ".rfa";

            // Use DownloadService to get or download the file
            if (!System.IO.File.Exists(fileName))
            {
                fileName = _downloadService.GetOrDownloadLocalRevitFiles(product, null, downloadSavePath, ref returnMessages);
            }

            return fileName;
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Loads one named type from a family file, trimming the name first; loadFamilySymbol is null
    /// unless Revit sets it. A null name or any Revit error returns false.
    /// </summary>
    public bool LoadFamilySymbol(Document document, string fileName, string symbol, out FamilySymbol loadFamilySymbol)
    {
        loadFamilySymbol = null;
        try
        {
            var options = new OverwriteAllFamiliesLoadOptions();
            return document.LoadFamilySymbol(fileName, symbol.Trim(), options, out loadFamilySymbol);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Reads type names from the catalog that belongs to a family path, using the same path
    /// substitution and format as HandleFamilyLoadingComplete. A missing file gives an empty list;
    /// an error mid-read returns the names collected so far.
    /// </summary>
    public List<string> GetSymbolNamesFromFile(string filePath)
    {
        var symbols = new List<string>();
        try
        {
            string localFilePath = filePath.ToLower().Replace(STR._003, STR._005);

            if (System.IO.File.Exists(localFilePath))
            {
                var reader = new StreamReader(localFilePath, Encoding.GetEncoding(STR._001), true);
                string columnSeparator = reader.ReadLine();
                while (!reader.EndOfStream)
                {
                    string[] line = reader.ReadLine().Split(columnSeparator.ToCharArray()[0]);
                    symbols.Add(line[0]);
                }
                reader.Close();
            }
        }
        catch (Exception)
        {
        }
        return symbols;
    }

    /// <summary>
    /// Records a placement telemetry event, sets forceLoading to true for the caller, and posts
    /// Revit's interactive placement for the type; exceptions propagate unchanged.
    /// </summary>
    public void PlaceElementType(ExternalCommandData commandData, ElementType selectedElement,
                                 ProductNew product, ref System.Windows.Forms.FormWindowState windowState, ref bool forceLoading)
    {
        try
        {
            var logData = new Dictionary<string, string>();
            logData.Add(STR._006, selectedElement?.FamilyName);
            logData.Add(STR._007, selectedElement?.Name);
            logData.Add(STR._008, product?.Id.ToString());
            logData.Add(STR._010, product?.Name);
            Telemetry.Show2(STR._016, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + STR._011 + System.Reflection.MethodBase.GetCurrentMethod()?.Name, logData, null);

            forceLoading = true;
            commandData.Application.ActiveUIDocument.PostRequestForElementTypePlacement(selectedElement);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Places one instance per call and advances the grid through the ref arguments, so the caller
    /// must pass the same variables on every call. nextPosition keeps the picked origin while
    /// maxBoundingBox is the placement point that moves.
    /// </summary>
    public void PlaceMultipleFamilyInstances(ExternalCommandData commandData, FamilySymbol firstFamilySymbol,
                                            System.Windows.Forms.Form frmProductSelector, ref XYZ nextPosition, ref XYZ maxBoundingBox, ref int typeCount)
    {
        try
        {
            // Only the first call asks for a point; the optional form is hidden during the pick. A
            // cancelled pick leaves nextPosition null and the call returns.
            if (nextPosition == null)
            {
                if (frmProductSelector != null)
                    frmProductSelector.Hide();

                try
                {
                    nextPosition = commandData.Application.ActiveUIDocument.Selection.PickPoint(STR._017);
                    maxBoundingBox = nextPosition;
                }
                catch
                {
                }

                if (frmProductSelector != null)
                    frmProductSelector.Show();
            }

            if (nextPosition == null)
            {
                return;
            }

            firstFamilySymbol.Activate();
            commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(maxBoundingBox, firstFamilySymbol, StructuralType.NonStructural);
            Application.DoEvents();

            // Row change as in HandleFamilyLoadingComplete, but measured from nextPosition.
            // Example: typeCount 10 gives origin + (0, ≈32.81), then the X step makes it origin +
            // (32.81, 32.81).
            if (typeCount % 10 == 0)
            {
                maxBoundingBox = nextPosition.Add(new XYZ(0, (typeCount / 10 * 10000) / 304.79999999999995, 0));
            }

            maxBoundingBox = maxBoundingBox.Add(new XYZ(32.80839895013124, 0, 0));
            typeCount++;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Minimal IWin32Window around a raw window handle, so a WinForms dialog can take a
    /// non-WinForms window as its owner.
    /// </summary>
    private sealed class WindowHandleWrapper : IWin32Window
    {
        private readonly IntPtr _handle;

        public WindowHandleWrapper(IntPtr handle)
        {
            _handle = handle;
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }
    }
}
