/*
 * Keeps a Revit-hosted settings form in step with the Revit model on each idle pass, and loads
 * product images for its tile grid. Application_Idling runs a fixed sequence of refresh steps,
 * guarded by IdleEventRunning, and detaches itself once the open-form lookup returns null. Camera
 * sync reads added, deleted and changed element ids from elementProvider and updates
 * _existingCameras, _existingCamerasAsElements, settingsItems and designerSettings.Settings.items
 * together. Each step adds the settingsItems indexes it touched to one shared list, which
 * RefreshCameraRows repaints last. Closing cancels pending work, sets isClosing and syncSuspended,
 * and unhooks the event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.Extras;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Enums;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.ProductBrowserAPI;
using PelteDex.RenraBex.ProductBrowserAPI.Classes.LoadAllRequest;
using PelteDex.RenraBex.ProductBrowserAPI.Helpers;
using PelteDex.RenraBex.ProductBrowserAPI.Services;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.ShareImagesAPI;
using PelteDex.ShareImagesAPI.Classes;
using TelnoBex.Classes;
using TelnoBex.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraGrid.Views.Tile.ViewInfo;
using DevExpress.XtraLayout.Utils;
using log4net;
using Microsoft.ApplicationInsights.DataContracts;
using Document = Autodesk.Revit.DB.Document;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        private void LoadProductImage(ProductNew product)
        {
            // A null product gives the name "None". The name is also what matches grid items
            // further down, so items are matched by product name, not by id.
            var logPrefix = product?.Name ?? "None";
            var imageSource = product?.Image ?? "None";
            var prodId = product?.Id ?? 0;

            logger.Debug(string.Format(Label_SetCameraImage_2_, logPrefix, imageSource, prodId));

            // The path is the Image string if it is non-empty. Otherwise it is the Id as text when
            // the Id is positive, so Id 1234 gives "1234". A null product or an Id of 0 gives
            // null.
            var imagePath = !string.IsNullOrEmpty(product?.Image)
                ? product.Image
                : product?.Id > 0 ? string.Format("{0}", product.Id) : null;

            if (imagePath == null)
            {
                logger.Debug("No image for product '" + logPrefix + "'");
                return;
            }

            // Path.Combine returns imagePath unchanged when imagePath is already a rooted path.
            var fullPath = Path.Combine(Settings.SharedImagesFolder, imagePath);
            logger.Debug(string.Format("Product image path: '{0}', exists: {1}", fullPath, File.Exists(fullPath)));

            // This stays null when the file is missing or cannot be decoded. Execution still
            // continues, so matching items then get a null image.
            System.Drawing.Image productImage = null;
            if (File.Exists(fullPath))
            {
                try
                {
                    var bytes = File.ReadAllBytes(fullPath);
                    // The file is read fully into memory first so the stream owns the bytes;
                    // Image.FromStream on a FileStream would keep the image file locked for the
                    // image's lifetime. The stream stays open for the image's lifetime, because
                    // GDI+ may read from it again when the image is drawn.
                    var stream = new MemoryStream(bytes);
                    productImage = System.Drawing.Image.FromStream(stream);
                }
                catch (Exception ex)
                {
                    logger.Debug("Could not load image for '" + logPrefix + "': " + ex.Message);
                }
            }
            else
            {
                logger.Debug("Image file missing for '" + logPrefix + "': " + fullPath);
            }

            // Returns before posting to the UI thread when no grid item uses this product name.
            if (!settingsItems.Any(x => x.ProductNew?.Name == logPrefix))
            {
                logger.Debug("No settings item uses image '" + imagePath + "'");
                return;
            }

            // BeginInvoke posts the image and the refresh to the grid's UI thread, so this method
            // can be called from a background thread.
            cameraGrid.BeginInvoke(new Action(() =>
            {
                // Every item with the same product name gets the same Image instance.
                foreach (var item in settingsItems.Where(x => x.ProductNew?.Name == logPrefix))
                {
                    item.ProductNew.ImageInternal = productImage;
                }

                // RefreshData makes the tiles redraw with the newly assigned images.
                tileView.RefreshData();
            }));
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Signals cancellation to any work observing this source before the form tears down.
            cancellationSource?.Cancel();

            // Application_Idling reads isClosing to do one last SaveSettings when the open-form
            // lookup returns null.
            isClosing = true;

            // A minimized form is restored before it closes. If previousWindowState is itself
            // Minimized, Normal is used, so the form never closes while minimized.
            if (this.WindowState == FormWindowState.Minimized)
            {
                // If the form was minimized, restore the last non-minimized window state
                this.WindowState = this.previousWindowState == FormWindowState.Minimized ? FormWindowState.Normal : this.previousWindowState;
            }

            // ResumeSync clears this flag and calls elementProvider.Resume() on a later idle pass.
            syncSuspended = true;

            // Each subscription is removed so these sources stop calling into this form after it
            // closes.
            Global.CurrentDocumentChanged -= Global_CurrentDocumentChanged;
            Global.SiteDesignerImportCompleted -= OnSiteDesignerImportCompleted;
            Settings.SettingChanged -= OnSettingChanged;
            Settings.DataSourceSettingsChanged -= OnDataSourceSettingsChanged;
            Settings.ProjectDataSourceSettingsChanged -= OnProjectDataSourceSettingsChanged;
            ProjectSettingsStorage.RemoveProjectSettingsSaved(OnProjectSettingsSaved);

        }

        /// <summary>
        /// Runs every refresh step in a fixed order on each Revit idle callback. The pass is
        /// skipped when IdleEventRunning is already set or revitDocument is no longer valid.
        /// </summary>
        public void Application_Idling(object sender, IdlingEventArgs e)
        {
            try
            {
                // A null result from this lookup makes the handler unsubscribe itself at the end
                // of the pass.
                var form = (SiteDesignerSettingsForm)AxisProductBrowser.Functions.ProductBrowserCommand.IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm));
                if (IdleEventRunning || !revitDocument.IsValidObject)
                    return;
                IdleEventRunning = true;

                RestoreWindowState();

                // This runs before SyncCameraElements, so a suspended provider is resumed in the
                // same pass that reads its pending actions.
                ResumeSync();

                SyncCameraElements();

                ReloadProducts();

                LoadProducts();

                InitializeDesigner();

                SaveSettings();

                RefreshDisplay();

                ApplyPendingItem();

                ApplySettingsOperation();

                RefreshCurrentView();

                // With no open form found, settings are saved once more if the form is closing.
                // The handler is then removed from Idling so it stops firing.
                if (form == null)
                {
                    if (isClosing)
                    {
                        logger.Warning(Label_ClosingForm_3_);
                        SaveSettings();
                    }

                    var dummy = Label_CameraFormFirstTimeDone_1_;

                    logger.Info(dummy);
                    uiDocument.Application.Idling -= Application_Idling;
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and not rethrown, so it does not escape into Revit's
                // idling event. The finally block still clears IdleEventRunning so the next idle
                // pass can run.
                logger.Error(Label_ErrorInFormRefresh_1_ + exc.Message, exc);
            }
            finally 
            {
                this.IdleEventRunning = false;
            }
            
        }
        
        private void RestoreWindowState()
        {
            // The saved window state is applied once per pendingRefresh request, because the flag
            // is cleared first.
            if (pendingRefresh)
            {
                pendingRefresh = false;
                this.WindowState = this.previousWindowState;
            }
        }

        /// <summary>
        /// Any exception while reading Id marks an element as unusable. Such elements are collected
        /// first and removed afterwards, because a list cannot be modified while it is being
        /// enumerated.
        /// </summary>
        private void RefreshExistingCameras()
        {
            var deadSensors = new List<Element>();
            foreach (var sensor in _existingCameras)
            {
                try { var id = sensor.Id; } catch (Exception) { deadSensors.Add(sensor); }
            }
            foreach (var dead in deadSensors)
            {
                _existingCameras.Remove(dead);
            }
            // The wrapper list is rebuilt only when something was removed. Elements whose
            // SiteDesignerElement constructor throws are left out of it.
            if (deadSensors.Count > 0)
            {
                _existingCamerasAsElements.Clear();
                foreach (var sensor in _existingCameras)
                {
                    try { _existingCamerasAsElements.Add(new SiteDesignerElement(sensor)); } catch (Exception) { }

                }
            }
        }

        private void SyncCameraElements() 
        {
            // Without provider data, the pass does nothing at all, including no repaint.
            if (!elementProvider.HasData())
                return;

            RefreshExistingCameras();

            var (added, deleted, changed) = elementProvider.GetNextItemActions();

            // Holds the settingsItems indexes whose rows need repainting. The deleted, added and
            // changed handlers all fill it, and RefreshCameraRows consumes it after all of them.
            var itemsToRemove = new List<int>();
            ProcessLinkedCameras(deleted, itemsToRemove);
            AddNewCameras(added, itemsToRemove);
            UpdateCameraSettings(changed, itemsToRemove);
            RefreshCameraRows(itemsToRemove);
        }

        private void ProcessLinkedCameras(IReadOnlyList<ElementId> elements, List<int> itemsToRemove)
        {
            foreach (var id in elements)
            {
                var item = _existingCameras.FirstOrDefault(x => x.Id == id);
                if (item != null)
                {
                    _existingCameras.Remove(item);
                    // The wrapper is matched by numeric id value, not by ElementId instance.
                    var itemToRemove = _existingCamerasAsElements.FirstOrDefault(i => i.SensorInfo.SensorId.GetValue() == id.GetValue());
                    if (itemToRemove != null)
                    {
                        _existingCamerasAsElements.Remove(itemToRemove);
                    }
                    logger.Debug(string.Format(Label_RemovedCameraFromDocument_1_, id.GetValue()));
                }

                var elementNumber = id.GetValue();
                // The linkedId key is the namespace name, the separator, then the element number,
                // for example the number 4512 for element 4512. ToList takes a copy, so
                // settingsItems can be changed inside the loop.
                var siteDesignerItemsToRemove = settingsItems.Where(x => x.SettingsItem.linkedId == SiteDesignerSettings.Namespace.NamespaceName + Constants.Separator + elementNumber).ToList();
                foreach (var item2 in siteDesignerItemsToRemove)
                {
                    // Deleting the actual camera
                    if (item2.SettingsItem.linkedId?.StartsWith(Constants.PLaceholder) ?? false)
                    {
                        // The item is removed from both the persisted settings list and the bound
                        // list, so the two stay in step.
                        designerSettings.Settings.items.Remove(item2.SettingsItem);
                        settingsItems.Remove(item2);
                        logger.Debug(string.Format(Label_RemovedItemForRevitElement_2_, item2.Name, elementNumber));
                        continue;
                    }
                    // Other matches stay in the list but lose their element link. Their row index
                    // is queued for repaint.
                    item2.SettingsItem.ElementId = null;
                    var index = settingsItems.IndexOf(item2);
                    if (index >= 0)
                    {
                        itemsToRemove.Add(index);
                    }
                    logger.Debug(string.Format(Label_RemovedLinkIdFromElement_2_, item2.Name, elementNumber));
                }
            }
        }

        private void AddNewCameras(IReadOnlyList<ElementId> elements, List<int> itemsToRemove)
        {
            foreach (var id in elements)
            {
                // Skips ids already tracked, elements that no longer resolve, and instances that
                // fail the IsZenneRia check.
                if (_existingCameras.Any(x => x.Id == id)) continue;
                var newItem = revitDocument.GetElement(id);
                if (newItem == null || !AxisCamera.IsZenneRia(newItem as FamilyInstance)) continue;
                _existingCameras.Add(newItem);
                _existingCamerasAsElements.Add(new SiteDesignerElement(newItem));
                logger.Debug(string.Format(Label_AddedExistingCameraToDocument_1_, id.GetValue()));
                // First tries to attach the camera to an existing unlinked settings item. A new
                // setting is created only when no such item is found, which avoids duplicates.
                var sceneAdded = LinkCameraToSettings(id, itemsToRemove);
                if (!sceneAdded)
                {
                    AddCameraSetting(id, itemsToRemove);
                }
            }
        }

        private void UpdateCameraSettings(IReadOnlyList<ElementId> elements, List<int> itemsToRemove)
        {
            bool updateView = false;
            foreach (var id in elements)
            {
                // Only cameras already tracked, and that have a settings item linked through
                // Constants.Namespace plus the separator plus the id, are compared.
                if (!_existingCameras.Any(x => x.Id == id)) continue;
                var cameraTest = revitDocument.GetElement(id);
                if (cameraTest == null) continue;
                var settingsItem = settingsItems.FirstOrDefault(x => x.SettingsItem.linkedId == Constants.Namespace + Constants.Separator + id.GetValue());
                if (settingsItem == null) continue;
                AxisCamera camera = new AxisCamera(cameraTest);
                if (!camera.Valid) continue;
                var updateSettingsItem = false;
                // A null model name counts as empty, so a missing model name does not count as a
                // change on every pass.
                var modelName = camera.ModelName ?? String.Empty;
                if (settingsItem.SettingsItem.modelName != modelName)
                {
                    settingsItem.SettingsItem.modelName = modelName;
                    settingsItem.SettingsItem.modelShortName = modelName;
                    updateSettingsItem = true;
                }
                var itemName = SiteDesignerSettings.GetCameraName(cameraTest);
                if (settingsItem.SettingsItem.name != itemName)
                {
                    settingsItem.SettingsItem.name = itemName;
                    updateSettingsItem = true;
                }
                var newPiaId = camera.PIAID;
                // A PIA id of 0 or less never overwrites the stored one. A new id re-resolves the
                // product from _allProducts, which gives null when no product has that id.
                if (newPiaId > 0 && settingsItem.SettingsItem.piaId != newPiaId)
                {
                    settingsItem.SettingsItem.piaId = newPiaId;
                    settingsItem.ProductNew =  _allProducts.FirstOrDefault(x => x.Id == newPiaId);
                    updateSettingsItem = true;
                }

                // Check for scenario name
                string newScenarioName = null;
                var scenarioParameter = cameraTest.LookupParameter(Constants.Scenario_Name_44);
                // An empty parameter value counts as null, so "empty" and "missing" compare equal
                // to a null stored scenario name.
                if (scenarioParameter != null && !string.IsNullOrEmpty(scenarioParameter.AsString()))
                {
                    newScenarioName = scenarioParameter.AsString();
                }
                if (settingsItem.SettingsItem.recordingScenarioName != newScenarioName)
                {
                    settingsItem.SettingsItem.recordingScenarioName = newScenarioName;
                    updateSettingsItem = true;
                    updateView = true;
                }

                if (updateSettingsItem)
                {
                    var index = settingsItems.IndexOf(settingsItem);
                    if (index >= 0)
                    {
                        itemsToRemove.Add(index);
                    }
                    logger.Debug(string.Format("Changed properties for: '{0}' and revitId '{1}'", settingsItem.Name, id.GetValue()));
                }
            }

            // The scenario lookup is rebuilt once after the loop, and only if some scenario name
            // changed.
            if (updateView)
            {
                PopulateScenarioLookup();
            }
        }

        private bool LinkCameraToSettings(ElementId elementId, List<int> itemsToRemove)
        {
            try
            {
                CameraItemInfo cameraInfo;
                // LoadCameraInfo is given an open transaction. Rolling it back afterwards discards
                // anything it changed, so reading the camera info leaves the model as it was.
                using (var t = new Transaction(revitDocument, "Get Scene info"))
                {
                    t.Start();
                    var info = SiteDesignerStore.LoadCameraInfo(uiDocument, new List<ElementId>() { elementId }, t);
                    t.RollBack();
                    if (info == null || !info.TryGetValue(elementId, out cameraInfo))
                    {
                        logger.Debug(string.Format("No CameraInfo details for element id; '{0}'", elementId.GetValue()));
                        return false;
                    }
                }

                if (string.IsNullOrEmpty(cameraInfo.SiteDesignerLinkId))
                {
                    logger.Debug(string.Format("no sitedesigner link id for element id; '{0}'", elementId.GetValue()));
                    return false;
                }
                // Only unlinked items qualify: linkedId is null or starts with
                // SiteDesignerSettings.PlaceHolder. Their id must also equal the camera's link id,
                // and the first match wins.
                var siteDesignerItem = settingsItems.FirstOrDefault(x => (x.SettingsItem.linkedId == null || x.SettingsItem.linkedId.StartsWith(SiteDesignerSettings.PlaceHolder)) && x.SettingsItem.id == cameraInfo.SiteDesignerLinkId);
                if (siteDesignerItem == null)
                {
                    logger.Debug(string.Format("no settings item for element id: '{0}' and linkId; '{1}'", elementId.GetValue(), cameraInfo.SiteDesignerLinkId, settingsItems.Count));
                    return false;
                }

                // Only ElementId is set here; linkedId is left as it was. Returning true tells
                // AddNewCameras not to create another setting.
                siteDesignerItem.SettingsItem.ElementId = elementId.GetValue();
                var index = settingsItems.IndexOf(siteDesignerItem);
                if (index >= 0)
                {
                    itemsToRemove.Add(index);
                }
                logger.Debug(string.Format("Added Linked id: '{0}' to settings item; '{1}', '{2}'", elementId.GetValue(), siteDesignerItem.Name, cameraInfo.SiteDesignerLinkId));
                return true;
            }
            catch (Exception ex)
            {
                // Any failure returns false, so the caller falls back to AddCameraSetting.
                logger.Debug(string.Format("Error adding dialog element '{0}', '{1}'", elementId.GetValue(), ex.Message));
                return false;
            }
        }

        private void AddCameraSetting(ElementId elementId, List<int> itemsToRemove)
        {
            try
            {
                // Create new item in settings and List view
                var existing = revitDocument.GetElement(elementId);
                if (existing == null)
                    return;
                var camera = new AxisCamera(existing);
                if (!camera.Valid)
                    return;
                // Cameras with neither a positive PIA id nor a model name are not added. A camera
                // with PIA id 0 and a model name is added with a null piaId and no product.
                if (camera.PIAID <= 0 && string.IsNullOrEmpty(camera.ModelName))
                    return;
                var modelName = camera.ModelName ?? string.Empty;
                var name = SiteDesignerSettings.GetCameraName(camera);

                ProductNew product = null;
                if (camera.PIAID > 0)
                {
                    product = _allProducts.FirstOrDefault(x => x.Id == camera.PIAID);
                }
                // id and linkedId are both built from the element's UniqueId: linkedId gets the
                // placeholder prefix, and id gets the namespace name and a dot.
                var settingsItem = new SettingsItem
                {
                    id = SiteDesignerSettings.Namespace.NamespaceName + "." + existing.UniqueId,
                    linkedId = Constants.PLaceholder + existing.UniqueId,
                    name = name,
                    modelName = modelName,
                    modelShortName = modelName,
                    piaId = camera.PIAID <= 0 ? (long?)null : camera.PIAID,
                    quantity = 1,
                    ElementId = (long?)elementId.GetValue()
                };
                designerSettings.Settings.items.Add(settingsItem);

                var newItem = new SiteDesignerSettingsItem(settingsItem, product);
                this.settingsItems.Add(newItem);


                // The new item was appended last, so its index is Count - 1.
                itemsToRemove.Add(this.settingsItems.Count - 1);
                logger.Debug(string.Format("Added new item; type:'{0}', lk:{1}, PIAId: {2}", elementId.GetValue(), name, camera.PIAID));
            }
            catch (Exception exc2)
            {
                // The error is logged and swallowed, so one bad camera does not stop the remaining
                // ids from being processed.
                logger.Error(string.Format("Got and error trying to add an existing new camera to Site Designer '{0}'", elementId.GetValue(), exc2.Message), exc2);
                return;
            }
        }

        private void RefreshCameraRows(List<int> itemsToRemove)
        {
            //Repaints changes in graphics
            foreach (var index in itemsToRemove.Distinct())
            {
                var rowHandle = tileView.GetRowHandle(index);
                if (rowHandle < 0) continue;
                tileView.RefreshRow(rowHandle);
            }
            // If any index was queued, the whole view is refreshed and the scenario lookup rebuilt
            // as well.
            if (itemsToRemove.Count > 0)
            {
                tileView.RefreshData();
                PopulateScenarioLookup();
            }
        }

        private void ResumeSync()
        {
            // Does nothing unless sync was suspended, so Resume is called at most once per
            // suspension.
            if (!syncSuspended)
                return;
            syncSuspended = false;
            elementProvider.Resume();
        }

    }

}
