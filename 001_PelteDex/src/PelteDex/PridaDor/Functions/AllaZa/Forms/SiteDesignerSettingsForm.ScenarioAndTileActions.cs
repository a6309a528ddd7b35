/*
 * Runs the scenario filter and the tile buttons of the settings form's tile grid.
 * PopulateScenarioLookup fills the scenario dropdown from the distinct RecordingScenario values in
 * settingsItems, and OnScenarioFilterChanged and OnScenarioButtonPressed turn the chosen scenario
 * into tileView's ActiveFilterString or clear it. The Add, Select and Delete handlers mostly
 * record a pending choice in form fields (selectedProduct, selectedItem, currentElement,
 * itemToDelete) instead of changing the model. ApplyItemAction does this for Add and Select, and
 * OnDelete does it after the user confirms. OnView acts at once by switching Revit's active view,
 * and RemoveSettingsItem removes an item from the bound list, the settings model, the camera
 * caches and the Revit document, then saves the settings.
 */
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PluginSettings;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Rebuilds the scenario dropdown from the current items and keeps the chosen scenario only
        /// if some item still uses it. For example, items with scenarios "B", "A", "" and "A" give
        /// the list "A", "B", because empty values are dropped and duplicates merged.
        /// </summary>
        private void PopulateScenarioLookup()
        {
            // Read before the data source is replaced, so the earlier choice can be put back
            // afterwards.
            string currentlySelectedScenario = scenarioEditItem.EditValue as string;

            // This is a deferred query, so the Contains test below runs it again over
            // settingsItems as they are at that moment.
            IOrderedEnumerable<string> scenarios = settingsItems.Select(i => i.RecordingScenario)
                .Where(s => !string.IsNullOrEmpty(s))
                .Distinct().OrderBy(s => s);

            // Each distinct name is wrapped in a ScenarioData so the repository item can bind to a
            // list of objects.
            BindingList<ScenarioData> scenarioDataList = new BindingList<ScenarioData>();
            foreach (string scenario in scenarios)
            {
                scenarioDataList.Add(new ScenarioData(scenario));
            }

            // A new list is assigned instead of editing the old one, so scenarios that no item
            // uses any more disappear from the dropdown.
            scenarioRepositoryItem.DataSource = scenarioDataList;
            
            // Restore selection if possible, else clear selection
            if (!string.IsNullOrEmpty(currentlySelectedScenario) && scenarios.Contains(currentlySelectedScenario))
            {
                // The earlier scenario still exists, so it stays selected; the tile filter set for
                // it is left unchanged.
                scenarioEditItem.EditValue = currentlySelectedScenario;
            }
            else
            {
                // The editor and the tile filter are cleared together, so tiles are never left
                // filtered by a scenario that the dropdown no longer offers.
                scenarioEditItem.EditValue = null;
                tileView.ActiveFilterString = string.Empty;
            }
        }

        /// <summary>
        /// Responds only to the editor button whose Tag is "resetButton"; every other button press
        /// returns at once.
        /// </summary>
        private void OnScenarioButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Check if the reset button ("resetButton") was clicked
            if (e.Button.Tag?.ToString() != "resetButton")
                return;

            // Retrieve the active editor (should be the LookUpEdit hosting scenarioRepositoryItem)
            var activeEditor = this.scenarioEditItem.Manager?.ActiveEditor as LookUpEdit;
            // Close the dropdown
            activeEditor?.CancelPopup();

            // Clear the selection in the LookUpEdit
            this.scenarioEditItem.EditValue = null;
            // Clear any filter applied to tileView
            this.tileView.ActiveFilterString = string.Empty;
        }

        /// <summary>
        /// Applies the scenario picked in the lookup editor as a filter on the tile view; a sender
        /// that is not a LookUpEdit is ignored.
        /// </summary>
        private void OnScenarioFilterChanged(object sender, EventArgs e)
        {
            if (sender is not LookUpEdit lookUpEdit)
                return;

            // Retrieve the selected scenario from the lookup editor
            string scenario = lookUpEdit.EditValue as string;
            // A null, empty or non-string value removes the filter, so every tile shows again.
            if (string.IsNullOrEmpty(scenario))
            {
                // Clear any filter if no scenario is selected
                this.tileView.ActiveFilterString = string.Empty;
            }
            else
            {
                // Build the filter expression based on the RecordingScenario column
                string filter = "[RecordingScenario] = '" + scenario.Replace("'", "''") + "'";
                // Single quotes are doubled so that the criteria string stays valid; for example,
                // the scenario Lot's gives [RecordingScenario] = 'Lot''s'.
                this.tileView.ActiveFilterString = filter;
            }
        }

        #region UI Event Handlers

        private void OnSelectedRowsChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Hands the order of custom-sorted columns to AlphanumComparatorFast.Compare, and setting
        /// Handled makes the grid use that result instead of its own comparison.
        /// </summary>
        private void CompareCustomColumn(object sender, CustomColumnSortEventArgs e)
        {
            e.Result = AlphanumComparatorFast.Compare(e.Value1, e.Value2);
            e.Handled = true;
        }
        #endregion



        #region Add Functions

        /// <summary>
        /// The document check comes first, then the connectivity check, and only after both does
        /// the Add action reach ProcessItemAction.
        /// </summary>
        public void OnAdd(object sender, TileViewHtmlElementMouseEventArgs e)
        {
            // If the Revit document is no longer valid, the click does nothing and shows no
            // message.
            if (!revitDocument.IsValidObject)
                return;

            // Check if offline mode is enabled or Internet is not connected
            if (Settings.OfflineMode || !API.IsInternetConnected())
            {
                // When offline mode is on and there is also no connection, the offline mode reason
                // is the one reported.
                var reason = Settings.OfflineMode ? "Offline mode is enabled." : "No internet connection.";
                logger.Info($"OnAdd canceled (OfflineMode: {Settings.OfflineMode})");
                XtraMessageBox.Show(
                    $"Unable to add camera from browser. {reason}" +
                    "Please try again later.",
                    "Feature Unavailable",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
                return;
            }

            // Reached only with a valid document, offline mode off and an internet connection.
            ProcessItemAction(e, ItemAction.Add);
        }

        /// <summary>
        /// Select works on camera instances already in the model, so unlike OnAdd it makes no
        /// connectivity check.
        /// </summary>
        public void OnSelect(object sender, TileViewHtmlElementMouseEventArgs e)
        {
            if (!revitDocument.IsValidObject)
                return;

            ProcessItemAction(e, ItemAction.Select);
        }

        /// <summary>
        /// Updates the active document view to show and select the camera element of the clicked settings item.
        /// </summary>
        /// <param name="sender">The event trigger source.</param>
        /// <param name="e">The mouse interaction event data containing the tile view row.</param>
        public void OnView(object sender, TileViewHtmlElementMouseEventArgs e)
        {
            // Extract the settings item from the grid tile row data
            if (e.Row is not SiteDesignerSettingsItem item)
                return;

            // A null ElementId or -1 means the settings item has no modelled instance; OnDelete
            // and RemoveSettingsItem use the same test.
            if (item.ElementId == null || item.ElementId == -1)
            {
                XtraMessageBox.Show("No valid element ID found in the selected row.", "Image Click",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Construct an ElementId object from the stored numeric ID
                var revitId = item.ElementId;
                // Builds a Revit ElementId from the stored numeric value so the element can be
                // looked up in the open document.
                ElementId elementId = new ElementId(revitId.Value);

                // Retrieve the element directly from the active document
                Element? element = revitDocument.GetElement(elementId);
                // The stored id can point to an element that was deleted from the model, in which
                // case the lookup gives null.
                if (element == null)
                {
                    XtraMessageBox.Show("The element could not be found in the current document.", "Image Click",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Resolve the proper spatial view context based on camera orientation or type
                Autodesk.Revit.DB.View? targetView = GetView(element);
                // A null result from GetView means no fitting plan or ceiling view was found for
                // the element.
                if (targetView == null)
                {
                    XtraMessageBox.Show("No target view (plan/ceiling) found at the camera's height.", "Image Click",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The view is activated first, then ShowElements brings the element into view, and
                // then the selection is replaced with this one element.
                uiDocument.ActiveView = targetView;
                uiDocument.ShowElements(elementId);
                uiDocument.Selection.SetElementIds(new List<ElementId> { elementId });
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, the view switch or the selection is shown to the
                // user instead of being passed on.
                XtraMessageBox.Show("An error occurred while setting the view: " + ex.Message, "Image Click",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only asks for confirmation and stores the item in itemToDelete; this handler removes
        /// nothing itself.
        /// </summary>
        public void OnDelete(object sender, TileViewHtmlElementMouseEventArgs e)
        {
            if (e.Row is not SiteDesignerSettingsItem item)
                return;

            string itemName = item.Name ?? "Unknown";
            // The warning about deleting the Revit instance is added only when the item has a real
            // element id, meaning not null and not -1.
            bool hasModelledInstance = item.ElementId.HasValue && item.ElementId.Value != -1;
            string confirmationText = hasModelledInstance
                ? $"Are you sure you want to delete '{itemName}' from the settings?\nNOTE: This will also delete the associated modelled instance in Revit. CTRL+Z undo may not work."
                : $"Are you sure you want to delete '{itemName}' from the settings?";

            DialogResult result = XtraMessageBox.Show(
                confirmationText,
                "Confirm Delete",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );

            // Any answer other than Yes leaves itemToDelete unchanged.
            if (result != DialogResult.Yes)
            {
                return;
            }

            itemToDelete = item;
        }

        /// <summary>
        /// Deletes a camera and its associated data store entries from the datasource and Revit instance.
        /// </summary>
        private void RemoveSettingsItem(SiteDesignerSettingsItem item)
        {
            // Removes the item from the bound list, the settings model, both camera caches and the
            // Revit document, then saves the settings. Tile view updates are suspended for the
            // whole removal.
            if (item == null)
                return;

            // Times the delete; LogSummary at the end runs after both the normal path and the
            // handled error path.
            PerformanceTracker tracker = new PerformanceTracker("DeleteCamera");

            // Capture state before deletion for diagnostics
            int beforeOpId = SDStateTracker.LogBeforeOperation("DeleteCamera", designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements, item);
            // The state is captured before any collection changes, so the after-operation log can
            // compare against it.
            var beforeState = SDStateTracker.CaptureState(designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements);

            ElementId elementId = null;
            bool hasModelledInstance = item.ElementId.HasValue && item.ElementId.Value != -1;

            if (hasModelledInstance)
            {
                // The Revit id is built only for items with a modelled instance; otherwise
                // elementId stays null and the cache and document steps are skipped.
                elementId = new ElementId(item.ElementId.Value);
            }

            try
            {
                // BeginUpdate, together with switching off list change events, stops the grid from
                // redrawing between the separate removals.
                tileView.BeginUpdate();
                settingsItems.RaiseListChangedEvents = false;

                try
                {
                    // 1. Remove from DevExpress datasource collection
                    settingsItems.Remove(item);

                    // 2. Remove from the Settings model
                    designerSettings.Settings.items.Remove(item.SettingsItem);
                }
                finally
                {
                    // This runs in a finally block, so list events are switched back on even if
                    // one of the removals throws.
                    settingsItems.RaiseListChangedEvents = true;
                }

                // 3. If it represents a loaded Revit instance, remove it from the camera caches
                if (elementId != null)
                {
                    // The element cache is matched on Revit ElementId, while the tracked-camera
                    // cache below is matched on the item's stored numeric id.
                    Element? modelledElement = _existingCameras.FirstOrDefault(c => c.Id == elementId);
                    if (modelledElement != null)
                    {
                        _existingCameras.Remove(modelledElement);
                    }

                    SiteDesignerElement? trackedCam = _existingCamerasAsElements.FirstOrDefault(e => e.ElementId == item.ElementId);
                    if (trackedCam != null)
                    {
                        _existingCamerasAsElements.Remove(trackedCam);
                    }
                }

                // 4. If it represents a loaded Revit instance, delete from Revit Document
                if (hasModelledInstance)
                {
                    // The element is looked up again, so an instance already removed from the
                    // model is skipped without starting a transaction.
                    Element? elementToDelete = revitDocument.GetElement(elementId);
                    if (elementToDelete != null)
                    {
                        using Transaction t = new Transaction(revitDocument, "Delete Camera Type from Settings");
                        // Revit needs an open transaction to delete an element; the transaction is
                        // disposed when the block ends.
                        try
                        {
                            t.Start();
                            revitDocument.Delete(elementId);
                            t.Commit();
                        }
                        catch (Exception revitEx)
                        {
                            // On failure, the transaction is rolled back and the user is warned,
                            // but the item stays removed from the settings, and the settings are
                            // still saved below.
                            t.RollBack();
                            XtraMessageBox.Show(
                                $"Failed to delete corresponding element from Revit viewport/document:\n{revitEx.Message}",
                                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                // 5. Save settings
                DocumentSettingsWriter.SaveSettings(uiDocument, designerSettings);

                // 6. Refresh DevExpress binding/UI
                try
                {
                    // List events were switched off during removal, so ResetBindings sends the
                    // grid one full refresh, and EndUpdate then lets it redraw.
                    settingsItems.ResetBindings();
                    tileView.EndUpdate();
                }
                catch (Exception innerEx)
                {
                    logger.Warning("Non-critical error refreshing grid after delete: " + innerEx.Message);
                    // EndUpdate is tried again on its own so a refresh error does not leave the
                    // grid stuck in update mode.
                    try { tileView.EndUpdate(); } catch { }
                }

                // Log state after operation for diagnostics
                SDStateTracker.LogAfterOperation(beforeOpId, "DeleteCamera", designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements, beforeState, null);
            }
            catch (Exception ex)
            {
                // Any earlier failure lands here; events and EndUpdate are restored on a
                // best-effort basis before the error is shown.
                logger.Error("Error occurred in DeleteCamera: " + ex.Message, ex);
                try 
                {
                    settingsItems.RaiseListChangedEvents = true;
                    tileView.EndUpdate(); 
                } 
                catch { }
                XtraMessageBox.Show($"Error deleting camera: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            tracker.LogSummary();
        }

        #endregion

        #region Internal Functions
        /// <summary>
        /// Passes the settings item of the clicked tile on to ApplyItemAction.
        /// </summary>
        /// <param name="e">Mouse event data.</param>
        /// <param name="action">The action to apply to the item.</param>
        private void ProcessItemAction(TileViewHtmlElementMouseEventArgs e, ItemAction action)
        {
            if (e.Row is not SiteDesignerSettingsItem item)
                return;

            ApplyItemAction(item, action);
        }
        #endregion

        #region Resource Importing

        /// <summary>
        /// Links the settings item either to a product (Add) or to a camera instance in the model (Select).
        /// </summary>
        /// <param name="item">The settings item of the clicked tile.</param>
        /// <param name="action">The action to apply to the item.</param>
        private void ApplyItemAction(SiteDesignerSettingsItem item, ItemAction action)
        {
            // Add links the item to a product found by its PiaId. Select links it to a camera
            // element, taken from the current Revit selection or picked by the user. Both paths
            // only set form fields.
            logger.Info($"Revit Fetch: '{action}'");

            if (item == null)
            {
                logger.Error($"SDSettings Add event triggered with null item");
                return;
            }
            
            logger.Debug($"Import Model Into Revit: Data Dump Item: '{item.Name}:{item.PiaId}' Type: '{currentScenario}'");

            // Both paths need a live UI document, so a missing or invalid one ends the action
            // without a message.
            if (uiDocument == null || uiDocument.IsValidObject == false)
                return;

            if (action == ItemAction.Add)
            {
                // The loaded product list is searched first; if it has no match, _allProducts is
                // searched, and that product is used only if the user agrees.
                ProductNew? product = _products.Where(z => z.Id == item.PiaId).FirstOrDefault();

                if (product == null)
                {
                    logger.Debug($"Revit Fetch: SD produces not loaded, not sure how we got here because PluginMenu AddIn.cs btn_SDTemplate_Click ensures Load is completed before calling our form, however no product loaded for PiaID: '{item.PiaId}'");
                    ProductNew? noInternetProduct = _allProducts.Where(z => z.Id == item.PiaId).FirstOrDefault();

                    if (noInternetProduct != null)
                    {
                        logger.Warning($"Revit Fetch: SD Product Not Found: No internet so only try populated default Revit products:'{noInternetProduct.Name}':'{noInternetProduct.Id}'");
                        var prompt = XtraMessageBox.Show(
                                "A default product was found. Would you like to use it? If not the correct item please press 'No' and go to the settings dialog and choose 'Select In Revit' to pick the associated camera in your project and then complete the linking by selecting template from the tile view",
                                "A fetch fail while not able to load from the Site Designer database, however a default was found without internet",
                                MessageBoxButtons.YesNo
                            );
                        if (prompt == DialogResult.Yes)
                        {
                            product = noInternetProduct;
                            logger.Info($"Revit Fetch: Using default product:'{product.Name}'");
                        }
                        else 
                        {
                            logger.Info("Revit Fetch: Not required default product");
                        }
                    }
                    else
                    {
                        XtraMessageBox.Show("No product that matches your search. ", "Placement Template Not Found", MessageBoxButtons.OK);
                    }
                }

                // selectedProduct and selectedItem are set only when a product was settled on;
                // otherwise their earlier values stay as they were.
                if (product != null) 
                {
                    selectedProduct = product;
                    selectedItem = item;
                }
            }
            else
            {
                if (action == ItemAction.Select)
                {
                    logger.Info($"Revit Search: '{item.Name}', finding in current project and highlighting");
                    // The window state is saved so every exit path below can restore it if the
                    // form was minimized for picking.
                    FormWindowState original = this.WindowState;
                    bool minimized = false;
                    try
                    {
                        // Only ids that match a cached camera count, and the first match wins, so
                        // other selected elements are ignored.
                        var selectedIds = uiDocument.Selection.GetElementIds();
                        Element? selectedElement = null;

                        if (selectedIds != null)
                        {
                            foreach (var id in selectedIds)
                            {
                                var element = _existingCameras.FirstOrDefault(c => c.Id == id);

                                if (element != null)
                                {
                                    selectedElement = element;
                                    break;
                                }
                            }
                        }

                        if (selectedElement != null)
                        {
                            string elementName = selectedElement.Name;

                            try
                            {
                                // A non-empty instance comment is shown in place of the element
                                // name; if reading the parameter fails, the name is kept.
                                var commentsParam = selectedElement.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                                if (commentsParam != null && !string.IsNullOrEmpty(commentsParam.AsString()))
                                {
                                    elementName = commentsParam.AsString();
                                }
                            }
                            catch { }

                            var promptMsg = $"You selected an Axis camera in the model titled '{elementName}' (ID: {selectedElement.Id.GetValue()}). " +
                                            "Does this instance represent the Axis camera you are linking to?\n\n" +
                                            "Yes: Use the currently selected instance\n" +
                                            "No: Use a different, unselected camera instance in your model\n" +
                                            "Cancel - Do not link to either, take either choice or cancel and select one instance only to continue";

                            DialogResult prompt = XtraMessageBox.Show(promptMsg, "Camera Link Verification",
                                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                            // Cancel ends the action with nothing linked, while No clears the
                            // selected element so the code below asks the user to pick one.
                            if (prompt == DialogResult.Cancel)
                            {
                                return;
                            }
                            else if (prompt == DialogResult.No)
                            {
                                selectedElement = null;
                            }
                        }

                        // If they clicked Yes, the selected instance is kept.
                        // If they clicked No or if nothing was selected, ask them to select one on the canvas.
                        if (selectedElement == null)
                        {
                            // The form is minimized so the user can click in the Revit window, and
                            // pendingRefresh marks that state; every failed exit below undoes
                            // both.
                            if (this.WindowState != FormWindowState.Minimized)
                            {
                                previousWindowState = original;
                                this.WindowState = FormWindowState.Minimized;
                                minimized = true;
                                pendingRefresh = true;
                            }

                            Autodesk.Revit.DB.Reference pickedRef = null;

                            try
                            {
                                // PickObject blocks until the user clicks an element, and it
                                // throws OperationCanceledException if the user cancels the pick.
                                pickedRef = uiDocument.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, "Select an Axis camera in the model to link to");
                            }
                            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                            {
                                if (minimized)
                                {
                                    this.WindowState = previousWindowState;
                                    pendingRefresh = false;
                                }
                                return;
                            }
                            catch (Exception)
                            {
                                if (minimized)
                                {
                                    this.WindowState = previousWindowState;
                                    pendingRefresh = false;
                                }
                                return;
                            }

                            Element? pickedElement = uiDocument.Document.GetElement(pickedRef.ElementId);

                            // The picked element is accepted only if it is one of the cached
                            // cameras; any other element shows a message and restores the window.
                            var el = _existingCameras.FirstOrDefault(c => c.Id == pickedElement.Id);

                            if (el != null)
                            {
                                selectedElement = el;
                            }
                            else if (pickedElement != null && el == null)
                            {
                                XtraMessageBox.Show("You didn't select an Axis camera - please select an Axis camera from the model and try again.", "Link Verification Failed", MessageBoxButtons.OK);
                                if (minimized)
                                {
                                    this.WindowState = previousWindowState;
                                    pendingRefresh = false;
                                }
                                return;
                            }
                        }

                        // On success, the form may stay minimized with pendingRefresh still set,
                        // and the linked camera is kept in currentElement together with
                        // selectedItem.
                        if (selectedElement != null)
                        {
                            currentElement = selectedElement;
                            selectedItem = item;
                        }
                        else
                        {
                            // Nothing was linked, so a minimized window is restored and the
                            // pending refresh is dropped.
                            if (minimized)
                            {
                                this.WindowState = previousWindowState;
                                pendingRefresh = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any unexpected error undoes the minimize without showing a message.
                        if (minimized)
                        {
                            this.WindowState = previousWindowState;
                            pendingRefresh = false;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
