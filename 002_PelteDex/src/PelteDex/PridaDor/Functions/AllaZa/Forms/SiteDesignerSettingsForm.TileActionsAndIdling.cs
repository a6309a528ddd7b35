/*
 * Handles the tile buttons of a camera settings list and keeps that list in step with the Revit
 * model during idle time. OnView turns a tile row into a Revit element, makes a view active and
 * selects the element. OnDelete only confirms and stores the row, while RemoveSettingsItem removes
 * a row from the bound list, the XML items, both camera caches and the model, then stores the
 * settings. Application_Idling runs a fixed chain of refresh steps on each idle tick and
 * unsubscribes itself once the form is not found open. RefreshSettingsFromDocument applies pending
 * element changes in this order: removed, then added, then modified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Tile;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        // --- item click operations ---
        // 1) View button
        public void OnView(object sender, DevExpress.XtraGrid.Views.Tile.TileViewHtmlElementMouseEventArgs e)
        {
            // e.Row is the data object behind the clicked tile; a null row or one that is not a
            // SiteDesignerSettingsItem ends the click without a message.
            var it = e.Row as SiteDesignerSettingsItem;
            if (it == null)
            {
                return;
            }

            // A null or -1 ElementId marks a camera with no Revit element yet, so there is nothing
            // to show in the model.
            if (it.ElementId == null || it.ElementId == -1)
            {
                XtraMessageBox.Show("This camera is not yet placed in the model.", "Not Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Convert to ElementId
                ElementId elementId = new ElementId(it.ElementId.Value);

                // Check if element exists
                Element element = document.GetElement(elementId);
                // The stored id may point to an element deleted since the list was built;
                // GetElement gives null in that case.
                if (element == null)
                {
                    XtraMessageBox.Show("Element not found in the current document.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Find a view that shows the element
                Autodesk.Revit.DB.View view = FindViewForElement(element);
                // A null result from FindViewForElement ends the click with a warning before the
                // active view is touched.
                if (view == null)
                {
                    XtraMessageBox.Show("Cannot show element: No active view.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Show and select the element in that view
                uiDocument.ActiveView = view;
                // The active view is switched first, so ShowElements and the selection act in that
                // view; the selection is replaced with this one element, not extended.
                uiDocument.ShowElements(elementId);
                uiDocument.Selection.SetElementIds(new List<ElementId> { elementId });
            }
            catch (Exception ex)
            {
                // Any Revit exception from the id conversion, the view switch or the selection is
                // only shown to the user and not rethrown, so the form keeps running.
                XtraMessageBox.Show($"Cannot show element: {ex.Message}",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 2) Delete button
        public void OnDelete(object sender, DevExpress.XtraGrid.Views.Tile.TileViewHtmlElementMouseEventArgs e)
        {
            var it = e.Row as SiteDesignerSettingsItem;

            if (it == null)
                return;

            string itemName = it.Name ?? "this camera";
            // This is the same placed test as in OnView: null or -1 means the camera has no
            // element.
            bool wasPlaced = it.ElementId != null
                             && it.ElementId != -1;

            // An unplaced item gets one extra line in the prompt; the question is otherwise the
            // same.
            string msg = wasPlaced
                ? $"Are you sure you want to delete \"{itemName}\"?"
                : $"Are you sure you want to delete \"{itemName}\"?\nThis camera is not currently placed in the model.";

            DialogResult result = XtraMessageBox.Show(
                msg,
                "Delete Confirmation",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );

            if (result != DialogResult.Yes)
            {
                return;
            }

            // Nothing is removed here. A confirmed row is only stored in itemToDelete, and a
            // second confirmed click before it is handled overwrites the first.
            itemToDelete = it;
        }

        /// <summary>
        /// Removes one row from every place it is held and writes the settings. State is logged
        /// through SDStateTracker before the changes and after the grid is rebound.
        /// </summary>
        private void RemoveSettingsItem(SiteDesignerSettingsItem targetSiteDesignerSettingsItem)
        {
            if (targetSiteDesignerSettingsItem == null)
            {
                return;
            }

            // Start performance tracker
            PerformanceTracker tracker = new("AxisSD: Remove Operation");

            // Log initial state before removal
            int operationId = SDStateTracker.LogBeforeOperation("AxisSD: Remove Operation", settings, settingsItems, _existingCameras, _existingCamerasAsElements, targetSiteDesignerSettingsItem); // Pass the item being deleted
            string originalName = targetSiteDesignerSettingsItem.Name ?? "Unknown";

            // Store references to objects we'll be removing for the final state check
            var capturedState = SDStateTracker.CaptureState(settings, settingsItems, _existingCameras, _existingCamerasAsElements);

            // A placed item yields an ElementId for the model lookup; an unplaced one gives null,
            // which skips every cache and model step below.
            var wasPlaced = targetSiteDesignerSettingsItem.ElementId != null
                            && targetSiteDesignerSettingsItem.ElementId != -1;

            ElementId? revitElementId = wasPlaced
                ? new ElementId(targetSiteDesignerSettingsItem.ElementId.Value)
                : null;

            try
            {
                // BeginUpdate holds back tile repainting until EndUpdate, which the normal path
                // and both error paths try to call.
                tileView.BeginUpdate();

                // ---- 1) Remove from the in-memory list ----
                settingsItems.RaiseListChangedEvents = false;
                // List-changed events are off while the row leaves both lists, so the grid does
                // not react to a half-done removal; the finally turns them back on even if Remove
                // throws.
                try
                {
                    settingsItems.Remove(targetSiteDesignerSettingsItem);
                    // Actually remove from in-memory list of XML items
                    settings.Settings.items.Remove(targetSiteDesignerSettingsItem.SettingsItem);
                }
                finally
                {
                    settingsItems.RaiseListChangedEvents = true;
                }

                // Cache entries are matched by the stored long id: _existingCameras by converting
                // each element Id, _existingCamerasAsElements by its ElementId property. Only the
                // first match in each list is removed.
                if (revitElementId != null)
                {
                    // Remove from _existingCameras and _existingCamerasAsElements
                    var matchingCamera = _existingCameras.FirstOrDefault(
                        camera => ElementIdExtension.GetValue(camera.Id) == targetSiteDesignerSettingsItem.ElementId
                    );
                    if (matchingCamera != null)
                    {
                        _existingCameras.Remove(matchingCamera);
                    }

                    var matchingElement = _existingCamerasAsElements.FirstOrDefault(
                        element => element.ElementId == targetSiteDesignerSettingsItem.ElementId
                    );
                    if (matchingElement != null)
                    {
                        _existingCamerasAsElements.Remove(matchingElement);
                    }

                    if (revitElementId != null)
                    {
                        // The element may already be gone from the model; the delete is skipped
                        // then.
                        var existing = document.GetElement(revitElementId);
                        if (existing != null)
                        {
                            // Model changes need an open transaction. On failure it is rolled back
                            // and a warning is shown, but the row stays removed from the lists and
                            // from the settings that are stored next.
                            using var deleteTx = new Transaction(document, "Delete Camera from Revit");

                            try
                            {
                                deleteTx.Start();
                                // Actually remove the element from Revit
                                document.Delete(revitElementId);
                                deleteTx.Commit();
                            }
                            catch (System.Exception ex)
                            {
                                deleteTx.RollBack();
                                XtraMessageBox.Show(
                                    "Error deleting camera from Revit:\n" + ex.Message + "\nThe element was not deleted.",
                                    "Delete Operation Failed",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning
                                );
                            }
                        }
                    }
                }

                // ---- 3) Persist the updated settings file ----
                SiteDesignerHelpers.StoreSettings(uiDocument, settings);

                // ---- 4) Rebind the grid so the item disappears visually ----
                try
                {
                    // ResetBindings makes the grid read the whole list again, because change
                    // events were off during Remove. A refresh failure is only logged, and
                    // EndUpdate is retried so the update lock is not left on.
                    settingsItems.ResetBindings();
                    tileView.EndUpdate();
                }
                catch (Exception refreshEx)
                {
                    logger.Warning("Refresh exception (non-critical): " + refreshEx.Message);
                    try
                    {
                        tileView.EndUpdate();
                    }
                    catch
                    {
                    }
                }

                // Log state after operation completes
                SDStateTracker.LogAfterOperation(operationId, "AxisSD: Remove Operation", settings, settingsItems, _existingCameras, _existingCamerasAsElements, capturedState);
            }
            catch (Exception ex)
            {
                // A failure in any step above is logged. Events are turned back on and the update
                // is ended, with errors from that cleanup ignored, before the message is shown.
                logger.Error("Error in delete operation: " + ex.Message, ex);
                try
                {
                    settingsItems.RaiseListChangedEvents = true;
                    tileView.EndUpdate();
                }
                catch
                {
                }

                XtraMessageBox.Show(
                    "Error removing camera: " + ex.Message,
                    "Remove Operation Failed",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }

            // Stop the tracker and log a final summary
            tracker.LogSummary();
        }

        /// <summary>
        /// Shared entry for tile clicks: it turns the row into a settings item and passes it to
        /// HandleItemAction, ignoring clicks on anything else.
        /// </summary>
        private void ProcessTileRow(
            DevExpress.XtraGrid.Views.Tile.TileViewHtmlElementMouseEventArgs e,
            ItemAction action
        )
        {
            var it = e.Row as SiteDesignerSettingsItem;
            if (it == null)
            {
                return;
            }

            HandleItemAction(it, action);
        }

        /// <summary>
        /// Loads the image file for one product from the shared images folder and assigns it to
        /// every row whose product maps to the same file name.
        /// </summary>
        private void LoadProductImage(ProductNew product)
        {
            // A null product is logged as "Unknown" with id 0; these values are used only for
            // logging.
            string productName = product?.Name ?? "Unknown";
            string productImage = product?.Image ?? "(none)";
            long productId = product?.Id ?? 0L;
            logger.Debug($"Loading product image for \"{productName}\", image: {productImage}, id: {productId}");

            // ImageFileOf examples: Image "cam.png" gives "cam.png"; an empty Image with Id 42
            // gives "42.png"; an empty Image with Id 0, or a null product, gives null, and nothing
            // is loaded.
            string imageFile = ImageFileOf(product);
            if (imageFile == null)
            {
                logger.Debug("No image file known for \"" + productName + "\".");
                return;
            }

            string imagePath = Path.Combine(PluginSettings.Settings.SharedImagesFolder, imageFile);
            logger.Debug($"Image path: {imagePath}, exists: {File.Exists(imagePath)}");

            System.Drawing.Image image = null;
            // A missing or unreadable file leaves image null, and rows that use that file name are
            // still given that null below.
            if (File.Exists(imagePath))
            {
                try
                {
                    // ReadAllBytes closes the file at once, so the image holds only the in-memory
                    // copy and the file on disk is not kept open.
                    var imageBytes = File.ReadAllBytes(imagePath);
                    // The stream stays open for the image's lifetime, because GDI+ may read from
                    // it again when the image is drawn.
                    var ms = new MemoryStream(imageBytes);
                    image = System.Drawing.Image.FromStream(ms);
                }
                catch (Exception e)
                {
                    logger.Debug("Failed to load image for \"" + productName + "\": " + e.Message);
                }
            }
            else
            {
                logger.Debug("No image file found for \"" + productName + "\": " + imagePath);
            }

            // This check skips the UI dispatch when no row uses this file name.
            if (!settingsItems.Any(item => ImageFileOf(item.ProductNew) == imageFile))
            {
                logger.Debug("No item uses image \"" + imageFile + "\".");
                return;
            }

            // BeginInvoke queues the assignment on the grid's UI thread and returns at once. All
            // matching rows share the same Image object, and RefreshData then repaints the tiles.
            gridControl.BeginInvoke(new Action(() =>
            {
                int appliedCount = 0;
                foreach (var item in settingsItems)
                {
                    if (ImageFileOf(item.ProductNew) == imageFile)
                    {
                        item.ProductImage = image;
                        appliedCount++;
                    }
                }

                tileView.RefreshData();
                logger.Debug($"Applied image \"{imageFile}\" to {appliedCount} item(s).");
            }));

            // A static local function cannot capture variables, so it depends only on the product
            // it is given; the same mapping is used for the product being loaded and for every
            // row.
            static string ImageFileOf(ProductNew p)
            {
                if (!string.IsNullOrEmpty(p?.Image))
                {
                    return p.Image;
                }

                return p?.Id > 0L ? $"{p.Id}.png" : null;
            }
        }

        /// <summary>
        /// Runs when the form closes. It cancels pending background work, sets the closing flags,
        /// takes the window out of the minimized state and detaches the event handlers.
        /// </summary>
        private void CleanUpOnClose(object oz, FormClosingEventArgs ez)
        {
            cancellationSource?.Cancel();

            isClosing = true;

            if (WindowState == FormWindowState.Minimized)
            {
                // A minimized form is set back to the saved state; if that saved state was itself
                // Minimized, Normal is used instead.
                WindowState = _savedWindowState == FormWindowState.Minimized ? FormWindowState.Normal : _savedWindowState;
            }

            isClosed = true;

            // Removing the handlers from the static Global and PluginSettings events stops those
            // events from holding the closed form and calling into it.
            Global.CurrentDocumentChanged -= OnDocumentChanged;
            Global.SiteDesignerImportCompleted -= OnDocumentSwitched;

            PluginSettings.Settings.SettingChanged -= OnSettingsChanged;

            PluginSettings.Settings.DataSourceSettingsChanged -= OnCacheRefreshed;
            PluginSettings.Settings.ProjectDataSourceSettingsChanged -= OnProjectOpened;

            // The Revit Idling handler is not removed here; Application_Idling unsubscribes itself
            // when it no longer finds the form open.
            ProjectSettingsStore.RemoveProjectSettingsSaved(OnProjectSettingsSaved);
        }

        public void Application_Idling(object sender, IdlingEventArgs e)
        {
            #region try/finally for Application_Idling 
            try
            {
                // The lookup of the open form runs before the re-entry and document checks, so its
                // result decides the unsubscribe step below.
                var openForm = PelteDex.RenraBex.Functions.ProductBrowserCommand.IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm)) as SiteDesignerSettingsForm;
                // IdleEventRunning stops a nested idle call from running the chain again, and a
                // document that is no longer valid skips every step.
                if (IdleEventRunning || !document.IsValidObject)
                {
                    return;
                }

                IdleEventRunning = true;

                // The steps run in this fixed order on each tick; for example, model changes are
                // applied before products and settings are loaded, and SaveSettings follows
                // CommitDesignerChanges.
                RestoreWindowState();
                FlushRefresh();
                RefreshSettingsFromDocument();
                ReloadProducts();
                LoadSettings();
                CommitDesignerChanges();
                SaveSettings();
                UpdateFilterState();
                UpdatePaging();
                UpdateStatusLabels();
                UpdateProjectSelection();

                // Stop listening once the form is no longer open
                if (openForm == null)
                {
                    // When the form is gone but still marked as closing, the settings are saved a
                    // second time in this tick before the handler detaches.
                    if (isClosing)
                    {
                        logger.Warning("Forcing update...");
                        SaveSettings();
                    }

                    logger.Info("Stop auto-refresh once the form is actually visible");
                    // Removing the handler from inside itself stops all later idle ticks for this
                    // form.
                    uiDocument.Application.Idling -= Application_Idling;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and not rethrown into Revit's idle loop.
                logger.Error("Idling EX: " + ex.Message, ex);
            }
            finally
            {
                IdleEventRunning = false;
            }
            #endregion try/finally for Application_Idling 
        }

        private void RestoreWindowState()
        {
            // The flag is cleared before the state is applied, so a saved window state is restored
            // only once for each request.
            if (_windowStateChanged)
            {
                _windowStateChanged = false;
                WindowState = _savedWindowState;
            }
        }

        /// <summary>
        /// Drops cached elements whose Id getter throws. Only when at least one element is dropped,
        /// the wrapper list is rebuilt from the rest; for example, with 3 cached elements and 1
        /// that throws, the wrappers are cleared and rebuilt from the 2 that remain.
        /// </summary>
        private void SyncExistingCameras()
        {
            // Remove invalid elements from the collection
            var elementsToRemove = new List<Element>();
            foreach (var existingElement in _existingCameras)
            {
                try
                {
                    // The value is discarded; reading Id is only the validity test.
                    _ = existingElement.Id;
                }
                catch
                {
                    // This element is no longer valid
                    elementsToRemove.Add(existingElement);
                }
            }

            // Removal waits until after the loop because changing a List during foreach throws.
            foreach (var invalidElement in elementsToRemove)
            {
                _existingCameras.Remove(invalidElement);
            }

            // Rebuild the _existingCamerasAsElements collection to match
            if (elementsToRemove.Count > 0)
            {
                // A full rebuild keeps the wrappers in the same order as _existingCameras; an
                // element whose wrapper constructor throws is left out without a message.
                _existingCamerasAsElements.Clear();
                foreach (var elem in _existingCameras)
                {
                    try
                    {
                        _existingCamerasAsElements.Add(new SiteDesignerElement(elem));
                    }
                    catch { }
                }
            }
        }

        private void RefreshSettingsFromDocument()
        {
            // Nothing is done until the provider reports pending changes.
            if (!elementProvider.HasPendingChanges())
            {
                return;
            }

            SyncExistingCameras();

            // TakeChanges gives the added, removed and modified ids in one tuple, and every
            // changed row index is collected into one list so RefreshRows runs once.
            var (addedIds, removedIds, modifiedIds) = elementProvider.TakeChanges();
            var changedRows = new List<int>();

            DetachRemovedElements(removedIds, changedRows);
            AttachNewElements(addedIds, changedRows);
            // Modified ids go to the two-argument SyncExistingCameras overload, which is a
            // different method from the parameterless one called above.
            SyncExistingCameras(modifiedIds, changedRows);
            RefreshRows(changedRows);
        }

        /// <summary>
        /// Example: if element 1234 is removed and rows A (linkedId "auto…") and B (linkedId null)
        /// point to it, A is deleted from the XML items and from the bound list, and B keeps its
        /// place with ElementId set to null and is marked as changed.
        /// </summary>
        private void DetachRemovedElements(IReadOnlyList<ElementId> removedIds, List<int> changedRows)
        {
            foreach (ElementId removedId in removedIds)
            {
                var matchingCamera = _existingCameras.FirstOrDefault(camera => camera.Id == removedId);
                if (matchingCamera != null)
                {
                    _existingCameras.Remove(matchingCamera);

                    var matchingElement = _existingCamerasAsElements.FirstOrDefault(
                        element => element.ElementId == ElementIdExtension.GetValue(removedId)
                    );
                    if (matchingElement != null)
                    {
                        _existingCamerasAsElements.Remove(matchingElement);
                    }

                    logger.Debug($"Removed element {ElementIdExtension.GetValue(removedId)} from the existing camera lists.");
                }

                // Rows are checked even when the id was not in the cache, so linked rows are still
                // handled.
                long removedValue = ElementIdExtension.GetValue(removedId);
                // ToList takes a copy of the matches, so removing rows from settingsItems inside
                // the loop does not disturb the enumeration.
                var linkedItems = settingsItems.Where(item => item.ElementId == removedValue).ToList();
                foreach (var item in linkedItems)
                {
                    // A null linkedId counts as manual through "?? false", so that row is kept and
                    // only unlinked.
                    if (item.SettingsItem.linkedId?.StartsWith("auto") ?? false)
                    {
                        settings.Settings.items.Remove(item.SettingsItem);
                        settingsItems.Remove(item);
                        logger.Debug($"Removed automatically linked item \"{item.Name}\" of element {removedValue}, which no longer exists.");
                    }
                    else
                    {
                        item.SettingsItem.ElementId = null;
                        int index = settingsItems.IndexOf(item);
                        if (index >= 0)
                        {
                            changedRows.Add(index);
                        }

                        logger.Debug($"Unlinked item \"{item.Name}\" from element {removedValue}, which no longer exists; the item stays in the list.");
                    }
                }
            }
        }

        /// <summary>
        /// Ids that are already cached are skipped, so a repeated add does not create duplicates,
        /// and elements that IsZenneRia rejects are ignored.
        /// </summary>
        private void AttachNewElements(IReadOnlyList<ElementId> addedIds, List<int> changedRows)
        {
            foreach (ElementId addedId in addedIds)
            {
                if (_existingCameras.Any(camera => camera.Id == addedId))
                {
                    continue;
                }

                Element element = document.GetElement(addedId);
                // The "as" cast gives null for anything that is not a FamilyInstance, and that
                // null is passed to IsZenneRia.
                if (element == null || !AxisCamera.IsZenneRia(element as FamilyInstance))
                {
                    continue;
                }

                _existingCameras.Add(element);
                _existingCamerasAsElements.Add(new SiteDesignerElement(element));
                logger.Debug($"Added new camera element {ElementIdExtension.GetValue(addedId)} to the existing camera lists.");

                // Each new camera ends with either a linked existing row or a new row;
                // TryLinkCamera's return value decides which.
                if (!TryLinkCamera(addedId, changedRows))
                {
                    AddNewCameraItem(addedId, changedRows);
                }
            }
        }
    }
}
