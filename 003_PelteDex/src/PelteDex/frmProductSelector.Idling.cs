/*
 * Runs the queued product placement when Revit raises its Idling event, so that document changes
 * happen while Revit can accept them. Products in m_MyFamily are handled in one pass under a
 * single transaction. Each product's family file path is resolved and the family, or some of its
 * types, is loaded, and the type list is read from a derived file. `method` then chooses one of
 * three paths: post an interactive placement request, place one instance per product on a grid
 * from a picked point, or place every type of each family. IdleEventRunning and IsPlacing keep
 * overlapping Idling calls apart and restore the window after interactive placement. Errors are
 * collected and shown together, and then the queue and the grid selection are cleared.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes.RevitExtensions;  // For FamilyInstanceExtension
using DevExpress.XtraBars.Ribbon;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PelteDex.RenraBex;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using PelteDex.RenraBex.RenraBex.Core.Utils;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        #region ----- Event Handling -----

        /// <summary>
        /// Idling fires many times while Revit is idle, so the guards below make sure one call does
        /// the work. m_MyFamily is the work queue, and it is emptied once a pass finishes.
        /// </summary>
        public void Application_Idling(object sender, IdlingEventArgs e)
        {
            // If the selector form is no longer open, the handler removes itself so later idle
            // cycles stop calling it. The current call still runs to the end.
            var frm = (frmProductSelector)ProductBrowserCommand.IsFormAlreadyOpen(typeof(frmProductSelector));
            if (frm == null)
            {
                CommandData.Application.Idling -= Application_Idling;
            }

            // IsPlacing is set just before PostRequestForElementTypePlacement, so the next Idling
            // call after that request restores the window that was minimised for placement.
            // Because this is an else-if, that call skips the IdleEventRunning check.
            if (IsPlacing)
            {
                IsPlacing = false;
                WindowState = _formWindowState;
            }
            else if (IdleEventRunning)
            {
                // Leaves at once while another pass is marked as running. Without this guard, a
                // nested idle call could start a second transaction on the same queue.
                return;
            }

            // The flag is cleared again at the end of the method and on the early return when no
            // document is open.
            IdleEventRunning = true;
            // Nothing is done when no products are queued. The tracker below is created only for a
            // pass that has work, and the finally block disposes it.
            if (m_MyFamily.Count > 0)
            {
                // Initialize integrity tracker for this operation
                var integrityTracker = new IntegrityTracker("ProductPlacement");
                try
                {
                    // Messages collected across the whole batch, so that all problems appear in
                    // one dialog at the end instead of one dialog per product.
                    List<string> errors = new();
                    // With no active document there is nowhere to load into. The selection is
                    // cleared and the guard is reset here, because this return skips the reset at
                    // the end of the method.
                    if (CommandData.Application.ActiveUIDocument is null)
                    {
                        ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        _logger.Warn("No project is open.");
                        integrityTracker.LogWarning("No active Revit document - operation cancelled");
                        ClearSelection();
                        IdleEventRunning = false;
                        return;
                    }

                    // Log placement configuration
                    integrityTracker.LogInfo($"Placing {m_MyFamily.Count} family/families in Revit project");

                    // One transaction covers the whole batch. In LoadOnly mode it is committed and
                    // restarted for each placed product. It is committed, never rolled back, on
                    // both the normal path and the error path.
                    Transaction t = new(CommandData.Application.ActiveUIDocument.Document);
                    try
                    {
                        // Declared outside the product loop, so it holds the result of the most
                        // recent load call. It only decides whether to commit before a LoadOnly
                        // placement request.
                        var loadSuccess = false;

                        // ensure the state is TransactionStatus.Started
                        t.Start("AXIS Family Load");
                        var hdLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        hdLogger.Info("AXIS Family Load");

                        if (PelteDex.PluginSettings.Settings.OfflineMode)
                        {
                            integrityTracker.LogInfo("Offline mode enabled - using local family files");
                            hdLogger.Info("Offline mode enabled - using local family files");
                            // In offline mode the configured local folder is scanned first. Any
                            // problems it reports are added to the shared error list.
                            GetAllRFAFilesInFolder(PelteDex.PluginSettings.Settings.LocalFolder, ref errors);
                        }
                        else
                        {
                            integrityTracker.LogInfo("Online mode enabled - will download from server");
                        }

                        // These are declared outside the loop on purpose. pnt keeps the picked
                        // point for later products, pntStart moves along the layout grid, and i
                        // counts products for the progress log and for row breaks. i only advances
                        // after a product is placed in the two grid modes.
                        FamilySymbol fs = null;
                        Family family = null;
                        XYZ pnt = null;
                        XYZ pntStart = null;
                        int i = 1;

                        // The name map is built once per batch and reused by ResolveFamilyPath for
                        // every product, so the folder and document are not scanned again for each
                        // item.
                        var filesInFolder = FamilyResolver.BuildFamilyNameMap(CommandData.Application.ActiveUIDocument.Document, integrityTracker);

                        foreach (var product in m_MyFamily)
                        {
                            // Track individual product processing
                            integrityTracker.LogInfo($"Processing product {i}/{m_MyFamily.Count}: {product?.Name}");
                            
                            try
                            {
                                hdLogger.Info(product?.FamilyName ?? string.Empty);
                                // fs and family are reset for each product, so that a symbol
                                // loaded for the previous product is never placed for this one.
                                fs = null;
                                family = null;
                                // This folder location is used only for logging and for the blob
                                // existence check when the local file is missing. Nothing is
                                // downloaded in this method.
                                var url = ProductCatalog.GetStandardFolder();
                                integrityTracker.LogProductDownloadAttempt(product?.Name, url);
                                
                                // The path is first built from the explorer grid and the local
                                // folder. It is then passed to ResolveFamilyPath together with the
                                // name map, the product id (0 when product is null) and the name,
                                // and the result replaces the first value.
                                var relativeRFAFullPath = GetFileRelativePath(product, ExplorerView, PelteDex.PluginSettings.Settings.LocalFolder, ref errors);
                                relativeRFAFullPath = FamilyResolver.ResolveFamilyPath(PelteDex.PluginSettings.Settings.LocalFolder, filesInFolder, product?.Id ?? 0L, product?.Name, relativeRFAFullPath, CommandData.Application.ActiveUIDocument.Document, integrityTracker);

                                var types = new List<string>();
                                // The file that is checked and parsed is derived from the resolved
                                // path: it is lowercased and one configured extension is swapped
                                // for the other. The load calls below still use
                                // relativeRFAFullPath unchanged.
                                var filepath = relativeRFAFullPath.ToLower().Replace(Settings.Default.DownloadExtensionPdf, Settings.Default.DownloadExtensionRfa);
                                integrityTracker.LogProductFilesVerification(product?.Name, relativeRFAFullPath, filepath);
                                // Only this derived file's existence decides the branch. When it
                                // is missing, no load is attempted and the family path is never
                                // tried.
                                var fileExists = File.Exists(filepath);
                                
                                OverwriteAllFamiliesLoadOptions flo = new();
                                var symbolsFound = 0;
                                
                                if (fileExists)
                                {
                                    // The encoding comes from StringLookup. The last argument
                                    // tells the reader to detect the encoding from a byte order
                                    // mark when one is present.
                                    StreamReader sr = new(filepath, Encoding.GetEncoding(StringLookup.cob(996102647)), true);
                                    // The first line is a header, and its first character is used
                                    // as the field separator for every later line. For example,
                                    // with a header that starts with ',', the line "Type A,10"
                                    // yields "Type A". An empty header line makes ToCharArray()[0]
                                    // throw, and the per-product catch records that.
                                    var header = sr.ReadLine();
                                    while (!sr.EndOfStream)
                                    {
                                        var sline = sr.ReadLine();
                                        var parseLine = sline.Split(header.ToCharArray()[0]);
                                        // Only the first field of each line is kept, as a type
                                        // name. A file with only a header leaves the list empty,
                                        // and the whole family is then loaded instead.
                                        types.Add(parseLine[0]);
                                        symbolsFound++;
                                    }
                                    sr.Close();
                                    
                                    if (types is not null && types.Count > 0)
                                    {
                                        // When the checkbox is cleared, the whole family is loaded
                                        // regardless of how many types the file lists.
                                        if (cbMultipleTypes.Checked)  // check to see if we are supposed to present user with all the types
                                        {
                                            if (types.Count > 1)
                                            {
                                                // The user picks types from the listed names. Each
                                                // selected type is loaded separately, so fs and
                                                // loadSuccess end up holding the result for the last
                                                // type in SelectedItems.
                                                var symbolForm = new frmSelectSymbol(types, product.Name);
                                                if (symbolForm.ShowDialog(this) == DialogResult.OK)
                                                {
                                                    foreach (var c in symbolForm.Symbols.SelectedItems)
                                                    {
                                                        var dicSymbolLoaded = new Dictionary<string, string>
                                                        {
                                                            { "sFamilyName", Path.GetFileNameWithoutExtension(relativeRFAFullPath) },
                                                            { "sTypeName", c.ToString() },
                                                            { "iProductId", product?.Id.ToString() },
                                                            { "sProductName", product?.Name }
                                                        };
                                                        Telemetry.Show2("SymbolLoaded", string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, "/", MethodBase.GetCurrentMethod()?.Name), dicSymbolLoaded, null);
                                                        // The type name is trimmed, because the split keeps
                                                        // any spaces around the first field.
                                                        loadSuccess = CommandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(relativeRFAFullPath, c.ToString().Trim(), flo, out fs);
                                                    }
                                                }
                                                else
                                                {
                                                    // Cancelling the dialog skips this product entirely:
                                                    // nothing is loaded or placed, and i does not
                                                    // advance.
                                                    continue;
                                                }
                                            }
                                            else if (types.FirstOrDefault() is not null)
                                            {
                                                var dicOneSymbol = new Dictionary<string, string>
                                                {
                                                    { "sFamilyName", Path.GetFileNameWithoutExtension(relativeRFAFullPath) },
                                                    { "sTypeName", types.FirstOrDefault() },
                                                    { "iProductId", product?.Id.ToString() },
                                                    { "sProductName", product?.Name }
                                                };
                                                Telemetry.Show2("SymbolLoaded", string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, "/", MethodBase.GetCurrentMethod()?.Name), dicOneSymbol, null);
                                                // With exactly one listed type, only that symbol is
                                                // loaded, not the whole family.
                                                loadSuccess = CommandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(relativeRFAFullPath, types.FirstOrDefault()?.Trim(), flo, out fs);
                                            }
                                            else
                                            {
                                                var dicAllSymbols = new Dictionary<string, string>
                                                {
                                                    { "sFamilyName", Path.GetFileNameWithoutExtension(relativeRFAFullPath) },
                                                    { "sTypeName", string.Empty },
                                                    { "iProductId", product?.Id.ToString() },
                                                    { "sProductName", product?.Name }
                                                };
                                                Telemetry.Show2("SymbolLoaded", string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, "/", MethodBase.GetCurrentMethod()?.Name), dicAllSymbols, null);
                                                // LoadFamily returns the Family instead of a symbol.
                                                // The step after the branches picks that family's
                                                // first symbol as fs.
                                                loadSuccess = CommandData.Application.ActiveUIDocument.Document.LoadFamily(relativeRFAFullPath, flo, out family);
                                            }
                                        }
                                        else
                                        {
                                            var dicWholeFamily = new Dictionary<string, string>
                                            {
                                                { "sFamilyName", Path.GetFileNameWithoutExtension(relativeRFAFullPath) },
                                                { "sTypeName", string.Empty },
                                                { "iProductId", product?.Id.ToString() },
                                                { "sProductName", product?.Name }
                                            };
                                            Telemetry.Show2("SymbolLoaded", string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, "/", MethodBase.GetCurrentMethod()?.Name), dicWholeFamily, null);
                                            loadSuccess = CommandData.Application.ActiveUIDocument.Document.LoadFamily(relativeRFAFullPath, flo, out family);
                                        }
                                    }
                                    else
                                    {
                                        var dicSymbolLoadedEmpty = new Dictionary<string, string>
                                        {
                                            { "sFamilyName", Path.GetFileNameWithoutExtension(relativeRFAFullPath) },
                                            { "sTypeName", string.Empty },
                                            { "iProductId", product?.Id.ToString() },
                                            { "sProductName", product?.Name }
                                        };
                                        Telemetry.Show2("SymbolLoaded", string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, "/", MethodBase.GetCurrentMethod()?.Name), dicSymbolLoadedEmpty, null);
                                        // A type file with only a header falls through to loading
                                        // the whole family, the same way as when the checkbox is
                                        // cleared.
                                        loadSuccess = CommandData.Application.ActiveUIDocument.Document.LoadFamily(relativeRFAFullPath, flo, out family);
                                    }
                                }
                                else
                                {
                                    // The type file is missing, so nothing is loaded for this
                                    // product. The steps below only diagnose why and add messages
                                    // to the error list.
                                    try
                                    {
                                        hdLogger.Info($"Family file not found for {product.Name} - {filepath}");
                                        integrityTracker.LogError($"Family file not found for {product.Name}", null);
                                        integrityTracker.LogInfo($"Expected symbol file: {filepath}");
                                        if (product?.Files is not null)
                                        {
                                            // The blob name is built from the product's file
                                            // entry. The extension is stripped and replaced with
                                            // the configured family extension, so "X.pdf" becomes
                                            // "X" followed by that extension.
                                            var fileName = new FileInfo(product.Files.File.ToString());
                                            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName.Name);
                                            var AzureFilePath = fileNameWithoutExtension + Settings.Default.DownloadExtensionRfa;
                                            integrityTracker.LogInfo($"Checking Azure blob existence: {url}/{AzureFilePath}");
                                            
                                            // The result only chooses which message is recorded.
                                            // Either way, the general "not found" message at the
                                            // end is added as well, so a product can add two
                                            // entries to the error list.
                                            var blobExists = AzureBlobRestAPI.HelperFunctions.DoesBlobExist(url, AzureFilePath);
                                            integrityTracker.LogBlobExistenceCheck(AzureFilePath, url, blobExists);
                                            
                                            if (!blobExists)
                                            {
                                                integrityTracker.LogError($"Azure blob not found: {url}/{AzureFilePath}", null);
                                                errors.Add($"Family file not found for {product.Name} at {url}");
                                            }
                                            else
                                            {
                                                integrityTracker.LogError($"Symbol file not found: {filepath}", null);
                                                errors.Add($"Family file not found for {product.Name}");
                                            }
                                        }
                                        errors.Add($"Family file not found for {product.Name} - {filepath}");
                                    }
                                    catch (Exception ex)
                                    {
                                        hdLogger.Error(ex.Message ?? string.Empty);
                                        integrityTracker.LogError("Error during family file verification", ex);
                                    }
                                }
                                // After a whole-family load, the first symbol id of the family is
                                // looked up and used as fs, so the placement branches below always
                                // work with one FamilySymbol.
                                if (family is not null)
                                {
                                    var id = family.GetFamilySymbolIds().FirstOrDefault();
                                    fs = family.Document.GetElement(id) as FamilySymbol;
                                }
                                // LoadOnly hands placement to Revit's interactive tool for one
                                // symbol. The later branches place instances directly inside this
                                // transaction.
                                if (method == Method.LoadOnly && fs is not null)
                                {
                                    // The transaction is committed first so the loaded family is
                                    // in the document when the placement request runs. It is then
                                    // restarted under the same name, so later products and the
                                    // final commit still have an open transaction.
                                    if (loadSuccess)
                                    {
                                        t.Commit();
                                        t.Start("AXIS Family Load");
                                    }

                                    // The handler is attached each time this branch runs.
                                    AppDomain currentDomain = default(AppDomain);
                                    // Current Application Domain for which.
                                    // Unhandled Exception event raised.
                                    currentDomain = AppDomain.CurrentDomain;
                                    // Fires event handler when any unhandled exception
                                    // occurs in the AppDomain.
                                    currentDomain.UnhandledException += currentDomain_UnhandledException;
                                    try
                                    {
                                        var canPlaceElement = CanPlaceElement(fs, CommandData.Application.ActiveUIDocument.ActiveView);
                                        if (canPlaceElement)
                                        {
                                            XtraMessageBox.Show("No Project Open", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            // DocumentClosing is watched only while the placement
                                            // is being set up. Every outcome below, including both
                                            // catch blocks, detaches it again. Removing a new
                                            // delegate for the same method and target works
                                            // because delegates compare by method and target.
                                            CommandData.Application.Application.DocumentClosing += new EventHandler<DocumentClosingEventArgs>(Application_DocumentClosing);

                                            var elementType = fs;
                                            // Interactive placement is only attempted in plan, 3D,
                                            // elevation, section, detail and area plan views. Any
                                            // other active view type gets a warning and a message
                                            // box, and nothing is placed.
                                            if (!(CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType == ViewType.FloorPlan ||
                                                CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType == ViewType.CeilingPlan ||
                                                CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType == ViewType.ThreeD ||
                                                CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType == ViewType.Elevation ||
                                                CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType == ViewType.Section ||
                                                CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType == ViewType.Detail ||
                                                CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType == ViewType.AreaPlan)
                                            )
                                            {
                                                ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                                _logger.Warn($"{CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType} is not a valid view type to load a family into. {elementType?.Name} can only be placed in a View Type of Floor Plan, Ceiling plan, 3D view, Elevationl Drawing Area, Section, Walkthrough.");
                                                CommandData.Application.Application.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(Application_DocumentClosing);
                                                XtraMessageBox.Show($"{CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType} is not a valid view type to place this item into.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            else if (!CommandData.Application.ActiveUIDocument.CanPlaceElementType(elementType))
                                            {
                                                ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                                _logger.Warn($"{elementType?.Name} cannot be placed on view {CommandData.Application.ActiveUIDocument?.ActiveView?.Name} of type {CommandData.Application.ActiveUIDocument?.ActiveView?.ViewType}.");
                                                CommandData.Application.Application.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(Application_DocumentClosing);
                                                XtraMessageBox.Show("This item cannot be placed in this project.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            else
                                            {
                                                var dicCanPlaceElementType = new Dictionary<string, string>
                                                {
                                                    { "sFamilyName", elementType?.FamilyName },
                                                    { "sTypeName", elementType?.Name },
                                                    { "iProductId", product?.Id.ToString() },
                                                    { "sProductName", product?.Name }
                                                };
                                                Telemetry.Show2("EnterPlacement", string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, "/", MethodBase.GetCurrentMethod()?.Name), dicCanPlaceElementType, null);
                                                // The current window state is saved so the next
                                                // Idling call can restore it. The form is minimised,
                                                // so it does not cover the view while the user
                                                // places the element.
                                                _formWindowState = WindowState;
                                                WindowState = FormWindowState.Minimized;
                                                IsPlacing = true;
                                                // The request only queues the placement tool, which
                                                // runs after this handler returns to Revit. That is
                                                // why IsPlacing is checked at the start of the next
                                                // Idling call.
                                                CommandData.Application.ActiveUIDocument.PostRequestForElementTypePlacement(elementType);
                                                CommandData.Application.Application.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(Application_DocumentClosing);
                                            }
                                        }
                                    }
                                    catch (AccessViolationException ex)
                                    {
                                        hdLogger.Error(ex.Message ?? string.Empty);
                                        CommandData.Application.Application.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(Application_DocumentClosing);
                                        throw ex;
                                    }
                                    catch (Exception ex)
                                    {
                                        hdLogger.Error(ex.Message ?? string.Empty);
                                        CommandData.Application.Application.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(Application_DocumentClosing);
                                        throw ex;
                                    }
                                }
                                else if (method == Method.PlaceSelected && fs is not null)
                                {
                                    try
                                    {
                                        var canPlaceElement = CanPlaceElement(fs, CommandData.Application.ActiveUIDocument.ActiveView);
                                        if (canPlaceElement)
                                        {
                                            XtraMessageBox.Show("No Project Open", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            var elementType = fs;
                                            if (CommandData.Application.ActiveUIDocument.CanPlaceElementType(elementType))
                                            {
                                                if (pnt is null)
                                                {
                                                    // The form is hidden so the user can pick in the
                                                    // Revit view. PickPoint throws when the user
                                                    // cancels. The empty catch swallows that, so pnt
                                                    // stays null.
                                                    Hide();
                                                    try
                                                    {
                                                        pnt = CommandData.Application.ActiveUIDocument.Selection.PickPoint("Pick Placement Point");
                                                        pntStart = pnt;
                                                    }
                                                    catch { }
                                                    Show();
                                                }

                                                if (pnt is null)
                                                {
                                                    // Without a point, break leaves the whole product
                                                    // loop. The remaining queued products are skipped,
                                                    // and the transaction is still committed below.
                                                    break;
                                                }
                                                // The symbol has to be active before an instance of
                                                // it can be created.
                                                fs.Activate();
                                                // The instance is created at pntStart, which starts
                                                // at the picked point and moves after each product.
                                                CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(pntStart, fs, StructuralType.NonStructural);
                                                // Processes pending Windows Forms messages so the UI
                                                // keeps responding between placements.
                                                System.Windows.Forms.Application.DoEvents();
                                                // The offsets are 10000 mm, divided by 304.8 mm per
                                                // foot to get Revit's internal feet, which gives
                                                // about 32.81 ft. After the tenth product, pntStart
                                                // returns to pnt moved up by (i/10) rows in Y, and
                                                // the X step below then applies. For example,
                                                // products 1 to 10 sit at pnt + 0..9 steps in X, and
                                                // product 11 sits at pnt + (32.81, 32.81).
                                                if (i % 10 == 0)
                                                {
                                                    pntStart = pnt.Add(new XYZ(0, (i / 10 * 10000 / 304.8), 0));
                                                }
                                                pntStart = pntStart.Add(new XYZ(10000 / 304.8, 0, 0));
                                                i++;
                                            }
                                        }
                                    }
                                    catch (AccessViolationException ex)
                                    {
                                        throw ex;
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                }
                                else if (method == Method.PlaceSelectedAllTypes && fs is not null)
                                {
                                    try
                                    {
                                        var canPlaceElement = CanPlaceElement(fs, CommandData.Application.ActiveUIDocument.ActiveView);
                                        if (canPlaceElement)
                                        {
                                            XtraMessageBox.Show("No Project Open", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            var elementTypeId = fs;
                                            if (CommandData.Application.ActiveUIDocument.CanPlaceElementType(elementTypeId))
                                            {
                                                if (pnt is null)
                                                {
                                                    Hide();
                                                    try
                                                    {
                                                        pnt = CommandData.Application.ActiveUIDocument.Selection.PickPoint("Pick Placement Point");
                                                        pntStart = pnt;
                                                    }
                                                    catch { }
                                                    Show();
                                                }

                                                if (pnt is null)
                                                {
                                                    break;
                                                }
                                                // y counts only the symbols that resolve, so the
                                                // first placed type sits one step (about 32.81 ft)
                                                // above pntStart, not at pntStart itself.
                                                var y = 0;
                                                foreach (var fsId in fs.Family.GetFamilySymbolIds())
                                                {
                                                    var fst = CommandData.Application.ActiveUIDocument.Document.GetElement(fsId) as FamilySymbol;
                                                    if (fst is null)
                                                    {
                                                        continue;
                                                    }
                                                    y++;
                                                    var pntNew = pntStart + new XYZ(0, (y * 10000 / 304.8), 0);
                                                    fst.Activate();
                                                    FamilyInstance instance = null;
                                                    // The family's placement type chooses the creation
                                                    // overload. A level-based family uses the active
                                                    // view's level when it has one, a view-based family
                                                    // is created in the active view, and any other
                                                    // family uses the plain point overload.
                                                    if (fs.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                                                    {
                                                        var level = CommandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
                                                        if (level is not null)
                                                        {
                                                            instance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(pntNew, fst, level, StructuralType.NonStructural);
                                                        }
                                                        else
                                                        {
                                                            instance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(pntNew, fst, StructuralType.NonStructural);
                                                        }
                                                    }
                                                    else if (fs.Family.FamilyPlacementType == FamilyPlacementType.ViewBased) // If the Family has a placement type of VIEW BASE such as a Callout Head or Electrical Circuit Type
                                                    {
                                                        instance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(pntNew, fst, CommandData.Application.ActiveUIDocument.Document.ActiveView);
                                                    }
                                                    else
                                                    {
                                                        instance = CommandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(pntNew, fst, StructuralType.NonStructural);
                                                    }

                                                    // if an instance was placed then attempt to set the parameters
                                                    if (instance is not null)
                                                    {
                                                        // When the instance has this parameter and it is
                                                        // writable, it is set to the type name. The product
                                                        // id is then written to the named parameter, and
                                                        // that step is skipped when the family does not
                                                        // define it.
                                                        var prm = instance.GetCameraNameParameter();
                                                        if (prm is not null)
                                                        {
                                                            if (!prm.IsReadOnly)
                                                            {
                                                                prm.Set(fst.Name);
                                                            }
                                                        }
                                                        instance.LookupParameter("AXIS Product Id")?.Set(product.Id.ToString());
                                                    }
                                                    // Processes pending messages after each type,
                                                    // because a family with many types can create many
                                                    // instances in one pass.
                                                    System.Windows.Forms.Application.DoEvents();
                                                }
                                                // This row break uses 100000 mm, about 328.08 ft,
                                                // ten times the column spacing. It leaves room for
                                                // the stacked types, so for i = 10 the next column
                                                // starts 328.08 ft above pnt.
                                                if (i % 10 == 0)
                                                {
                                                    pntStart = pnt.Add(new XYZ(0, (i / 10 * 100000 / 304.8), 0));
                                                }
                                                pntStart = pntStart.Add(new XYZ(10000 / 304.8, 0, 0));
                                                i++;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        if (method == Method.PlaceSelected && method == Method.PlaceSelectedAllTypes)
                                        {
                                            throw;
                                        }
                                        else
                                        {
                                            var error = string.Concat(product?.FamilyName, ": ", ex.Message);
                                            hdLogger.Info(error);
                                            errors.Add($"Family {product?.Name} failed to load: {ex.Message}");
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (method == Method.PlaceSelected)
                                {
                                    throw;
                                }
                                else
                                {
                                    var error = string.Concat(product?.FamilyName, ": ", ex.Message);
                                    hdLogger.Info(error);
                                    errors.Add($"Family {product?.Name} failed to load: {ex.Message}");
                                }
                            }
                        }
                        // Commits everything loaded or placed since the last start. In LoadOnly
                        // mode that covers the work after the last mid-loop commit.
                        if (t.HasStarted())
                        {
                            t.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Even on failure the transaction is committed, not rolled back, so
                        // families already loaded and instances already placed stay in the
                        // document.
                        if (t.HasStarted())
                        {
                            t.Commit();
                        }
                        // A Revit cancellation is logged as information. Any other exception is
                        // logged as an error with its type name.
                        if (ex is Autodesk.Revit.Exceptions.OperationCanceledException)
                        {
                            ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            _logger.Info("Operation cancelled by the user.");
                        }
                        else
                        {
                            ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            _logger.Error($"Error while placing families - {ex.GetType().Name}: {ex.Message}", ex);
                        }
                    }
                    finally
                    {
                        // The transaction is disposed on every path, after it has been committed.
                        t.Dispose();
                    }
                    // Clear the list now that the family placement is finished.
                    m_MyFamily.Clear();
                    // Every error from the batch goes to the integrity log and into a single
                    // dialog, one message per line. The list is then emptied.
                    if (errors.Count > 0)
                    {
                        integrityTracker.LogError($"Errors occurred during product placement: {errors.Count} error(s)", null);
                        foreach (var error in errors)
                        {
                            integrityTracker.LogInfo($"Error: {error}");
                        }
                        XtraMessageBox.Show(string.Join(Environment.NewLine, errors), "Errors Occurred");
                        errors.Clear();
                    }
                    // BeginUpdate and EndUpdate make the grid apply the deselection as one update
                    // instead of redrawing for each row.
                    ExplorerView.BeginUpdate();

                    // get a list of all items that are selected
                    var placedFamilies = GetSelectedProducts();

                    // deselect the placed products
                    placedFamilies.All(a => { a.Selected = false; return true; });

                    ExplorerView.EndUpdate();
                    integrityTracker.LogInfo("Product placement complete");
                }
                finally
                {
                    // The tracker is disposed even when the body throws. This finally block
                    // belongs to the try around the whole pass, not to the transaction.
                    integrityTracker.Dispose();
                }
            }

            // The guard is cleared so the next idle cycle can process a newly queued batch.
            IdleEventRunning = false;
        }

        #endregion
    }
}
