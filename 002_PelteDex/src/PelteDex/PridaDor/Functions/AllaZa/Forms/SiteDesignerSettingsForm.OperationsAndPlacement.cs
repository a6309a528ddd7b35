/*
 * Binds a Revit element to a settings item, places a product camera, and reports import results
 * for the site designer settings form. Each operation reads the selection held in
 * _selectedElement, _selectedItem and _pendingProduct, and clears it when done.
 * RunTrackedOperation records a state snapshot through SDStateTracker, lets a FlagComputer decide
 * whether to go on, then saves and refreshes the rows. CommitItemTransaction frees the element
 * from other items and binds it inside one Revit transaction. PlaceProductCamera minimizes the
 * form, runs a PlacementContext sync, and keeps an ImportExportLog in activeHandler when the sync
 * ends without a bound element and without error entries.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public partial class SiteDesignerSettingsForm : RibbonForm
{
    /// <summary>
    /// Does nothing unless isInitialized is set. The flag is cleared in finally, so a load that
    /// throws is logged and not retried on the next call.
    /// </summary>
    private void RunPendingRefresh()
    {
        if (!isInitialized)
            return;
        try
        {
            LoadSettingsFromFile();
        }
        catch (Exception ex)
        {
            logger.Error(StringTable.bwk(-1962663010) + ex.Message, ex);
        }
        finally
        {
            isInitialized = false;
        }
    }

    /// <summary>
    /// Removes the pending itemToDelete at most once, because the field is nulled in finally even
    /// when RemoveSettingsItem throws.
    /// </summary>
    private void ApplyPendingItem()
    {
        if (itemToDelete == null)
            return;

        try
        {
            RemoveSettingsItem(itemToDelete);
        }
        catch (Exception ex)
        {
            logger.Error(StringTable.bwk(-1962660786) + ex.Message, ex);
        }
        finally
        {
            itemToDelete = null;
        }
    }

    private void RunTrackedOperation()
    {
        if (!HasCameraAndItem())
            return;

        PerformanceTracker val = new PerformanceTracker(StringTable.bwk(-1962660806));
        int logId = SDStateTracker.LogBeforeOperation(StringTable.bwk(-1962660845),
            settings, settingsItems, _existingCameras,
            _existingCamerasAsElements, _selectedItem);
        // The snapshot is taken before any work runs and serves as the baseline that
        // LogAfterOperation compares against.
        SDStateTracker.SDState afterState =
            SDStateTracker.CaptureState(settings, settingsItems,
                _existingCameras, _existingCamerasAsElements);

        // These are cleared only on the success path, so after the early return or an exception
        // currentItem and currentElement keep their values.
        currentItem = _selectedItem;
        currentElement = _selectedElement;
        try
        {
            try
            {
                FlagComputer flagComputer = new FlagComputer();
                flagComputer.Owner = this;
                flagComputer.Flag = false;
                // FlagComputer is the gate for the operation: if Flag stays false, the summary is
                // logged here and the method returns. The outer finally still clears the
                // selection.
                val.Measure(StringTable.bwk(-1962660620), new Action(flagComputer.ComputeFlag));
                if (!flagComputer.Flag)
                {
                    val.LogSummary();
                    return;
                }

                val.Measure(StringTable.bwk(-1962660701), new Action(SaveSettings2));
                val.Measure(StringTable.bwk(-1962660705), delegate
                {
                    RefreshAfterOperation();
                });

                currentItem = null;
                currentElement = null;
                // BeginInvoke queues RestoreWindow on the form's message loop, so it runs after
                // this method has returned.
                if (_windowStateChanged)
                    BeginInvoke(new Action(RestoreWindow));
                SDStateTracker.LogAfterOperation(logId, StringTable.bwk(-1962660845), settings,
                    settingsItems, _existingCameras,
                    _existingCamerasAsElements, afterState, _selectedItem);
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user and not rethrown, so LogAfterOperation is
                // skipped on this path, while the summary below is still logged.
                logger.Error("Operation failed: " + ex.Message, ex);
                XtraMessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        finally
        {
            // Runs on every exit path, including the early return when the flag is false.
            ClearPendingState();
        }
        val.LogSummary();
    }

    /// <summary>
    /// True only when both an element and an item are selected. The element is compared as object
    /// so that any overloaded equality operator is not used.
    /// </summary>
    private bool HasCameraAndItem()
    {
        if ((object)_selectedElement == null)
        {
            return false;
        }

        if (_selectedItem == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Frees the element from other items before binding it to the selected one, so each element
    /// ends up linked to one item. Settings are stored only after Commit succeeds; on a failure
    /// before Commit the model changes are rolled back, and on any failure the user is shown the
    /// error.
    /// </summary>
    private bool CommitItemTransaction()
    {
        Transaction val = new Transaction(uiDocument.Document, StringTable.bwk(-1962660485));

        try
        {
            val.Start();
            UpdateLinkedItems();
            BindItemToElement();
            val.Commit();
            // Settings are stored outside the transaction. If this call or the logging throws, the
            // model changes stay committed but the method returns false.
            SiteDesignerHelpers.StoreSettings(uiDocument, settings);
            logger.Info(StringTable.bwk(-1962660519) + _selectedItem.Name + StringTable.bwk(-1962648497));
            return true;
        }
        catch (Exception arg)
        {
            // The status check skips RollBack once Commit has run, because only a transaction that
            // is still started can be rolled back.
            if (val.GetStatus() == TransactionStatus.Started)
                val.RollBack();
            logger.Error(StringTable.bwk(-1962660595) + _selectedItem.Name + StringTable.bwk(-1962657147) + arg.Message, arg);
            XtraMessageBox.Show(StringTable.bwk(-1962660376) + arg.Message, StringTable.bwk(-1962660388),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        finally
        {
            ((IDisposable)val)?.Dispose();
        }
    }

    private void UpdateLinkedItems()
    {
        // Collects every other item that points at the selected element's id. The selected item's
        // own SettingsItem is excluded by reference. ToArray takes a copy first, because
        // RemoveLinkedItem removes entries from the same collection during the loop.
        SettingsItem[] linkedItems = ((IEnumerable<SettingsItem>)settings.Settings.items.All)
            .Where(a => a.ElementId == _selectedElement.Id.GetValue() && !ReferenceEquals(a, _selectedItem.SettingsItem))
            .ToArray();
        if (linkedItems.Length == 0)
            return;

        logger.Info(StringTable.bwk(-1962660448) + linkedItems.Length + StringTable.bwk(-1962660429) +
                    _selectedElement.Id + StringTable.bwk(-1962660245));
        foreach (SettingsItem item in linkedItems)
        {
            // Items whose linkedId starts with the given prefix are deleted outright. Any other
            // item, including one with a null linkedId, is kept and only unlinked.
            if (item.linkedId != null && item.linkedId.StartsWith(StringTable.bwk(-1962647815)))
                RemoveLinkedItem(item);
            else
                ClearItemElementId(item);
        }
    }

    private void RemoveLinkedItem(SettingsItem item)
    {
        RemovalContext context = new RemovalContext();
        context.Target = item;
        // Passing null clears the item info stored on the selected element. BindItemToElement
        // writes the new LinkedId later in the same transaction.
        SiteDesignerHelpers.SaveCameraItemInfo(uiDocument.Document, schema, _selectedElement.Id, null);
        settings.Settings.items.Remove(context.Target);
        // Looks up the UI row that wraps the removed SettingsItem. If no row matches, only the
        // settings list changes.
        SiteDesignerSettingsItem val2 = settingsItems.FirstOrDefault(context.MatchesTarget);
        if (val2 != null)
        {
            settingsItems.Remove(val2);
        }
    }

    private void ClearItemElementId(SettingsItem item)
    {
        item.ElementId = null;
    }

    private void BindItemToElement()
    {
        // Writes the link in both directions: the item's LinkedId is stored on the element, and
        // the element's id is stored on the item.
        SiteDesignerHelpers.SaveCameraItemInfo(uiDocument.Document, schema, _selectedElement.Id, _selectedItem.LinkedId);
        _selectedItem.SettingsItem.ElementId = _selectedElement.Id.GetValue();
    }

    private void SaveItemBinding()
    {
        // Applies the item's settings to the element in its own transaction. A failure is rolled
        // back and neither logged nor shown.
        Transaction val = new Transaction(document, StringTable.bwk(-1962660235));
        try
        {
            try
            {
                val.Start();
                CameraFamilyFactory.ApplySettingsItem(_selectedElement, _selectedItem.SettingsItem, settings);
                val.Commit();
            }
            catch (Exception)
            {
                val.RollBack();
            }
        }
        finally
        {
            ((IDisposable)val)?.Dispose();
        }
    }

    private void RefreshAfterOperation()
    {
        RefreshRowsAfterChange();
    }

    /// <summary>
    /// Leaves currentItem, currentElement and _pendingProduct untouched.
    /// </summary>
    private void ClearPendingState()
    {
        _selectedElement = null;
        _selectedItem = null;
        _windowStateChanged = false;
    }

    /// <summary>
    /// Returns false for a null log or null entries, and otherwise true when any entry passes the
    /// cached message filter.
    /// </summary>
    private bool HasErrorLogs(ImportExportLog2 log)
    {
        if (log == null || log.Entries == null)
            return false;

        return log.Entries.Any(DelegateCache.Instance.MessageMatchesFilter);
    }

    /// <summary>
    /// Builds one message: a header with the log path and export folder, an errors section and a
    /// warnings section (each only when it has entries), then fixed guidance lines. If building it
    /// throws, a shorter message with only the log path is shown instead.
    /// </summary>
    private void ShowImportLog(ImportExportLog log)
    {
        if (log == null)
            return;

        try
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(StringTable.bwk(-1962660293) + log.GetLogPath() + StringTable.bwk(-1962660349) +
                          log.GetExportFolder() + StringTable.bwk(-1962660327));
            List<SDImportExportLogItem> errors = log.GetItems()
                .Where(x => x.itemType == SDImportExportLogItemType.Error).ToList();
            List<SDImportExportLogItem> warnings = log.GetItems()
                .Where(x => x.itemType == SDImportExportLogItemType.Warning).ToList();
            if (errors.Count > 0)
            {
                sb.AppendLine(StringTable.bwk(-1962660336));
                foreach (SDImportExportLogItem error in errors)
                {
                    sb.AppendLine(StringTable.bwk(-1962654278) + error.message);
                }
                sb.AppendLine();
            }

            if (warnings.Count > 0)
            {
                sb.AppendLine(StringTable.bwk(-1962660126));
                foreach (SDImportExportLogItem warning in warnings)
                {
                    sb.AppendLine(StringTable.bwk(-1962654278) + warning.message);
                }
                sb.AppendLine();
            }

            sb.AppendLine(StringTable.bwk(-1962660110));
            sb.AppendLine(StringTable.bwk(-1962660136));
            sb.AppendLine(StringTable.bwk(-1962660194));
            sb.AppendLine(StringTable.bwk(-1962660007));
            sb.AppendLine(StringTable.bwk(-1962660074));
            sb.AppendLine();
            sb.AppendLine(StringTable.bwk(-1962659883));
            sb.AppendLine(StringTable.bwk(-1962659908));
            sb.AppendLine(StringTable.bwk(-1962661782));
            sb.AppendLine(StringTable.bwk(-1962661855));
            XtraMessageBox.Show(sb.ToString(), StringTable.bwk(-1962661660), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch (Exception)
        {
            XtraMessageBox.Show(StringTable.bwk(-1962660293) + log.GetLogPath() + StringTable.bwk(-1962661683),
                StringTable.bwk(-1962661660), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void PlaceProductCamera()
    {
        // The context is created before the guard, and nothing happens unless both a pending
        // product and a selected item are set.
        PlacementContext context = new PlacementContext();
        context.Owner = this;
        if ((object)_pendingProduct == null || _selectedItem == null)
            return;

        PerformanceTracker val = new PerformanceTracker(StringTable.bwk(-1962661706));
        int logId = SDStateTracker.LogBeforeOperation(StringTable.bwk(-1962661526),
            settings, settingsItems, _existingCameras,
            _existingCamerasAsElements, _selectedItem);
        SDStateTracker.SDState stateBefore =
            SDStateTracker.CaptureState(settings, settingsItems,
                _existingCameras, _existingCamerasAsElements);
        // ProgressState collects the entries produced during RunSync. PreviousState keeps the
        // window state so the form can be restored afterwards.
        context.ProgressState = new ImportExportLog2();
        context.PreviousState = WindowState;
        context.WasMinimized = false;
        context.WasCancelled = false;
        currentItem = _selectedItem;
        logger.Info(StringTable.bwk(-1962661515) + _selectedItem.Name + StringTable.bwk(-1962661592) +
                    _pendingProduct.Name + StringTable.bwk(-1962661572) + _pendingProduct.Id +
                    StringTable.bwk(-1962651270));
        logger.Debug(StringTable.bwk(-1962661630) + _logName + StringTable.bwk(-1962661382) +
                     _selectedItem.SettingsItem.ElementId);
        try
        {
            val.Measure(StringTable.bwk(-1962661435), new Action(context.ShowWaitForm));
            val.Measure(StringTable.bwk(-1962661460), new Action(context.MinimizeWindow));
            _windowStateChanged = true;
            // The element provider stays shut down during the sync. It is initialized again below
            // only when nothing throws, so after an exception it remains shut down.
            elementProvider.Shutdown();
            val.Measure(StringTable.bwk(-1962661450), new Action(context.RunSync));
            val.Measure(StringTable.bwk(-1962661258), delegate
            {
                SplashScreenManager.CloseForm(false);
            });

            // Errors and info entries are counted through cached predicates, and warnings through
            // an inline type check. These counts are used only for logging.
            int errorCount = context.ProgressState.Entries.Count(DelegateCache.Instance.HasErrorType);
            int warningCount = context.ProgressState.Entries
                .Count(x => x.itemType == SDImportExportLogItemType.Warning);
            int infoCount = context.ProgressState.Entries.Count(DelegateCache.Instance.IsInfoLogItem);
            logger.Debug(StringTable.bwk(-1962661284) + errorCount + StringTable.bwk(-1962661323) +
                         warningCount + StringTable.bwk(-1962661350) + infoCount);

            bool hasElementId = _selectedItem.SettingsItem.ElementId.HasValue;
            if (hasElementId)
            {
                logger.Info(StringTable.bwk(-1962661141) + _selectedItem.Name + StringTable.bwk(-1962661169) +
                            _selectedItem.SettingsItem.ElementId);
            }

            // The log is kept only when no element id was set, the sync was not cancelled, and no
            // entry passes the error filter. For example, a run with 0 errors, 2 warnings and no
            // element id stores an ImportExportLog in activeHandler, named after the item and the
            // product. A missing id after a cancel or with error entries only logs an info line.
            if (!hasElementId && !context.WasCancelled && !HasErrorLogs(context.ProgressState))
            {
                logger.Warning(StringTable.bwk(-1962661166) + _selectedItem.Name + StringTable.bwk(-1962661200) +
                               errorCount + StringTable.bwk(-1962661235) + warningCount +
                               StringTable.bwk(-1962661229));
                ImportExportLog importLog = new ImportExportLog();
                importLog.SetLogPath(_selectedItem.Name);
                importLog.SetExportFolder(_pendingProduct.Name);
                importLog.SetItems(context.ProgressState.Entries.ToList());
                activeHandler = importLog;
            }
            else if (!hasElementId)
            {
                logger.Info(StringTable.bwk(-1962661023));
            }

            val.Measure(StringTable.bwk(-1962661054), new Action(context.RefreshForm));
            elementProvider.Initialize(uiDocument.Application, document);
        }
        finally
        {
            // The window is restored only when the context reports that it actually minimized the
            // form. All selection fields are then cleared whatever the outcome.
            if (context.WasMinimized)
                val.Measure(StringTable.bwk(-1962661083), new Action(context.QueueRestore));
            _windowStateChanged = false;
            _pendingProduct = null;
            _selectedItem = null;
            currentItem = null;
        }

        // The selected item is passed as null because _selectedItem was already cleared above. No
        // catch exists here, so an exception skips this log and propagates to the caller.
        SDStateTracker.LogAfterOperation(logId, StringTable.bwk(-1962661526), settings,
            settingsItems, _existingCameras,
            _existingCamerasAsElements, stateBefore, null);
        val.LogSummary();
    }

    /// <summary>
    /// Writes the exception message to the console and to a logger named after the declaring type.
    /// A null message is logged as an empty string.
    /// </summary>
    private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Console.WriteLine("Unhandled Exception: " + ((Exception)e.ExceptionObject).Message);

        ILog val = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        val.Error((object)(((Exception)e.ExceptionObject).Message ?? string.Empty));
    }

    /// <summary>
    /// Treats the element as hidden when it is hidden itself, or when its category or any ancestor
    /// category is not visible in the view. The loop walks up through Parent and stops at the first
    /// invisible category. For example, a visible element in a visible category whose parent
    /// category is hidden returns true.
    /// </summary>
    private static bool IsElementHiddenInView(Element element, View view)
    {
        bool flag = element.IsHidden(view);
        if (!flag)
        {
            Category val = element.Category;
            while (val != null && !flag)
            {
                flag = !val.get_Visible(view);
                val = val.Parent;
            }
        }

        bool result = flag;
        return result;
    }
}
