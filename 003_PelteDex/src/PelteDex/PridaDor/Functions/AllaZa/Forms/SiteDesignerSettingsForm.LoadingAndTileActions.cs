/*
 * Fills the scenario filter, runs the timed steps that load the settings form, and handles the
 * actions started from tiles in the tile view. OnLoadWithSplash drives a FormLoadContext through a
 * fixed order of measured steps and sends progress text and percentages to the splash wait form as
 * it goes. Midway it starts a background image check that runs while the remaining steps continue
 * on the calling thread. LoadScenarios, ApplyLookUpFilter and OnLookUpButtonPressed share editItem
 * and tileView.ActiveFilterString to filter tiles by scenario. OnAdd and OnSelect pass clicks to
 * HandleItemClick, and ApplySettingAction stores the chosen product, element and setting in form
 * fields instead of changing the model itself.
 */
using PelteDex.CommonFunctions;
using Autodesk.Revit.UI;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraSplashScreen;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using Autodesk.Revit.DB;
using PelteDex.Classes;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Populates the scenario filter dropdown with current scenarios
        /// </summary>
        private void LoadScenarios()
        {
            // Read the current selection before the data source is replaced, so it can be restored
            // if that scenario still exists after the reload.
            var preservedScenario = editItem.EditValue as string;

            // Extract scenarios from loaded settings items
            var loadedScenarios = settingsItems
                .Select(p => p.Scenario ?? string.Empty);
            
            // Deduplicate, filter out null/empty strings, and sort
            var uniqueScenarios = loadedScenarios
                .Where(s => !string.IsNullOrEmpty(s))
                .Distinct()
                .OrderBy(s => s)
                .ToList();

            // One ScenarioData per distinct non-empty name. For example, items with scenarios "B",
            // null, "A" and "B" give "A" then "B": null becomes empty and is filtered out.
            // Distinct is case-sensitive, so "a" and "A" would both appear.
            var scenarioList = new BindingList<ScenarioData>();
            foreach (var scenario in uniqueScenarios)
            {
                scenarioList.Add(new ScenarioData(scenario));
            }

            // Update the dropdown data source
            cameraLookUpRepository.DataSource = scenarioList;
            
            // Restore previous selection if still valid
            if (!string.IsNullOrEmpty(preservedScenario) && uniqueScenarios.Contains(preservedScenario))
            {
                // Contains is case-sensitive, so the old value is kept only if a scenario with
                // exactly the same text is still loaded.
                editItem.EditValue = preservedScenario;
            }
            else
            {
                // The old scenario is gone or none was set, so the editor is cleared and the tile
                // filter is cleared too. Otherwise tiles would stay filtered by a value the
                // dropdown no longer offers.
                editItem.EditValue = null;
                tileView.ActiveFilterString = string.Empty;
            }
        }

        /// <summary>
        /// Measures the initialization steps and logs their durations
        /// </summary>
        private void MeasureInitialization()
        {
            // The context is tied to this form and runs the timed initialization steps in the
            // order below. Settings and Revit variables are loaded before any data is extracted.
            var context = new LinkLookupContext();
            context.SettingsForm = this;

            var tracker = new PerformanceTracker("Site Designer Settings Initialization");
            
            tracker.Measure("Load Plugin Settings", context.LoadPluginSettings);
            tracker.Measure("Initialize Revit Variables", context.InitializeRevitVariables);

            // Assigned as a new empty list before the extract, remove and relink steps, so ids
            // from an earlier call are not carried into this run.
            context.StaleElementIds = new List<ElementId>();
            tracker.Measure("Extract Revit Data", context.ExtractRevitData);
            tracker.Measure("Remove Schema Entities", context.RemoveSchemaEntities);
            tracker.Measure("Relink Settings Items", context.RelinkSettingsItems);
            
            // Logs the durations of all five measured steps together, after the last one finishes.
            tracker.LogSummary();
        }

        /// <summary>
        /// Changes only group (kanban column) headers and leaves ordinary cell text unchanged.
        /// </summary>
        private void FormatGroupRowText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.IsForGroupRow)
            {
                // The group value is turned into the kanban group, whose child row count is the
                // number of tiles under that header.
                var group = tileView.GetKanbanGroupByValue(e.Value);
                var childrenCount = tileView.GetChildRowCount(group);
                // Example: a header "Cameras" with one tile becomes "Cameras   |   1 product";
                // with three tiles it becomes "Cameras   |   3 products".
                var ProductTypeContent = childrenCount == 1 ? " product" : " products";             
                
                e.DisplayText = e.DisplayText + "   |   " + childrenCount.ToString() + ProductTypeContent;
            }
        }

        /// <summary>
        /// Runs when the form loads. It performs every load step in sequence on the calling thread
        /// and advances the wait form through 15, 20, 30, 50 and 90 percent. Only the image
        /// availability check is handed off to run in the background.
        /// </summary>
        private void OnLoadWithSplash(object sender, EventArgs e)
        {
            var loadContext = new FormLoadContext();
            loadContext.SettingsForm = this;

            // Do not activate ourselves while background splash forms close
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnSplashFormClosing = false;
            
            // Each Measure call times one named step; the summary is written after Finalize.
            var tracker = new PerformanceTracker("Site Designer Settings Form Load");
            tracker.Measure("Load Plugin Settings", loadContext.LoadPluginSettings);

            // Default is null when no splash form is showing, and the ?. then skips the progress
            // message without failing.
            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Loading plugin settings...");
            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 15);

            // Product caches are refreshed before the image service is fetched. The service is
            // stored in imageService, which the background image check uses further down.
            RefreshProductCaches(tracker);
            imageService = ServiceLocator.GetImageService(typeof(SiteDesignerSettingsForm));

            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Initializing Revit variables...");
            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 20);

            // Revit variables must exist before data is extracted and the selected elements are
            // read, which is why these three steps come in this order.
            tracker.Measure("Initialize Revit Variables", loadContext.InitializeRevitVariables);
            tracker.Measure("Extract Revit Data", loadContext.ExtractRevitData);
            tracker.Measure("Read Selected Elements", loadContext.ReadSelectedElements);

            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Reading Revit data...");
            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 30);

            tracker.Measure("Create Filtered Lists", loadContext.CreateFilteredLists);

            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Processing device filters and selections...");
            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 50);

            // settingsItems is read right after these steps to build the set of products, so
            // loading and binding must finish first.
            tracker.Measure("Load Settings Items", loadContext.LoadSettingsItems);
            tracker.Measure("Bind Settings Items", loadContext.BindSettingsItems);
            
            // Initialize cancellation SYNCHRONOUSLY before async operations
            cancellationSource = new CancellationTokenSource();

            // Use cached simplified products for consistent processing and image management
            var uniqueProducts = new HashSet<ProductNew>(
                settingsItems.Select(p =>
                {
                    // Each settings item's Id is looked up in the product service and registered
                    // there if it is not yet registered; items with no product are dropped.
                    // Duplicates are removed according to ProductNew's equality.
                    var prod = TelnoBex.Services.GetService<ProductNew>(p.Id);
                    if (prod != null && !TelnoBex.Services.HasService<ProductNew>(p.Id))
                        TelnoBex.Services.SetService(p.Id, prod);
                    return prod;
                })
                .Where(sp => sp != null)!
            );

            // Collect unique product keys (prefer product ID over image key for more reliable lookup)
            loadContext.ProductKeys = new HashSet<string>(
                uniqueProducts
                    .Select(p => p.ProductId?.ToString()) // Convert NumberOrMin to string
                    .Where(x => !string.IsNullOrEmpty(x))!,
                StringComparer.OrdinalIgnoreCase
            );
            
            // Convert to list for inspection
            var productsList = uniqueProducts.ToList();

            // Keep one ProductNew per image using _allProducts data (which has growing images)
            loadContext.MissingImageProducts = _allProducts
                .Where(loadContext.IsMissingImage)
                .GroupBy(a => a.Image, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .ToList();
            
            // Kick off async image availability check
            _ = imageService.EnsureMissingImagesAsync(
                    rows: productsList,
                    persistentKeys: null,
                    cancellationToken: cancellationSource.Token,
                    onEachSuccess: loadContext.OnImageEnsured)
                .ContinueWith(
                    loadContext.OnImagesEnsured,
                    CancellationToken.None,
                    TaskContinuationOptions.OnlyOnRanToCompletion,
                    TaskScheduler.Default);

            // The image check started above runs on the thread pool while these steps continue
            // here. cancellationSource was created before it, so its token already exists.
            // OnImagesEnsured runs only if the check completes without fault or cancellation, and
            // OnImageEnsured is called for each image it confirms.
            tracker.Measure("Set Active Document Editor", loadContext.SetActiveDocumentEditor);
            tracker.Measure("Warm Up Lookups", WarmUpLookups);
            // Preload is wrapped in a lambda so it can be passed to Measure like the other steps.
            tracker.Measure("Preload Cache", () => SDCache.Preload());
            tracker.Measure("Update Data Bindings and Layout", loadContext.UpdateDataBindings);

            // Last progress update before finalization; the wait form is not set to 100 here.
            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Finalizing form initialization...");
            DevExpress.XtraSplashScreen.SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 90);

            // Finalization runs after data bindings and layout have been updated.
            tracker.Measure("Finalize", loadContext.FinalizeForm);
            tracker.LogSummary();
            
            tracker.LogSummary();

        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Any sender that is not a LookUpEdit is ignored. A non-string value is treated like an
        /// empty one.
        /// </summary>
        private void ApplyLookUpFilter(object? sender, EventArgs e)
        {
            if (sender is not LookUpEdit editor)
                return;

            // The new value set on the editor (ValueMember)
            var newValue = editor.EditValue as string ?? string.Empty;
            
            
            // An empty selection removes the filter, so all tiles are shown.
            if (string.IsNullOrEmpty(newValue))
            {
                tileView.ActiveFilterString = string.Empty;
            }
            else
            {
                // Single quotes are doubled so the criteria string stays well formed. Example:
                // O'Hare becomes [Scenario] = 'O''Hare'.
                var filter = "[Scenario] = '" + newValue.Replace("'", "''") + "'";
                tileView.ActiveFilterString = filter;
            }
        }

        /// <summary>
        /// Only an editor button tagged CLEAR_SELECTION does anything here. CancelPopup closes an
        /// open list without accepting the highlighted row, and then the value and the tile filter
        /// are both cleared.
        /// </summary>
        private void OnLookUpButtonPressed(object? sender, ButtonPressedEventArgs e)
        {
            // Check if a custom tag was defined for the button
            if (e.Button.Tag?.ToString() == "CLEAR_SELECTION")
            {
                // Force-close the popup editor if it's currently open
                (editItem.Manager?.ActiveEditor as LookUpEdit)?.CancelPopup();

                // Reset the editor value to null (clear selection)
                editItem.EditValue = null;
                
                // Clear the filter to show all items
                tileView.ActiveFilterString = string.Empty;
            }
        }

        /// <summary>
        /// Records what the user picked instead of changing the Revit model. The Add path sets
        /// currentProduct and selectedSetting; the Select path sets selectedCamera and
        /// selectedSetting and may minimize the form. It returns early when the item is null or
        /// uiDocument is missing or invalid.
        /// </summary>
        private void ApplySettingAction(
            SiteDesignerSettingsItem settingsItem, 
            ItemEventContext settingsItemsChoice)
        {
            // The requested mode is logged before any checks, so rejected requests still appear in
            // the log.
            logger.Info($"[Settings] Tile action requested. Mode={settingsItemsChoice}");
            if (settingsItem == null)
            {
                logger.Error("Settings item is null");
                return;
            }

            // selectedCameraName in this log line is the value left from earlier, not one chosen
            // by this call.
            logger.Debug($"Container: ProductSettings object - Name: {settingsItem.Name}, PiaId: {settingsItem.PiaId}, Camera: {selectedCameraName}");
            // Returns without a message when there is no active UI document or it is no longer
            // valid.
            if (uiDocument == null || !uiDocument.IsValidObject)
            {
                return;
            }
            else
            {
                // The lookup first needs Name and PiaId to match in _products. If that fails, it
                // falls back to a match on id alone in _allProducts, and the user must confirm
                // that choice.
                if (settingsItemsChoice == ItemEventContext.Add)
                {
                    // First try to find by BOTH name AND PiaId for exact match
                    var selectedProduct = _products.FirstOrDefault(pp => 
                        (pp.Name == settingsItem.Name) && 
                        (pp.Id == settingsItem.PiaId));
                        
                    // If no exact match found, try just by PiaId
                    if (selectedProduct == null)
                    {
                        logger.Debug($"No exact match found for PiaId {settingsItem.PiaId}. Searching by ProductID only.");
                        
                        // Search in _allProducts which has complete data
                        var fallbackProduct = _allProducts.FirstOrDefault(pp => pp.Id == settingsItem.PiaId);
                        
                        // Get warning about incorrect match
                        if (fallbackProduct != null)
                        {
                            // Example: a setting named "X" with PiaId 42 finds no exact match, but
                            // _allProducts holds id 42 under the name "Y". The mismatch is logged
                            // and the user is asked whether to continue.
                            logger.Warning($"Found product with correct ProductID but different name: Name {fallbackProduct.Name}, ProductID {fallbackProduct.Id}");
                            
                            // Ask user if they want to continue with this match
                            bool continueWithIncorrectMatch = (DevExpress.XtraEditors.XtraMessageBox.Show(
                                "Warning: Found a device with matching ProductID but different name. " +
                                "This may cause incorrect results.\n\nDo you want to continue adding this device?",
                                "Device Name/ID Mismatch", 
                                MessageBoxButtons.YesNo) == DialogResult.Yes);
                                
                            // Yes adopts the fallback product. No leaves selectedProduct null, so
                            // the fields below stay unchanged.
                            if (continueWithIncorrectMatch)
                            {
                                selectedProduct = fallbackProduct;
                                logger.Info($"User confirmed adding device with mismatched name: {fallbackProduct.Name}");
                            }
                            else
                            {
                                logger.Info("Operation canceled due to name/ID mismatch");
                            }
                        }
                        else
                        {
                            // No product has this id at all, so only a notice is shown and nothing
                            // is selected.
                            DevExpress.XtraEditors.XtraMessageBox.Show(
                                "This device was not found in the product database. Please select a different device.",
                                "Device Not Found",
                                MessageBoxButtons.OK);
                        }
                    }
                    
                    // currentProduct and selectedSetting are set together, and only when a product
                    // was chosen; otherwise their earlier values remain.
                    if (selectedProduct != null)
                    {
                        currentProduct = selectedProduct;
                        selectedSetting = settingsItem;
                    }
                }
                else if (settingsItemsChoice == ItemEventContext.Select)
                {
                    // The Select path first tries the current Revit selection. If that gives no
                    // device, it minimizes the form and asks the user to pick one.
                    logger.Info($"[Settings][Action=Select] Starting for '{settingsItem.Name}'");
                    // Capture original window state BEFORE any modifications
                    var originalWindowState = WindowState;
                    // Records whether this call minimized the form, so each exit restores only a
                    // change it made itself.
                    bool windowStateChanged = false;
                    
                    try
                    {
                        // The first selected id that matches one of _existingCameras, in selection
                        // order, is offered to the user.
                        var selElements = uiDocument.Selection.GetElementIds();
                        
                        // Check if any selected element is one of the existing devices
                        Element? selectedElement = null;
                        if (selElements != null)
                        {
                            foreach (var elementId in selElements)
                            {
                                var element = _existingCameras.FirstOrDefault(pp => pp.Id == elementId);
                                        
                                if (element != null)
                                {
                                    selectedElement = element;
                                    break;
                                }
                            }
                        }
                        
                        if (selectedElement != null)
                        {
                            // Check product ID parameter if it exists
                            string existingProductId = selectedElement.Name;
                            
                            try 
                            {
                                // Check if the parameter exists before accessing it
                                Parameter productIdParam = selectedElement.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                                if (productIdParam != null && !string.IsNullOrEmpty(productIdParam.AsString()))
                                {
                                    existingProductId = productIdParam.AsString();
                                }
                            }
                            catch
                            {
                                // Ignore errors when trying to access the parameter - use the name as fallback
                            }
                            
                            // Yes uses this element, No falls through to picking one in the model,
                            // and Cancel ends the action with nothing changed.
                            var useExisting = DevExpress.XtraEditors.XtraMessageBox.Show(
                                $"Found existing device with ProductID: '{existingProductId}', ElementID: {selectedElement.Id.GetValue()} selected in Revit project.\n\nDo you want to use this device?",
                                "Existing Device Selected",
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question);

                            if (useExisting == DialogResult.Cancel)
                            {
                                return;
                            }

                            if (useExisting == DialogResult.No)
                            {
                                selectedElement = null;
                            }
                        }
                        
                        // If no element is selected, ask the user to pick one
                        if (selectedElement == null)
                        {
                            // Minimize the form so the element can be picked in Revit
                            if (WindowState != FormWindowState.Minimized)
                            {
                                // The window state is stored in a field so it can be restored
                                // later. pendingRefresh is raised while the form is minimized and
                                // stays true only if a device ends up being chosen after that.
                                previousWindowState = originalWindowState;
                                WindowState = FormWindowState.Minimized;
                                windowStateChanged = true;
                                pendingRefresh = true;
                            }

                            Reference pickedReference = null;
                            try
                            {
                                // PickObject blocks until the user picks an element. Pressing ESC
                                // throws OperationCanceledException, which is handled separately
                                // from other failures.
                                pickedReference = uiDocument.Selection.PickObject(
                                    Autodesk.Revit.UI.Selection.ObjectType.Element, 
                                    "Please select the device in your Revit project.");
                            }
                            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                            {
                                // User pressed ESC
                                if (windowStateChanged)
                                {
                                    // Cancelled pick: restore the window, lower the refresh flag
                                    // and leave with nothing selected.
                                    WindowState = previousWindowState; // reset the window state
                                    pendingRefresh = false;
                                }
                                return; // Exit method if user cancels
                            }
                            catch (Exception)
                            {
                                // Any other failure while picking is handled the same way as a
                                // cancel.
                                if (windowStateChanged)
                                {
                                    WindowState = previousWindowState; // reset the window state
                                    pendingRefresh = false;
                                }
                                return; // Exit method if pick object fails
                            }
                            
                            // The picked element counts only if its Id matches one of
                            // _existingCameras; no name or parameter comparison is made.
                            var userElement = uiDocument.Document.GetElement(pickedReference.ElementId);
                            
                            // The picked element is matched to an existing device by id, so only
                            // the picked device itself is taken as the match.
                            var matchedElement = _existingCameras.FirstOrDefault(pp => 
                                pp.Id == userElement?.Id);

                            if (matchedElement != null)
                            {
                                // Found a match - use the element that was picked
                                selectedElement = matchedElement;
                            }
                            else if (userElement != null && matchedElement == null)
                            {
                                // An element was picked but it is not a known device, so the
                                // window is restored and the setting is left unassigned.
                                DevExpress.XtraEditors.XtraMessageBox.Show(
                                    "The selected element is not a matching device in this project.",
                                    "Device Not Matched",
                                    MessageBoxButtons.OK);

                                if (windowStateChanged)
                                {
                                    WindowState = previousWindowState; // reset the window state
                                    pendingRefresh = false;
                                }
                                return; // Exit method without adding to settings
                            }
                        }
                        
                        // If element is selected, proceed with setting it
                        if (selectedElement != null)
                        {
                            // selectedCamera and selectedSetting are set together. If the form was
                            // minimized for picking, it stays minimized and pendingRefresh stays
                            // true.
                            selectedCamera = selectedElement;
                            selectedSetting = settingsItem;
                        }
                        else if (windowStateChanged)
                        {
                            // No device was resolved, for example when the picked reference gives
                            // no element, so the minimized window is restored.
                            WindowState = previousWindowState; // reset the window state
                            pendingRefresh = false;
                        }
                    }
                    catch (Exception)
                    {
                        // Handle any errors during element selection
                        if (windowStateChanged)
                        {
                            // Any other exception in this path is swallowed after the window state
                            // is undone.
                            WindowState = previousWindowState; // reset the window state
                            pendingRefresh = false;
                        }
                    }
                }
            }
        }

        // Handles add clicks on a tile
        public void OnAdd(object sender, TileViewHtmlElementMouseEventArgs e)
        {
            // Clicks are ignored once the document is no longer valid.
            if (!document.IsValidObject)
                return;

            // Adding needs internet and is disabled while Offline Mode is enabled
            bool blocked = PelteDex.PluginSettings.Settings.OfflineMode || !TelnoBex.API.IsInternetConnected();
            // Adding is blocked in offline mode or when there is no connection. If both apply, the
            // message names offline mode.
            if (blocked)
            {
                string reason = PelteDex.PluginSettings.Settings.OfflineMode ? "offline mode is enabled" : "no internet connection";
                logger.Info($"[Settings][Action=AddCam] Blocked: offline={PelteDex.PluginSettings.Settings.OfflineMode}");
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    "Cannot add from Product Settings while " + reason + ".",
                    "Axis - Site Designer",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                // Mode Add sends the click into ApplySettingAction's product-matching path through
                // HandleItemClick.
                HandleItemClick(e, ItemEventContext.Add);
            }
        }

        // Handles wrench icon clicks - selecting the camera in the Revit model
        public void OnSelect(object sender, TileViewHtmlElementMouseEventArgs e)
        {
            // Selecting runs only while the document is valid, using the element-picking path.
            if (document.IsValidObject)
                HandleItemClick(e, ItemEventContext.Select);
        }

        #region TileView Action Methods

        /// <summary>
        /// Activates and zooms to view the selected element in Revit
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        public void OnView(object sender, TileViewHtmlElementMouseEventArgs e)
        {
            // Get the selected settings item
            var item = e.Row as SiteDesignerSettingsItem;
            
            // Rows that are not settings items are ignored without a message.
            if (item == null)
                return;

            // A null ElementId or -1 means the item has no linked element, so no lookup is
            // attempted.
            if (item.ElementId == null || item.ElementId == -1)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    "Invalid device selection. Please select a valid device.", 
                    "Axis Warning", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Information);
                return;
            }
            
            try
            {
                // Create ElementId from the stored value
                var elementId = new ElementId(item.ElementId.Value);
                
                // Get the element from document to verify it exists
                Element? element = document.GetElement(elementId);
                // The stored id may point to an element that has since been deleted, so its
                // existence is checked before any view change.
                if (element == null)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(
                        "Device not found in the current document.", 
                        "Device Missing", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                    return;
                }
                
                // Find a view that shows the element
                View? targetView = FindViewForElement(element);
                
                
                // If a view is found, it is made active first, then the element is zoomed to and
                // selected. ShowElements acts on the active view, which is why that order is kept.
                if (targetView == null)
                {
                    // No view found
                    DevExpress.XtraEditors.XtraMessageBox.Show(
                        "No suitable view found for device. Please open a 3D view in Revit first.", 
                        "No View Available", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                    return;
                }
                
                // Set the active view to the found view
                uiDocument.ActiveView = targetView;
            
                // Zoom to show the element
                uiDocument.ShowElements(elementId);
                
                // Select the element
                uiDocument.Selection.SetElementIds(new List<ElementId> { elementId });
            }
            catch (Exception ex)
            {
                // Any Revit or conversion error is shown to the user with its message instead of
                // being passed up to the tile view.
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    "Error activating element: " + ex.Message, 
                    "Error", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
