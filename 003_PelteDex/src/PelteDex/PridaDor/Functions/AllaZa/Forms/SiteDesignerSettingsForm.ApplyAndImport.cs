/*
 * Applies a chosen settings item to the selected camera element and imports a product for a
 * settings item, with helpers for deleting a queued item, detecting known import failures,
 * reporting them and checking view visibility. ApplyChanges and ImportSelectedProduct share one
 * pattern: snapshot state with SDStateTracker, time each step with PerformanceTracker, then log
 * the after-state against the snapshot. Binding a setting runs in one Revit transaction:
 * SyncLinkedItems first detaches every other item bound to the same camera, then BindSelectedItem
 * binds the chosen one. The fields selectedCamera, selectedSetting, selectedItem, linkedElement,
 * pendingRefresh and currentProduct carry the selection between these steps and are cleared when
 * an operation ends.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Properties;
using PelteDex.Ribbon;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ElementId = Autodesk.Revit.DB.ElementId;
using View = Autodesk.Revit.DB.View;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using log4net;
using TelnoBex.Classes;
using PelteDex.Classes;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    // A site designer settings form
    public partial class SiteDesignerSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Deletes the item queued in itemToDelete, if any. A failure is logged, not rethrown. The
        /// field is cleared in finally, so a failed item is not tried again on the next call.
        /// </summary>
        private void ProcessPendingItem(
            )
        {
            if (this.itemToDelete == null)
            {
                return;
            }

            try
            {
                this.DeleteItem(this.itemToDelete);
            }
            catch (Exception exception)
            {
                this.logger.Error(
                    "Failed to delete settings item: " + exception.Message,
                    exception);
            }
            finally
            {
                this.itemToDelete = null;
            }
        }


        /// <summary>
        /// Does nothing unless both a camera and a setting are selected. Past that check,
        /// ResetSelection always runs in finally, whether the apply succeeds, fails or throws.
        /// </summary>
        private void ApplyChanges(
            )
        {
            if (!this.HasSelection())
            {
                return;
            }

            // The before-state is taken before anything changes, so LogAfterOperation can compare
            // against stateBefore. The operationId pairs the before and after log entries.
            PerformanceTracker tracker =
                new PerformanceTracker("SDS_ImmediateApply");
            int operationId =
                SDStateTracker.
                LogBeforeOperation("ImmediateApply_Start",
                                   this.settings,
                                   this.settingsItems,
                                   _existingCameras,
                                   _existingCamerasAsElements,
                                   this.selectedSetting);
            SDStateTracker.SDState stateBefore =
                SDStateTracker.
                CaptureState(this.settings,
                             this.settingsItems,
                             _existingCameras,
                             _existingCamerasAsElements);

            // These two fields mirror the selection only for the length of the operation and are
            // set to null after the refresh steps. ResetSelection does not clear them, so after an
            // exception they keep these values.
            this.selectedItem =
                this.selectedSetting;
            this.linkedElement =
                this.selectedCamera;

            try
            {
                // CaptureResult carries the form in and a flag out. Result starts false, so the
                // apply counts as failed unless CaptureResult2 sets it to true.
                CaptureResult capture = new CaptureResult();
                capture.Form = this;
                capture.Result = false;

                tracker.Measure("SDS_ApplyTransaction",
                                capture.CaptureResult2);

                // On failure the timing summary is written here, because this return skips the
                // LogSummary call at the end of the method; the finally block still resets the
                // selection.
                if (!capture.Result)
                {
                    tracker.LogSummary();
                    return;
                }

                tracker.Measure("SDS_FetchAndRefreshCameras",
                                this.RunPendingRefresh2);

                tracker.Measure("SDS_RefreshChangedRows",
                                () =>
                {
                    this.RunDeferredRefresh();
                });

                this.selectedItem = null;
                this.linkedElement = null;

                // BeginInvoke queues RestoreWindow to run later on the form's UI thread instead of
                // running it inside this call.
                if (this.pendingRefresh)
                {
                    this.BeginInvoke(new Action(this.RestoreWindow));
                }

                // The after-state is logged only on the success path. A failed apply or an
                // exception leaves the before entry without a matching after entry.
                SDStateTracker.
                    LogAfterOperation(
                        operationId,
                        "ImmediateApply_Start",
                        this.settings,
                        this.settingsItems,
                        _existingCameras,
                        _existingCamerasAsElements,
                        stateBefore,
                        this.selectedSetting);
            }
            catch
            {
            }
            finally
            {
                // The selection is cleared on every path out of the try, so the next apply needs a
                // fresh camera and setting.
                this.ResetSelection();
            }

            tracker.LogSummary();
        }


        /// <summary>
        /// Returns true only when both a camera and a setting are selected. For example, a camera
        /// with no setting gives false.
        /// </summary>
        private bool HasSelection(
            )
        {
            bool hasCamera =
                this.selectedCamera != null;
            bool result;

            if (hasCamera)
            {
                result =
                    this.selectedSetting != null;
            }
            else
            {
                result =
                    false;
            }

            return result;
        }


        /// <summary>
        /// Returns true only when the transaction commits and the SettingsLoader.bja call after it
        /// completes. selectedSetting must be non-null, because its Name is read both in the log
        /// and in the error message.
        /// </summary>
        private bool CommitSelectedItem(
            )
        {
            using (Transaction transaction =
                       new Transaction(this.uiDocument.Document,
                                       "Apply Site Designer Settings"))
            {
                try
                {
                    transaction.Start();

                    // The order matters: other items bound to this camera are detached first, then
                    // the selected item is bound. Afterwards the selected item is the only
                    // remaining item that carries this camera's id.
                    this.SyncLinkedItems();
                    this.BindSelectedItem();

                    transaction.Commit();

                    // This call runs after Commit. If it throws, the catch below finds the
                    // transaction no longer Started and leaves the committed changes in place.
                    SettingsLoader.bja(this.uiDocument, this.settings);

                    this.logger.Info(
                        "Applied settings \"" + this.selectedSetting.Name + "\" to the selected camera.");

                    return true;
                }
                catch (Exception exception)
                {
                    // Before the commit, the rollback undoes both the unlinking and the new
                    // binding; after it (the settings write failed) the transaction stays
                    // committed. The user sees the message, and the method returns false.
                    if (transaction.GetStatus() == TransactionStatus.Started)
                        transaction.RollBack();

                    this.logger.Error(
                        "Failed to apply settings \"" + this.selectedSetting.Name + "\": " + exception.Message,
                        exception);

                    XtraMessageBox.Show(
                        "Failed to apply the settings: " + exception.Message,
                        "Site Designer Settings",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return false;
                }
            }
        }


        /// <summary>
        /// Collects items whose ElementId equals the selected camera's id value, excluding the
        /// selected item by reference. Items whose linkedId starts with "SD_" are removed
        /// completely; the others only lose their element binding. Example: with camera id 1234
        /// bound to the selected item, to an item with linkedId "SD_a" and to one with "X1", the
        /// second is removed, the third's ElementId becomes null, and the selected item is left as
        /// is.
        /// </summary>
        private void SyncLinkedItems(
            )
        {
            SettingsItem[] linkedItems =
                ((IEnumerable<SettingsItem>)this.settings.Settings.items.All)
                .Where(item =>
                    item.ElementId == ElementIdExtension.GetValue(this.selectedCamera.Id) &&
                    !ReferenceEquals(item, this.selectedSetting.SettingsItem))
                .ToArray();

            // If no other item is bound to the camera, nothing is logged and nothing changes.
            if (linkedItems.Length == 0)
            {
                return;
            }

            this.logger.Info(
                $"Found {linkedItems.Length} other settings item(s) linked to camera element {this.selectedCamera.Id}, unlinking them.");

            foreach (SettingsItem linkedItem in linkedItems)
            {
                bool isLinked =
                    linkedItem.linkedId != null &&
                    linkedItem.linkedId.StartsWith("SD_");

                if (isLinked)
                {
                    this.RemoveLinkedItem(linkedItem);
                }
                else
                {
                    this.ClearElementBinding(linkedItem);
                }
            }
        }


        /// <summary>
        /// Detaches a linked item: the SettingsLoader.biy call, then removal from the settings
        /// list, then removal of its row wrapper from settingsItems, matched through the comparer.
        /// </summary>
        private void RemoveLinkedItem(
            SettingsItem item)
        {
            SettingsItemComparer comparer = new SettingsItemComparer();
            comparer.ExpectedSettingsItem = item;

            // Passes the selected camera's id with null as the last argument. BindSelectedItem
            // passes the selected setting's LinkedId in the same position.
            SettingsLoader.biy(this.uiDocument.Document,
                               this.schema,
                               this.selectedCamera.Id,
                               null);

            this.settings.Settings.items.Remove(comparer.ExpectedSettingsItem);

            SiteDesignerSettingsItem match =
                this.settingsItems.FirstOrDefault(comparer.MatchesSettingsItem);

            // A row wrapper is removed only if one matches. An item with no row still leaves the
            // settings list.
            if (match != null)
            {
                this.settingsItems.Remove(match);
            }
        }


        /// <summary>
        /// The item stays in the settings list and only loses its element id, so SyncLinkedItems no
        /// longer matches it against this camera.
        /// </summary>
        private void ClearElementBinding(
            SettingsItem item)
        {
            item.ElementId = null;
        }


        /// <summary>
        /// Called inside CommitSelectedItem's transaction. It stores the camera id value in the
        /// item's ElementId, the same value SyncLinkedItems compares against.
        /// </summary>
        private void BindSelectedItem(
            )
        {
            SettingsLoader.biy(this.uiDocument.Document,
                               this.schema,
                               this.selectedCamera.Id,
                               this.selectedSetting.LinkedId);

            this.selectedSetting.SettingsItem.ElementId =
                ElementIdExtension.GetValue(this.selectedCamera.Id);
        }


        /// <summary>
        /// Writes the selected setting's parameters onto the selected camera through
        /// CameraInstancePlacer in its own transaction on this.document. Any exception rolls the
        /// transaction back without logging or a message.
        /// </summary>
        private void SaveElementBinding(
            )
        {
            using (Transaction transaction =
                       new Transaction(this.document,
                                       "Apply Camera Parameters"))
            {
                try
                {
                    transaction.Start();

                    CameraInstancePlacer.ApplyItemParameters(
                        this.selectedCamera,
                        this.selectedSetting.SettingsItem,
                        this.settings);

                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.RollBack();
                }
            }
        }


        /// <summary>
        /// Only forwards to RefreshChangedRows. ApplyChanges times it as its own step.
        /// </summary>
        private void RunDeferredRefresh(
            )
        {
            this.RefreshChangedRows();
        }


        /// <summary>
        /// Clears only the camera, the setting and the refresh flag. selectedItem, linkedElement
        /// and currentProduct are left as they are.
        /// </summary>
        private void ResetSelection(
            )
        {
            this.selectedCamera = null;
            this.selectedSetting = null;
            this.pendingRefresh = false;
        }


        /// <summary>
        /// Returns true when any log message contains either known failure phrase, ignoring case. A
        /// null log or a null list gives false, and null messages are skipped. For example, "End Of
        /// Travel reached" matches.
        /// </summary>
        private bool HasFailureMessages(
            ImportExportLog log)
        {
            bool isEmpty =
                log == null ||
                log.logItems == null;
            bool result;

            if (isEmpty)
            {
                result =
                    false;
            }
            else
            {
                result =
                    log.logItems.Any(item =>
                        (item.message != null &&
                         item.message.IndexOf("lense retraction",
                                              StringComparison.OrdinalIgnoreCase) >= 0) ||
                        (item.message != null &&
                         item.message.IndexOf("end of travel",
                                              StringComparison.OrdinalIgnoreCase) >= 0));
            }

            return
                result;
        }


        /// <summary>
        /// Builds one message: a header with the camera and product text, an Errors section and a
        /// Warnings section (each only when it has entries), then fixed lists of causes and
        /// remedies. If building the message throws, a shorter message with only the camera text is
        /// shown instead.
        /// </summary>
        private void ShowImportLog(
            ImportExportLog2 log)
        {
            if (log == null)
            {
                return;
            }

            try
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine(
                    $"Site Integration failed for camera \"{log.GetFirstText()}\" with product \"{log.GetSecondText()}\".");

                // Errors and warnings are each chosen by the DelegateCache predicates from a
                // separate GetEntries call.
                List<SDImportExportLogItem> errors =
                    log.GetEntries()
                       .Where(DelegateCache.Instance.IsErrorItem)
                       .ToList();

                List<SDImportExportLogItem> warnings =
                    log.GetEntries()
                       .Where(DelegateCache.Instance.IsWarningItem)
                       .ToList();

                if (errors.Count > 0)
                {
                    message.AppendLine("Errors:");

                    foreach (SDImportExportLogItem error in errors)
                    {
                        message.AppendLine($"  - {error.message}");
                    }

                    message.AppendLine();
                }

                if (warnings.Count > 0)
                {
                    message.AppendLine("Warnings:");

                    foreach (SDImportExportLogItem warning in warnings)
                    {
                        message.AppendLine($"  - {warning.message}");
                    }

                    message.AppendLine();
                }

                message.AppendLine("Possible causes:");
                message.AppendLine("  - The product is not available in the product library.");
                message.AppendLine("  - The camera family could not be loaded.");
                message.AppendLine("  - The camera element was modified or deleted.");
                message.AppendLine("  - The settings item contains invalid values.");
                message.AppendLine();
                message.AppendLine("What you can do:");
                message.AppendLine("  - Check the import log for details.");
                message.AppendLine("  - Verify the camera element in the model.");
                message.AppendLine("  - Try the operation again.");

                XtraMessageBox.Show(
                    message.ToString(),
                    "Site Integration",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                XtraMessageBox.Show(
                    "Site Integration failed for camera \"" + log.GetFirstText() + "\". See the log for details.",
                    "Site Integration",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Returns without doing anything if there is no current product or no selected setting.
        /// The controller object is created before these checks.
        /// </summary>
        private void ImportSelectedProduct(
            )
        {
            WaitFormController controller = new WaitFormController();
            controller.Form = this;

            if (this.currentProduct == null)
            {
                return;
            }

            if (this.selectedSetting == null)
            {
                return;
            }

            PerformanceTracker tracker =
                new PerformanceTracker("SDS_ImportProduct");
            int operationId =
                SDStateTracker.
                LogBeforeOperation("ImportProduct_Start",
                                   this.settings,
                                   this.settingsItems,
                                   _existingCameras,
                                   _existingCamerasAsElements,
                                   this.selectedSetting);
            SDStateTracker.SDState stateBefore =
                SDStateTracker.
                CaptureState(this.settings,
                             this.settingsItems,
                             _existingCameras,
                             _existingCamerasAsElements);

            // A fresh log collects the entries for this import only, and the counts below read
            // from it. WasMinimized starts false, and the finally block restores the window only
            // if it has been set to true by then.
            controller.ProgressInfo = new ImportExportLog();
            controller.PreviousWindowState = this.WindowState;
            controller.WasMinimized = false;
            controller.Cancelled = false;

            this.selectedItem = this.selectedSetting;

            this.logger.Info(
                $"Importing product for settings \"{this.selectedSetting.Name}\": {this.currentProduct.Name} (id {this.currentProduct.Id})");

            this.logger.Debug(
                $"Selected camera: {this.selectedCameraName}, element id: {this.selectedSetting.SettingsItem.ElementId}");

            try
            {
                tracker.Measure("SDS_ShowWaitForm", controller.ShowWaitForm);
                tracker.Measure("SDS_MinimizeForm", controller.MinimizeForm);

                // pendingRefresh is raised and the cache manager is detached for the run. The
                // manager is attached again after RefreshForm.
                this.pendingRefresh = true;
                this.cacheManager.Detach();

                tracker.Measure("SDS_RunImport", controller.RunOperation);
                tracker.Measure("SDS_CloseWaitForm", DelegateCache.Instance.CloseSplash);

                // Errors and warnings are counted by itemType, and info entries by the
                // DelegateCache predicate.
                int errorCount =
                    controller.ProgressInfo.logItems.Count(item =>
                        item.itemType == SDImportExportLogItemType.Error);

                int warningCount =
                    controller.ProgressInfo.logItems.Count(item =>
                        item.itemType == SDImportExportLogItemType.Warning);

                int infoCount =
                    controller.ProgressInfo.logItems.Count(DelegateCache.Instance.IsInfoItem);

                this.logger.Debug(
                    $"Import log: {errorCount} error(s), {warningCount} warning(s), {infoCount} info message(s)");

                // A successful placement is detected only by the settings item having an ElementId
                // after the import.
                bool hasElement =
                    this.selectedSetting.SettingsItem.ElementId.HasValue;

                if (hasElement)
                {
                    this.logger.Info(
                        $"Camera \"{this.selectedSetting.Name}\" was placed with element id {this.selectedSetting.SettingsItem.ElementId}");
                }

                // With no element, a run that was neither cancelled nor stopped by a known failure
                // phrase keeps the collected entries in an ImportExportLog2 in stateHelper. A
                // cancelled run, or one with a known failure, is only logged. For example, no
                // element and a "lense retraction" message takes the info branch.
                if (!hasElement &&
                    !controller.Cancelled &&
                    !this.HasFailureMessages(controller.ProgressInfo))
                {
                    this.logger.Warning(
                        $"Import for \"{this.selectedSetting.Name}\" produced no element ({errorCount} error(s), {warningCount} warning(s)).");

                    ImportExportLog2 importLog = new ImportExportLog2();
                    importLog.SetFirstText(this.selectedSetting.Name);
                    importLog.SetSecondText(this.currentProduct.Name);
                    importLog.SetEntries(controller.ProgressInfo.logItems.ToList());

                    // The failure log is stored in stateHelper and is not shown here.
                    this.stateHelper = importLog;
                }
                else if (!hasElement)
                {
                    this.logger.Info("Import was cancelled or ended with a known failure.");
                }

                tracker.Measure("SDS_RefreshForm", controller.RefreshForm);

                this.cacheManager.Attach(this.uiDocument.Application, this.document);
            }
            finally
            {
                // This cleanup runs even when the import throws. The after-state logging and the
                // summary below run only when it does not throw.
                if (controller.WasMinimized)
                {
                    tracker.Measure("SDS_RestoreWindow", controller.QueueRestore);
                }

                this.pendingRefresh = false;
                this.currentProduct = null;
                this.selectedSetting = null;
                this.selectedItem = null;
            }

            // null is passed as the selected setting because the finally block has already cleared
            // it.
            SDStateTracker.
                LogAfterOperation(
                    operationId,
                    "ImportProduct_Start",
                    this.settings,
                    this.settingsItems,
                    _existingCameras,
                    _existingCamerasAsElements,
                    stateBefore,
                    null);

            tracker.LogSummary();
        }


        /// <summary>
        /// Casts ExceptionObject to Exception, then writes the message to the console and to the
        /// log4net logger of the declaring type. A null message is logged as an empty string.
        /// </summary>
        private static void OnUnhandledException(
            object sender,
            UnhandledExceptionEventArgs e)
        {
            Exception exception = (Exception)e.ExceptionObject;

            Console.WriteLine("Unhandled exception: " + exception.Message);

            ILog log =
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            log.Error(exception.Message ?? string.Empty);
        }


        /// <summary>
        /// An element counts as hidden if it is hidden itself, or if its category or any parent
        /// category is not visible in the view. The loop stops at the first hidden category or when
        /// there is no parent. For example, a visible element whose parent category is switched off
        /// gives true.
        /// </summary>
        private static bool IsElementHiddenInView(
            Element element,
            View view)
        {
            bool hidden = element.IsHidden(view);

            if (!hidden)
            {
                Category category = element.Category;

                while (category != null && !hidden)
                {
                    hidden = !category.get_Visible(view);
                    category = category.Parent;
                }
            }

            return hidden;
        }
    }
}
