/*
 * Runs on each Revit Idling event and works through the products queued in LoadedProducts. For
 * each product it loads the family file into the active document. Then, depending on method, it
 * either posts Revit's interactive placement for the type (DownloadOnly), places one instance per
 * product from a picked point (PlaceSelected), or places one instance of every type
 * (PlaceSelectedAllTypes). A .symbols file next to each family file decides whether single types
 * or the whole family are loaded, and all loads and direct placements for a batch share one
 * transaction that is committed even when an exception ends the batch. Form state links successive
 * calls: IdleEventRunning blocks re-entry, IsPlacing and windowState restore the window after a
 * posted placement, and clearing the queue makes later calls do nothing until products are queued
 * again.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PelteDex.RenraBex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PluginSettings;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using static PelteDex.RenraBex.Functions.ProductBrowserCommand;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Idling handler that drains the LoadedProducts queue. Failures for single products are
        /// collected in ErrorProducts and shown in one message box once the batch is done.
        /// </summary>
        public void Application_Idling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            // Unsubscribe once the form is no longer open
            var existingForm = ProductBrowserCommand.IsFormAlreadyOpen(typeof(frmProductSelector));
            // IsFormAlreadyOpen returns null once no frmProductSelector is open. The handler then
            // detaches itself, but the rest of this call still runs.
            if (existingForm == null)
            {
                // Removing the handler stops later Idling calls from reaching a closed form.
                CommandData.Application.Idling -= Application_Idling;
            }

            // IsPlacing is set just before a DownloadOnly placement is posted. The first Idling
            // call after that restores the window state saved before the form was minimized.
            if (IsPlacing)
            {
                IsPlacing = false;
                WindowState = windowState;
            }

            // Prevent re-entrance
            if (IdleEventRunning) return;
            // Every return path below resets this flag. A path that returns without resetting it
            // would block all later calls.
            IdleEventRunning = true;

            // With an empty queue the handler only does the bookkeeping above.
            if (LoadedProducts.Count > 0)
            {
                // The tracker is disposed when the batch ends, whether it succeeds, is cancelled
                // or fails.
                using (var tracker = new IntegrityTracker("ProductSelector-PlaceMethod"))
                {
                    List<string> ErrorProducts = new();
                    // With no active document nothing can be loaded. LoadedProducts is not cleared
                    // here, so the same queue is tried again on the next Idling call.
                    if (CommandData.Application.ActiveUIDocument == null)
                    {
                        var logWarn = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logWarn.Warn("ActiveUIDocument is null. Aborting placement method execution.");
                        tracker.LogWarning("No active document");
                        // Keeps the user from queueing more products while no document is active.
                        DisableProductButtons();
                        IdleEventRunning = false;
                        return;
                    }

                    // Track the placement initiation for bug diagnostics
                    tracker.LogInfo($"Starting placement of {LoadedProducts.Count} products");

                    // One transaction covers the whole batch: every family load and every
                    // PlaceSelected or PlaceSelectedAllTypes instance goes into it. It is
                    // committed after the loop, or in the catch below if something fails.
                    var transaction_placement = new Transaction(CommandData.Application.ActiveUIDocument.Document);

                    try
                    {
                        bool LoadFamilyResult = false;
                        // Document changes such as LoadFamily and NewFamilyInstance need an open
                        // transaction, so it is started before any product is processed.
                        transaction_placement.Start("Transaction 1: Load Families");

                        var log0 = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log0.Info("Transaction 1: Load Families");

                        // In offline mode the batch download is skipped. DownloadExtractRfaFile is
                        // still called for each product below and works from LocalFolder.
                        if (!PluginSettings.Settings.OfflineMode)
                        {
                            log0.Info("Loading Families from the remote server.");
                            tracker.LogInfo("Online mode - downloading from server");
                            // ErrorProducts is passed by ref so products that fail to download are
                            // reported together with later load and placement errors.
                            CollectSelectedProducts(PluginSettings.Settings.LocalFolder, ref ErrorProducts);
                        }
                        else
                        {
                            tracker.LogInfo("Offline mode - using local files only");
                        }
                        // XPoint is the point the user picks for the whole batch and stays null
                        // until a pick succeeds. placePoint is the moving position where the next
                        // instance goes.
                        XYZ placePoint = null;
                        XYZ XPoint = null;
                        // Counts products placed in the two placement modes and drives the grid
                        // layout. It only advances after a successful placement, so the progress
                        // log below keeps showing 1 in DownloadOnly.
                        int NuOfCol = 1;
                        // Computed once for the batch and reused by ResolveFamilyPath for every
                        // product.
                        var dicSerial = FamilyResolver.GetUniqueFamilyNames(CommandData.Application.ActiveUIDocument.Document, tracker);

                        foreach (ProductNew p in LoadedProducts)
                        {
                            tracker.LogInfo($"Processing product {NuOfCol}/{LoadedProducts.Count}: {p?.Name}");

                            try
                            {
                                log0.Info(p?.FamilyName ?? string.Empty);
                                // Only one of these ends up set for a product. LoadFamilySymbol
                                // fills PlaceFamily, and LoadFamily fills PlaceOtherFamily, which
                                // is turned into a type further down. Both are declared inside the
                                // loop, so they start as null for each product.
                                FamilySymbol PlaceFamily = null;
                                Family PlaceOtherFamily = null;

                                // Track the download attempt
                                string localPath = ProductDownloader.GetStandardFolder();
                                tracker.LogProductDownloadAttempt(p?.Name, localPath);

                                // Downloads and extracts the product's .rfa and returns its local
                                // path. Any failure is appended to ErrorProducts.
                                string path = DownloadExtractRfaFile(p, productView, PluginSettings.Settings.LocalFolder, ref ErrorProducts);
                                // The resolved path replaces the downloaded one and is used for
                                // every load call below.
                                path = FamilyResolver.ResolveFamilyPath("FastRegens", dicSerial, p?.Id ?? 0, p?.Name, path, CommandData.Application.ActiveUIDocument.Document, tracker);

                                List<string> SymbolsName = new List<string>();
                                // Builds the path of the .symbols file by swapping the extension
                                // in the lower-cased path. For example, C:\Lib\Door.rfa becomes
                                // c:\lib\door.symbols. A null path throws here and is handled by
                                // the per-product catch.
                                string filepath = path.ToLower().Replace(Path.GetExtension(path), ".symbols");

                                // Track .symbols file verification
                                tracker.LogProductFilesVerification(p?.Name, path, filepath);

                                // A missing .symbols file means no family is loaded for this
                                // product; only diagnostics are written. With both family
                                // variables still null, no placement branch runs.
                                bool SymbolFileExists = File.Exists(filepath);
                                OverwriteAllFamiliesLoadOptions familyLoadOptions1 = new OverwriteAllFamiliesLoadOptions();
                                int Index = 0;
                                if (SymbolFileExists == true)
                                {
                                    // Reads the file as ISO-8859-1, unless a byte order mark
                                    // indicates another encoding.
                                    StreamReader reader = new StreamReader(filepath, Encoding.GetEncoding("iso-8859-1"), true);
                                    // The first line holds the delimiter. Only its first character
                                    // is used to split the lines that follow.
                                    string Delimiter = reader.ReadLine();
                                    while (!reader.EndOfStream)
                                    {
                                        string line = reader.ReadLine();
                                        // Only the first field of each line is kept, as a type
                                        // name. For example, with delimiter ';' the line "Type
                                        // A;100;200" adds "Type A".
                                        string[] values = line.Split(Delimiter.ToCharArray()[0]);
                                        SymbolsName.Add(values[0]);
                                        Index = Index + 1;
                                    }
                                    reader.Close();

                                    // A file holding only the delimiter line gives an empty list,
                                    // and the whole family is loaded instead.
                                    if (SymbolsName != null && SymbolsName.Count > 0)
                                    {
                                        // When barCheck931 is unchecked, the type list is ignored
                                        // and the whole family is loaded.
                                        if (barCheck931.Checked)
                                        {
                                            if (SymbolsName.Count > 1)
                                            {
                                                // With more than one type listed, the user chooses
                                                // which types to load.
                                                frmSelectSymbol frmSS = new frmSelectSymbol(SymbolsName, p.Name);
                                                // Cancelling the dialog skips this product without
                                                // recording an error; the transaction stays open for
                                                // the remaining products.
                                                if (frmSS.ShowDialog(this) == DialogResult.OK)
                                                {
                                                    // Each chosen type is loaded in turn. PlaceFamily is
                                                    // overwritten on each call, so it ends up holding
                                                    // the last type loaded, and that type is the one
                                                    // placed.
                                                    foreach (var SelectedName in frmSS.Symbols.SelectedItems)
                                                    {
                                                        var logProperties = new Dictionary<string, string>
                                                        {
                                                            { "FileName", Path.GetFileNameWithoutExtension(path) },
                                                            { "FamilyTypeName", SelectedName.ToString() },
                                                            { "ProductID", p?.Id.ToString() },
                                                            { "ProductName", p?.Name }
                                                        };
                                                        // Sends a telemetry event before the load, with the
                                                        // file name, type name, product id and product name.
                                                        Telemetry.LogEvent("PreLoadFamilySymbol", $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", logProperties);
                                                        // The type name is trimmed before the load, so
                                                        // spaces around the field in the .symbols file are
                                                        // ignored.
                                                        LoadFamilyResult = CommandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(path, SelectedName.ToString().Trim(), familyLoadOptions1, out PlaceFamily);
                                                    }
                                                }
                                                else continue;
                                            }
                                            else
                                            {
                                                // A single listed type is loaded directly, without
                                                // showing the dialog.
                                                if (SymbolsName.FirstOrDefault() != null)
                                                {
                                                    var logProperties = new Dictionary<string, string>
                                                    {
                                                        { "FileName", Path.GetFileNameWithoutExtension(path) },
                                                        { "FamilyTypeName", SymbolsName.FirstOrDefault() },
                                                        { "ProductID", p?.Id.ToString() },
                                                        { "ProductName", p?.Name }
                                                    };
                                                    Telemetry.LogEvent("PreLoadFamilySymbol", $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", logProperties);
                                                    LoadFamilyResult = CommandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(path, SymbolsName.FirstOrDefault()?.Trim(), familyLoadOptions1, out PlaceFamily);
                                                }
                                                else
                                                {
                                                    var logProperties = new Dictionary<string, string>
                                                    {
                                                        { "FileName", Path.GetFileNameWithoutExtension(path) },
                                                        { "FamilyTypeName", string.Empty },
                                                        { "ProductID", p?.Id.ToString() },
                                                        { "ProductName", p?.Name }
                                                    };
                                                    Telemetry.LogEvent("PreLoadFamily", $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", logProperties);
                                                    // Loads the whole family. Its first type is picked
                                                    // up after this if/else chain.
                                                    LoadFamilyResult = CommandData.Application.ActiveUIDocument.Document.LoadFamily(path, familyLoadOptions1, out PlaceOtherFamily);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            var logProperties = new Dictionary<string, string>
                                            {
                                                { "FileName", Path.GetFileNameWithoutExtension(path) },
                                                { "FamilyTypeName", string.Empty },
                                                { "ProductID", p?.Id.ToString() },
                                                { "ProductName", p?.Name }
                                            };
                                            Telemetry.LogEvent("PreLoadFamily", $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", logProperties);
                                            // Unchecked option: the whole family is loaded,
                                            // whatever types the .symbols file lists.
                                            LoadFamilyResult = CommandData.Application.ActiveUIDocument.Document.LoadFamily(path, familyLoadOptions1, out PlaceOtherFamily);
                                        }
                                    }
                                    else
                                    {
                                        var logProperties = new Dictionary<string, string>
                                        {
                                            { "FileName", Path.GetFileNameWithoutExtension(path) },
                                            { "FamilyTypeName", string.Empty },
                                            { "ProductID", p?.Id.ToString() },
                                            { "ProductName", p?.Name }
                                        };
                                        Telemetry.LogEvent("PreLoadFamily", $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", logProperties);
                                        // Empty type list: the whole family is loaded.
                                        LoadFamilyResult = CommandData.Application.ActiveUIDocument.Document.LoadFamily(path, familyLoadOptions1, out PlaceOtherFamily);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // The .symbols file could not be found, so the product is
                                        // reported instead of loaded.
                                        log0.Info("Demo File does not exist. Product: " + p.Name + " Path: " + filepath);
                                        tracker.LogError($"File does not exist for product '{p.Name}'", null);
                                        tracker.LogInfo($"Missing file path: {filepath}");

                                        // Add diagnostics about local folder and blob existence
                                        if (p?.Files != null)
                                        {
                                            // Only the file name of p.Files.File is used: its
                                            // extension is replaced with .zip to name the expected
                                            // archive. For example, Chair.rfa gives Chair.zip.
                                            FileInfo fileInfo = new FileInfo(p.Files.File);
                                            var shortFileBreakerName = Path.GetFileNameWithoutExtension(fileInfo.Name);

                                            shortFileBreakerName = $"{shortFileBreakerName}.zip";

                                            tracker.LogInfo($"Checking if blob exists in local directory: {localPath} with name: {shortFileBreakerName}");
                                            // Checks whether that archive is present under the
                                            // standard folder. The answer decides which of the two
                                            // explanations is reported.
                                            bool blobExists = AzureBlobRestAPI.HelperFunctions.DoesBlobExist(localPath, shortFileBreakerName);
                                            tracker.LogBlobExistenceCheck(shortFileBreakerName, localPath, blobExists);

                                            if (!blobExists)
                                            {
                                                tracker.LogError($"Blob does not exist in local folder: {localPath} with name: {shortFileBreakerName}", null);
                                                ErrorProducts.Add("Product File: " + p.Name + " .Check if this file exists in this local folder: " + localPath);
                                            }
                                            else
                                            {
                                                tracker.LogError($"Unexpected: Blob exists but couldn't extract to: {filepath}", null);
                                                ErrorProducts.Add("Product File: " + p.Name + ". Error trying to extract?");
                                            }
                                        }

                                        // Added whether or not the archive check ran, so one
                                        // missing product can produce two entries in
                                        // ErrorProducts.
                                        ErrorProducts.Add("Product File: " + p.Name + ". The File Path could not be found: " + filepath);
                                    }
                                    catch (Exception ex)
                                    {
                                        log0.Error(ex.Message ?? string.Empty);
                                        tracker.LogError("Exception processing missing file", ex);
                                    }
                                }

                                if (PlaceOtherFamily != null)
                                {
                                    // A whole-family load has no chosen type, so the family's
                                    // first type id is used, and its element becomes the type to
                                    // place.
                                    var famid = PlaceOtherFamily.GetFamilySymbolIds().FirstOrDefault();

                                    PlaceFamily = PlaceOtherFamily.Document.GetElement(famid) as FamilySymbol;

                                }

                                // DownloadOnly commits the loaded family, starts the transaction
                                // again for the remaining products, and then hands the type
                                // to Revit's interactive placement. If LoadFamilyResult is false,
                                // the transaction stays open until the commit after the loop.
                                if (method == Method.DownloadOnly && PlaceFamily != null)
                                {
                                    // The commit only happens when the last load reported success.
                                    // Restarting with the same name keeps a transaction open for
                                    // the products still to come.
                                    if (LoadFamilyResult == true) { transaction_placement.Commit(); transaction_placement.Start("Transaction 1: Load Families"); }
                                    AppDomain currentDomain = AppDomain.CurrentDomain;
                                    // Registers OnUnhandledException for exceptions that no
                                    // handler catches.
                                    currentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

                                    try
                                    {
                                        // A true result from HasError for this type and the active
                                        // view shows the compatibility warning, and placement is
                                        // skipped for this product.
                                        bool HasPlacementError = HasError(PlaceFamily, CommandData.Application.ActiveUIDocument.ActiveView); ;

                                        if (HasPlacementError == true)
                                        {
                                            XtraMessageBox.Show("This Revit version is not compatible with this product!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            // OnDocumentClosing is attached only while placement
                                            // is being set up. Each of the three paths below, and
                                            // both catch blocks, detach it again. Detaching with a
                                            // new delegate works because delegates for the same
                                            // target and method compare equal.
                                            CommandData.Application.Application.DocumentClosing += new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(OnDocumentClosing);

                                            FamilySymbol SelectedSymbol = PlaceFamily;

                                            ViewType? viewType = CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType;

                                            // Placement is allowed only in the listed view types.
                                            // A null view type, when there is no active view,
                                            // matches none of them and also ends in the warning.
                                            if (viewType != ViewType.FloorPlan &&
                                               viewType != ViewType.ThreeD &&
                                               viewType != ViewType.CeilingPlan &&
                                               viewType != ViewType.Elevation &&
                                               viewType != ViewType.Detail &&
                                               viewType != ViewType.Section &&
                                              viewType != ViewType.AreaPlan)
                                            {
                                                var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                                log.Warn("Aborted placement for View type: " + viewType +
                                                    " and SelectedSymbol " + SelectedSymbol?.Name);

                                                CommandData.Application.Application.DocumentClosing -= new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(OnDocumentClosing);

                                                XtraMessageBox.Show($"Your selected view type '{viewType}' does not allow any loadable element placement.\r\r" +
                                                                    $"Please try to set to one of the following view types: \r " +
                                                                    $"Floor Plan\rCeiling Plan\rElevation\n" +
                                                                    $"3D View\rDrafting View\rSection View\rEngineering Plan",
                                                                    "Warning",
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Information);
                                            }
                                            else if (!CommandData.Application.ActiveUIDocument.CanPlaceElementType(SelectedSymbol))
                                            {
                                                var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                                log.Warn("Aborted placement for SelectedSymbol " +
                                                    SelectedSymbol?.Name + " and View type: " + CommandData.Application.ActiveUIDocument?.ActiveView?.Name + " " + CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType);

                                                CommandData.Application.Application.DocumentClosing -= new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(OnDocumentClosing);

                                                XtraMessageBox.Show($"This document settings does not allow any loadable element placement.\r\r" +
                                                                    $"Please try to set to an Floor Plan, or Ceiling Plan or Drawing view type.",
                                                                    "Warning",
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Information);
                                            }
                                            else
                                            {
                                                var logProperties = new Dictionary<string, string>
                                                {
                                                    { "FileName", SelectedSymbol?.FamilyName },
                                                    { "FamilyTypeName", SelectedSymbol?.Name },
                                                    { "ProductID", p?.Id.ToString() },
                                                    { "ProductName", p?.Name }
                                                };
                                                Telemetry.LogEvent("UseCommandByName PlaceChosenFamilyCommand", $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", logProperties);

                                                // Saves the current window state before minimizing.
                                                // The IsPlacing check at the top of the next Idling
                                                // call restores it.
                                                windowState = WindowState;
                                                WindowState = FormWindowState.Minimized;
                                                IsPlacing = true;


                                                // Revit runs a posted placement request only after
                                                // the current API call returns. The user places the
                                                // instance after this handler finishes, while the
                                                // loop goes on with the remaining products.
                                                CommandData.Application.ActiveUIDocument.PostRequestForElementTypePlacement(SelectedSymbol);

                                                CommandData.Application.Application.DocumentClosing -= new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(OnDocumentClosing);
                                            }
                                        }
                                    }
                                    catch (AccessViolationException ex)
                                    {
                                        log0.Error(ex.Message ?? string.Empty);
                                        CommandData.Application.Application.DocumentClosing -= new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(OnDocumentClosing);
                                        // Rethrown after cleanup. The per-product catch below
                                        // rethrows again outside PlaceSelected, so in DownloadOnly
                                        // the batch ends in the outer catch, which commits what
                                        // was loaded.
                                        throw ex;
                                    }
                                    catch (Exception ex)
                                    {
                                        log0.Error(ex.Message ?? string.Empty);
                                        CommandData.Application.Application.DocumentClosing -= new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(OnDocumentClosing);
                                        throw ex;
                                    }
                                }
                                else if (method == Method.PlaceSelected && PlaceFamily != null)
                                {
                                    try
                                    {
                                        bool HasPlacementError = HasError(PlaceFamily, CommandData.Application.ActiveUIDocument.ActiveView); ;

                                        if (HasPlacementError == true)
                                        {
                                            XtraMessageBox.Show("This Revit version is not compatible with this product!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            // The product is skipped with only the warning shown;
                                            // nothing is added to ErrorProducts.
                                            continue;
                                        }

                                        FamilySymbol SelectedSymbol = PlaceFamily;

                                        // A type that cannot be placed is skipped silently.
                                        if (!CommandData.Application.ActiveUIDocument.CanPlaceElementType(SelectedSymbol)) continue;

                                        // The point is picked only once, for the first product
                                        // that can be placed; later products are offset from it.
                                        // The form is hidden during the pick. A cancelled pick is
                                        // swallowed, which leaves XPoint null so the next line
                                        // ends the loop.
                                        if (XPoint == null)
                                        {
                                            // The form is hidden so the user can pick in the
                                            // model. It is shown again whether or not the pick
                                            // succeeded.
                                            Hide();
                                            try
                                            {
                                                XPoint = CommandData.Application.ActiveUIDocument.Selection.PickPoint("Place Family In Model");
                                                placePoint = XPoint;
                                            }
                                            catch
                                            {
                                            }
                                            Show();
                                        }
                                        if (XPoint == null) break;

                                        // A FamilySymbol has to be active before NewFamilyInstance
                                        // can use it.
                                        SelectedSymbol.Activate();
                                        // Uses the overload that takes only a point, with no level
                                        // or host.
                                        CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(placePoint, SelectedSymbol, StructuralType.NonStructural);

                                        // Lets the form handle its pending messages between
                                        // products in a long batch.
                                        System.Windows.Forms.Application.DoEvents();
                                        // Every tenth product moves placePoint back to the picked
                                        // X and one row up, and the next line then shifts it one
                                        // column right. 10000 / 304.8 converts 10000 mm into
                                        // Revit's internal feet, about 32.81. For example, product
                                        // 11 lands at XPoint + (32.81, 32.81).
                                        if (NuOfCol % 10 == 0)
                                            placePoint = XPoint.Add(new XYZ(0, (NuOfCol / 10) * 10000 / 304.8, 00));
                                        // Each product moves the next position one column, about
                                        // 32.81 feet, along X.
                                        placePoint = placePoint.Add(new XYZ(10000 / 304.8, 00, 0));
                                        NuOfCol++;
                                    }
                                    catch (AccessViolationException ex)
                                    {
                                        // Rethrown to the per-product catch, which for
                                        // PlaceSelected records the error and continues with the
                                        // next product.
                                        throw ex;
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                }
                                else if (method == Method.PlaceSelectedAllTypes && PlaceFamily != null)
                                {
                                    try
                                    {
                                        bool HasPlacementError = HasError(PlaceFamily, CommandData.Application.ActiveUIDocument.ActiveView); ;

                                        if (HasPlacementError == true)
                                        {
                                            XtraMessageBox.Show("This Revit version is not compatible with this product!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            continue;
                                        }

                                        FamilySymbol SelectedSymbol = PlaceFamily;

                                        if (!CommandData.Application.ActiveUIDocument.CanPlaceElementType(SelectedSymbol)) continue;

                                        if (XPoint == null)
                                        {
                                            Hide();
                                            try
                                            {
                                                XPoint = CommandData.Application.ActiveUIDocument.Selection.PickPoint("Place Family In Model");
                                                placePoint = XPoint;
                                            }
                                            catch
                                            {
                                            }
                                            Show();
                                        }
                                        if (XPoint == null) break;

                                        // num counts only ids that resolve to a FamilySymbol, so
                                        // the stacking has no gaps.
                                        var num = 0;
                                        foreach (var famid in PlaceFamily.Family.GetFamilySymbolIds())
                                        {
                                            var SelectedSymbolNew = CommandData.Application.ActiveUIDocument.Document.GetElement(famid) as FamilySymbol;
                                            if (SelectedSymbolNew == null)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                num++;
                                            }
                                            // The first type already sits one step above
                                            // placePoint. For example, three types land at Y
                                            // offsets of about 32.81, 65.62 and 98.43 feet.
                                            XYZ ZPoint = placePoint + new XYZ(0, (num) * 10000 / 304.8, 0);
                                            SelectedSymbolNew.Activate();

                                            FamilyInstance familyInstance = null;

                                            // Level-based families use the active view's level
                                            // when the view has one, such as a plan view.
                                            // Otherwise they use the overload without a level.
                                            if (PlaceFamily.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                            {
                                                var level = CommandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
                                                if (level != null)
                                                {
                                                    familyInstance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(ZPoint, SelectedSymbolNew, level, StructuralType.NonStructural);
                                                }
                                                else
                                                {
                                                    familyInstance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(ZPoint, SelectedSymbolNew, StructuralType.NonStructural);
                                                }

                                            }
                                            else if (PlaceFamily.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                                            {
                                                // View-based families are created in the active view
                                                // itself.
                                                familyInstance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(ZPoint, SelectedSymbolNew, CommandData.Application.ActiveUIDocument.Document.ActiveView);
                                            }
                                            else
                                            {
                                                familyInstance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(ZPoint, SelectedSymbolNew, StructuralType.NonStructural);
                                            }

                                            if (familyInstance != null)
                                            {
                                                // When the instance has a writable camera name
                                                // parameter, it is set to the type's name.
                                                var cameraNameParameter = FamilyInstanceExtension.GetCameraNameParameter(familyInstance);
                                                if (cameraNameParameter != null)
                                                {
                                                    if (!cameraNameParameter.IsReadOnly)
                                                    {
                                                        cameraNameParameter.Set(SelectedSymbolNew.Name);
                                                    }
                                                }

                                                // The ?. skips instances that lack the parameter.
                                                // When it is present, it stores the product id on
                                                // the instance.
                                                familyInstance.LookupParameter("AxisRevAttr_InsertID")?.Set(p?.Id.ToString());
                                            }

                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        // Same grid rule as PlaceSelected, except that the row
                                        // step is 100000 / 304.8, about 328.08 feet, leaving room
                                        // for the stacked types. For example, after product 10 the
                                        // next column starts at XPoint + (32.81, 328.08).
                                        if (NuOfCol % 10 == 0)
                                            placePoint = XPoint.Add(new XYZ(0, (NuOfCol / 10) * 100000 / 304.8, 0));
                                        placePoint = placePoint.Add(new XYZ(10000 / 304.8, 00, 0));
                                        NuOfCol++;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Inside this branch method is always
                                        // PlaceSelectedAllTypes, so errors here are recorded and
                                        // the loop moves on to the next product.
                                        if (method != Method.PlaceSelected && method != Method.PlaceSelectedAllTypes)
                                            throw;
                                        var message = p?.FamilyName + " => " + ex.Message;
                                        log0.Info(message);
                                        ErrorProducts.Add("Product File: " + p?.Name + @" => " + ex.Message + "");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Only PlaceSelected collects per-product errors at this level. In
                                // the other modes an exception ends the whole batch in the outer
                                // catch.
                                if (method != Method.PlaceSelected)
                                    throw;
                                var message = p?.FamilyName + " => " + ex.Message;
                                log0.Info(message);
                                ErrorProducts.Add("Product File: " + p?.Name + @" => " + ex.Message + "");
                            }
                        }

                        // A cancelled pick ends the loop with the transaction still open.
                        // Committing keeps every family and instance added before that point.
                        if (transaction_placement.HasStarted())
                            transaction_placement.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The batch is committed on failure too, so families loaded before the
                        // error stay in the document.
                        if (transaction_placement.HasStarted())
                            transaction_placement.Commit();
                        // Revit throws this when the user cancels an operation. It is logged as
                        // information rather than as an error.
                        if (ex is Autodesk.Revit.Exceptions.OperationCanceledException)
                        {
                            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            log.Info("Operation Canceled.");
                        }
                        else
                        {
                            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            log.Error("Unexpected error occured in placement. " + ex.GetType().Name + " Message: " + ex.Message, ex);
                        }
                    }
                    finally
                    {
                        // Dispose runs on every path and releases the transaction after its
                        // commit.
                        transaction_placement.Dispose();
                    }

                    // Clearing the queue keeps the next Idling call from processing the same
                    // products again.
                    LoadedProducts.Clear();

                    if (ErrorProducts.Count > 0)
                    {
                        tracker.LogError($"Failed to load {ErrorProducts.Count} products", null);
                        foreach (var error in ErrorProducts)
                        {
                            tracker.LogInfo($"  Failed: {error}");
                        }

                        // All collected errors appear in one dialog, one per line. The list is
                        // then cleared for the next batch.
                        XtraMessageBox.Show(string.Join(Environment.NewLine, ErrorProducts), "Error");
                        ErrorProducts.Clear();
                    }

                    // Clears the Selected flag on the products that were selected, inside
                    // Begin/EndUpdate so the view refreshes once. The lambda returns true so All
                    // visits every item.
                    productView.BeginUpdate();
                    var products = getSelectedProduct();
                    products.All(a => { a.Selected = false; return true; });
                    productView.EndUpdate();
                    tracker.LogInfo("Process completed successfully");
                }
            }

            // Reset after a processed batch, or after an empty queue, so the next Idling call can
            // run.
            IdleEventRunning = false;
        }
    }
}
