/*
 * Partial code of a Revit settings form that loads product lists and stored site designer
 * settings, writes them back, links a picked element to a settings item and reports import
 * problems. Most entry points are guarded by a request flag or pending field (isInitializing,
 * isLoadingProducts, isReloadingProducts, isClosing, isRefreshingDisplay, itemToDelete) and clear
 * it, so each request is handled once however often the method is called. Linking works on shared
 * selection state: currentElement and selectedItem must both be set, and they are cleared again
 * when the operation ends. Both designerSettings (the stored model) and settingsItems (the
 * displayed wrappers) are edited together so that they stay in step.
 */
using PelteDex.PridaDor.BifUtils;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDExport;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDImport;
using PelteDex.PridaDor.Functions.AllaZa.Forms.SDButtons;
using PelteDex.RenraBex.RenraBex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Helpers;
using PelteDex.RenraBex.Functions;
using PelteDex.RenraBex.Functions.Lumens;
using PelteDex.RenraBex.Functions.Parameters.ParametersControl;
using PelteDex.Classes;
using PelteDex.Classes.Caches;
using PelteDex.Classes.CustomNameValidation;
using PelteDex.Classes.CustomNameValidation.ClassesExtenders;
using PelteDex.Classes.DocumentActivityLog.New;
using PelteDex.Classes.DocumentActivityLog.Utility;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Exceptions;
using PelteDex.Factories;
using PelteDex.Properties;
using PelteDex.Utility.DocumentActivityLogManager;
using PelteDex.Utility.DocumentActivityLogManager.Enums;
using TelnoBex.BasicImplementation;
using TelnoBex.Classes;
using TelnoBex.Utils.Interfaces;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors.ViewInfo;
using Document = Autodesk.Revit.DB.Document;
using ILogger = PelteDex.RenraBex.RenraBex.Core.Utils.ILogger;
using PelteDex.PridaDor.Functions.AllaZa.Forms.SDDynamic;
using static PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDImport.SDImporterNew;
using static PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDExport.SDExporterNew;
using PelteDex.Utility.ParameterLogger;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.CamerasBip;
using PelteDex.Classes.RevitExtensions.Family_Extension;
using DevExpress.XtraEditors.Filtering;
using PelteDex.PridaDor.Functions.AllaZa.Functions.Parameters;
using PelteDex.PridaDor.Functions.AllaZa.Functions.Parameters.New;
using CategorySet = Autodesk.Revit.DB.CategorySet;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Initialization and products

        /// <summary>
        /// Initializes the settings store for the current document and loads the form data.
        /// </summary>
        private void InitializeDesigner()
        {
            if (!isInitializing)
                return;

            try
            {
                // The store is initialized for the document before InitializeData runs. Any
                // exception is logged and not rethrown, and the flag is still cleared in finally,
                // so a failed start is not retried.
                SiteDesignerStore.Initialize(uiDocument);
                InitializeData();
            }
            catch (Exception ex)
            {
                logger.Error(StringTable.Get(-510962614) + ex.Message, ex);
            }
            finally
            {
                isInitializing = false;
            }
        }

        /// <summary>
        /// Loads the product lists and the site designer settings of the document.
        /// </summary>
        private void LoadProducts()
        {
            if (!isLoadingProducts)
                return;

            // The flag is cleared before the work rather than in finally, so a call that re-enters
            // while loading returns at once, and a failed load is not repeated.
            isLoadingProducts = false;

            try
            {
                logger.Info(StringTable.Get(-510962535));
                // The element provider is detached while the caches and settings are read, and
                // reattached only after the data source is rebuilt.
                elementProvider.Detach();

                _products = SDCache.GetProducts(revitDocument);
                _allProducts = SDCache.GetAllProducts(revitDocument);

                ImportExportLogger importLog = new ImportExportLogger();
                SiteDesignerSettings storedSettings = SiteDesignerStore.ReadSettings(uiDocument);
                // The stored settings are passed through EnsureSettings. If that yields null, an
                // empty settings object is used so that later code never sees a null
                // designerSettings.
                SiteDesignerSettings settings = SiteDesignerStore.EnsureSettings(uiDocument, false, storedSettings, ref importLog, null);
                designerSettings = settings ?? new SiteDesignerSettings();

                UpdateDataSource(uiDocument, designerSettings);
                elementProvider.Attach(uiDocument.Application, revitDocument);
                logger.Info(string.Format(StringTable.Get(-510962492), settingsItems.Count));
            }
            catch (Exception ex)
            {
                logger.Error(StringTable.Get(-510962353) + ex.Message, ex);
                // The provider is reattached even after a failure. Any error from that reattach is
                // swallowed so that it cannot hide the logged original exception.
                try
                {
                    elementProvider.Attach(uiDocument.Application, revitDocument);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reloads the product lists and assigns the products to the settings items.
        /// </summary>
        private void ReloadProducts()
        {
            if (!isReloadingProducts)
                return;

            // As in LoadProducts, the flag is dropped up front, so a reload that throws is logged
            // once and not retried.
            isReloadingProducts = false;

            try
            {
                logger.Debug(StringTable.Get(-510962276));
                _products = SDCache.GetProducts(revitDocument);
                _allProducts = SDCache.GetAllProducts(revitDocument);
                // Items are matched to products again from the refreshed list before the tile view
                // repaints.
                ApplyProductGroups();
                tileView.RefreshData();
            }
            catch (Exception ex)
            {
                logger.Error(StringTable.Get(-510962228) + ex.Message, ex);
            }
        }

        /// <summary>
        /// Assigns each settings item the product that matches its product id.
        /// </summary>
        private void ApplyProductGroups()
        {
            // Only available products are used, and products sharing a key collapse to the first
            // of their group. For example, two available products with key 42 leave just the first
            // one in the map under 42.
            Dictionary<long, ProductNew> productsById = _allProducts
                .Where(IsProductAvailable)
                .GroupBy(DelegateCache.FilterCallbacks.GetProductKey)
                .ToDictionary(DelegateCache.FilterCallbacks.GetGroupKey, DelegateCache.FilterCallbacks.GetFirstProduct);

            foreach (SiteDesignerSettingsItem item in settingsItems)
            {
                long? piaId = item.SettingsItem.piaId;
                // An item with no piaId, or one whose id is not in the map, keeps whatever
                // ProductNew it already had. It is not cleared.
                if (piaId.HasValue && productsById.TryGetValue(piaId.Value, out ProductNew product))
                {
                    item.ProductNew = product;
                }
            }
        }

        #endregion

        #region Saving and display

        /// <summary>
        /// Writes the site designer settings to the document.
        /// </summary>
        private void SaveSettings()
        {
            // Writing happens only when a close was requested, and the flag is cleared in finally
            // so that a second call does not write again.
            if (!isClosing)
                return;

            bool formOpen = ProductBrowserCommand.IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm)) != null;
            // The null-conditional chain yields 0 when the settings, their items or the item list
            // are missing, so the log line never throws.
            int itemCount = designerSettings?.Settings?.items?.All?.Count ?? 0;

            // The log records whether a form of this type is still registered as open, along with
            // the item count.
            logger.Info(string.Format(
                StringTable.Get(-510963163),
                formOpen ? StringTable.Get(-510963113) : StringTable.Get(-510963102),
                itemCount));

            try
            {
                SiteDesignerStore.WriteSettings(uiDocument, designerSettings);
                logger.Info(string.Format(StringTable.Get(-510963126), itemCount));
            }
            catch (Exception ex)
            {
                logger.Error(StringTable.Get(-510962895) + ex.Message, ex);
            }
            finally
            {
                isClosing = false;
            }
        }

        /// <summary>
        /// Refreshes the display when a refresh was requested.
        /// </summary>
        private void RefreshDisplay()
        {
            if (!isRefreshingDisplay)
                return;

            try
            {
                UpdateDisplay();
            }
            catch (Exception ex)
            {
                logger.Error(StringTable.Get(-510962846) + ex.Message, ex);
            }
            finally
            {
                isRefreshingDisplay = false;
            }
        }

        /// <summary>
        /// Removes the item that is waiting to be deleted.
        /// </summary>
        private void ApplyPendingItem()
        {
            // A single pending item is removed per call. The field is cleared in finally, so a
            // removal that throws is logged and not retried.
            if (itemToDelete == null)
                return;

            try
            {
                RemoveSettingsItem(itemToDelete);
            }
            catch (Exception ex)
            {
                logger.Error(StringTable.Get(-510962766) + ex.Message, ex);
            }
            finally
            {
                itemToDelete = null;
            }
        }

        #endregion

        #region Linking elements

        /// <summary>
        /// Links the selected element to the selected settings item and tracks the state change.
        /// </summary>
        private void ApplySettingsOperation()
        {
            // Nothing is tracked or logged unless both an element and a settings item are
            // selected.
            if (!HasSelection())
                return;

            PerformanceTracker tracker = new PerformanceTracker(StringTable.Get(-510962810));
            // The state is logged and captured before the operation, so that LogAfterOperation can
            // compare it with the state afterwards using the returned log index.
            int logIndex = SDStateTracker.LogBeforeOperation(StringTable.Get(-510962723), designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements, selectedItem);
            SDStateTracker.SDState stateBefore = SDStateTracker.CaptureState(designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements);

            // The pre-operation selection is kept in previousItem and previousElement. These are
            // cleared only on the success path below.
            previousItem = selectedItem;
            previousElement = currentElement;

            try
            {
                MeasuredOperation operation = new MeasuredOperation
                {
                    Owner = this,
                    Completed = false
                };
                // The operation reports whether it finished through Completed. If it did not, the
                // element update and refresh are skipped, the summary is logged here (the return
                // bypasses the final LogSummary), and finally still resets the selection.
                tracker.Measure(StringTable.Get(-510963660), operation.Run);

                if (!operation.Completed)
                {
                    tracker.LogSummary();
                    return;
                }

                // UpdateElement and the refresh use currentElement and selectedItem, so they must
                // run before ResetSelection in finally clears them.
                tracker.Measure(StringTable.Get(-510963699), () => UpdateElement());
                tracker.Measure(StringTable.Get(-510963615), RefreshAfterOperation);

                previousItem = null;
                previousElement = null;

                // pendingRefresh is read here because ResetSelection clears it in finally.
                // BeginInvoke posts the handler to run on the UI thread after this method has
                // returned.
                if (pendingRefresh)
                {
                    BeginInvoke(new Action(HandlePendingRefresh));
                }

                // selectedItem is still set at this point, because the selection is reset only
                // afterwards.
                SDStateTracker.LogAfterOperation(logIndex, StringTable.Get(-510962723), designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements, stateBefore, selectedItem);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Exceptions from the steps above are swallowed. The selection is reset in every
                // case, and control then falls through to the summary below.
                ResetSelection();
            }

            tracker.LogSummary();
        }

        /// <summary>
        /// Returns true when both an element and a settings item are selected.
        /// </summary>
        private bool HasSelection()
        {
            // Both values are needed: the element to write to, and the item whose link and
            // settings are applied.
            if (currentElement == null)
                return false;

            if (selectedItem == null)
                return false;

            return true;
        }

        /// <summary>
        /// Links the selected element in a transaction and saves the settings.
        /// </summary>
        private bool ExecuteTransaction()
        {
            // The link is written inside a document transaction. The settings themselves are saved
            // only after it commits.
            using (Transaction transaction = new Transaction(uiDocument.Document, StringTable.Get(-510963643)))
            {
                try
                {
                    transaction.Start();
                    // Duplicates are handled before linking. RemoveLinkedItem clears the link
                    // stored on currentElement, so running it after LinkSelectedElement would wipe
                    // the new link.
                    ProcessDuplicateItems();
                    LinkSelectedElement();
                    transaction.Commit();

                    SiteDesignerStore.WriteSettings(uiDocument, designerSettings);
                    // selectedItem.Name is read here and in the catch block, so selectedItem must
                    // be non-null when this runs.
                    logger.Info(StringTable.Get(-510963545) + selectedItem.Name + StringTable.Get(-510974373));
                    return true;
                }
                catch (Exception ex)
                {
                    // A transaction still open is rolled back before the error is shown, so the
                    // document is left unchanged while the message box is open. One already
                    // committed (the settings write failed) cannot be rolled back and stays as is.
                    if (transaction.GetStatus() == TransactionStatus.Started)
                        transaction.RollBack();
                    logger.Error(StringTable.Get(-510963469) + selectedItem.Name + StringTable.Get(-510960441) + ex.Message, ex);
                    XtraMessageBox.Show(StringTable.Get(-510963504) + ex.Message, StringTable.Get(-510963428), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }

        /// <summary>
        /// Removes or unlinks other settings items that point to the selected element.
        /// </summary>
        private void ProcessDuplicateItems()
        {
            // Every other item that points at the current element is collected, comparing by
            // element id value and excluding the selected item by reference. ToArray takes a copy
            // because the loop below can remove items from this same collection.
            SettingsItem[] duplicates = designerSettings.Settings.items.All
                .Where(item => item.ElementId == ElementIdExtension.GetValue(currentElement.Id)
                               && !ReferenceEquals(item, selectedItem.SettingsItem))
                .ToArray();

            if (duplicates.Length == 0)
                return;

            logger.Info(string.Format(StringTable.Get(-510963448), duplicates.Length, currentElement.Id));

            foreach (SettingsItem duplicate in duplicates)
            {
                // Items whose linkedId starts with the fixed prefix are deleted outright, while
                // all others only lose their element id. For example, if element 123 is held by B
                // (with the prefix) and C (without it), B is removed from both lists and C keeps
                // its entry with ElementId set to null.
                if (duplicate.linkedId != null && duplicate.linkedId.StartsWith(StringTable.Get(-510974685)))
                {
                    RemoveLinkedItem(duplicate);
                }
                else
                {
                    ClearElementId(duplicate);
                }
            }
        }

        /// <summary>
        /// Removes the link from the element and deletes the settings item.
        /// </summary>
        private void RemoveLinkedItem(SettingsItem item)
        {
            ItemRemovalContext context = new ItemRemovalContext
            {
                Item = item
            };

            // A duplicate shares its element with the current element, so the link is cleared on
            // currentElement. The item is then removed from the stored settings.
            SiteDesignerStore.SetLinkedId(uiDocument.Document, linkSchema, currentElement.Id, null);
            designerSettings.Settings.items.Remove(context.Item);

            // The matching display wrapper, if there is one, is removed as well, so that the grid
            // no longer shows the deleted item.
            SiteDesignerSettingsItem listItem = settingsItems.FirstOrDefault(context.Matches);
            if (listItem != null)
            {
                settingsItems.Remove(listItem);
            }
        }

        /// <summary>
        /// Clears the element id of the settings item.
        /// </summary>
        private void ClearElementId(SettingsItem item)
        {
            // The item stays in the settings but no longer points to any element.
            item.ElementId = null;
        }

        /// <summary>
        /// Stores the link on the element and the element id on the selected settings item.
        /// </summary>
        private void LinkSelectedElement()
        {
            // Both sides of the link are set: the item's LinkedId is stored on the element, and
            // the element's numeric id is stored on the settings item.
            SiteDesignerStore.SetLinkedId(uiDocument.Document, linkSchema, currentElement.Id, selectedItem.LinkedId);
            selectedItem.SettingsItem.ElementId = ElementIdExtension.GetValue(currentElement.Id);
        }

        /// <summary>
        /// Updates the selected element from its settings item.
        /// </summary>
        private void UpdateElement()
        {
            using (Transaction transaction = new Transaction(revitDocument, StringTable.Get(-510963389)))
            {
                try
                {
                    transaction.Start();
                    // The settings of the selected item are applied to the element inside its own
                    // transaction, separate from the linking transaction.
                    ElementUpdater.ApplySettings(currentElement, selectedItem.SettingsItem, designerSettings);
                    transaction.Commit();
                }
                catch (Exception)
                {
                    // A failure is rolled back and not reported, so ApplySettingsOperation goes on
                    // to refresh as if the update had succeeded.
                    transaction.RollBack();
                }
            }
        }

        /// <summary>
        /// Refreshes the settings items of the view.
        /// </summary>
        private void RefreshSettingsView()
        {
            RefreshItems();
        }

        /// <summary>
        /// Clears the shared selection and any requested refresh, so the next operation needs a
        /// fresh element and item.
        /// </summary>
        private void ResetSelection()
        {
            currentElement = null;
            selectedItem = null;
            pendingRefresh = false;
        }

        #endregion

        #region Import report

        /// <summary>
        /// Returns true when the import log holds errors.
        /// </summary>
        private bool HasImportErrors(ImportExportLogger importLog)
        {
            // A missing log or a missing item list counts as having no errors.
            if (importLog == null || importLog.LogItems == null)
                return false;

            // The result is true as soon as any entry passes the error filter.
            return importLog.LogItems.Any(DelegateCache.FilterCallbacks.IsErrorItem);
        }

        /// <summary>
        /// Shows the errors and warnings of an import in a message box.
        /// </summary>
        private void ShowImportReport(ImportExportLog importLog)
        {
            if (importLog == null)
                return;

            try
            {
                StringBuilder report = new StringBuilder();
                // The header names the source and target paths of the import.
                report.AppendLine(StringTable.Get(-510963315) + importLog.GetSourcePath() + StringTable.Get(-510963211) + importLog.GetTargetPath() + StringTable.Get(-510963217));

                // The entries are split by type into errors and warnings. Entries of any other
                // type do not appear in the report.
                List<SDImportExportLogItem> errors = importLog.GetEntries()
                    .Where(item => item.itemType == SDImportExportLogItemType.Error)
                    .ToList();
                List<SDImportExportLogItem> warnings = importLog.GetEntries()
                    .Where(item => item.itemType == SDImportExportLogItemType.Warning)
                    .ToList();

                // Each section is written only when it has entries, and every entry uses the same
                // line prefix. The errors section always comes before the warnings section.
                if (errors.Count > 0)
                {
                    report.AppendLine(StringTable.Get(-510963232));
                    foreach (SDImportExportLogItem error in errors)
                    {
                        report.AppendLine(StringTable.Get(-510969344) + error.message);
                    }
                    report.AppendLine();
                }

                if (warnings.Count > 0)
                {
                    report.AppendLine(StringTable.Get(-510963242));
                    foreach (SDImportExportLogItem warning in warnings)
                    {
                        report.AppendLine(StringTable.Get(-510969344) + warning.message);
                    }
                    report.AppendLine();
                }

                // These fixed lines always close the report, whether it lists errors, warnings or
                // neither.
                report.AppendLine(StringTable.Get(-510963258));
                report.AppendLine(StringTable.Get(-510955992));
                report.AppendLine(StringTable.Get(-510955926));
                report.AppendLine(StringTable.Get(-510955857));
                report.AppendLine(StringTable.Get(-510955806));
                report.AppendLine();
                report.AppendLine(StringTable.Get(-510955741));
                report.AppendLine(StringTable.Get(-510955772));
                report.AppendLine(StringTable.Get(-510955682));
                report.AppendLine(StringTable.Get(-510955625));

                // The report is shown with the error icon even when it contains only warnings.
                XtraMessageBox.Show(report.ToString(), StringTable.Get(-510955572), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                // If building the report fails, a short message that names only the source path is
                // shown instead.
                XtraMessageBox.Show(StringTable.Get(-510963315) + importLog.GetSourcePath() + StringTable.Get(-510956485), StringTable.Get(-510955572), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
