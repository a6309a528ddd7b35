/*
 * Runs a family placement for the selected item, finds a Revit view in which an element is shown,
 * imports settings from a file, loads icons and builds the tile view's columns for the
 * SiteDesigner form. RunOperation calls CloseForm, then hands the selection to elementProvider for
 * category selection, the after-script and tracking, and takes a state snapshot through
 * SDStateTracker before and after. Its finally block clears the selection fields, so a later call
 * starts with nothing selected. ImportSettings loads a file, imports shared parameters, then saves
 * and reloads settings while a wait form shows progress, and puts the previous settings back if
 * any step throws. LoadSvgImages fills the svgImages dictionary, and CreateGridColumns adds
 * hidden, read-only columns to tileView.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Classes.Telemetry;
using PelteDex.PridaDor.Functions.AllaZa.EventHandlers;
using PelteDex.PridaDor.Functions.SVG;
using PelteDex.RenraBex.RenraBex.Core.Telemetry;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.CommonFunctions;
using RenraBex.ProductBrowser;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraSplashScreen;
using log4net;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        /// <summary>
        /// Place revit family to revit document.
        /// </summary>
        private void RunOperation()
        {
            // Both selectedProduct and selectedItem must be set; if either is null the method
            // returns before any tracking, logging or change to the form.
            if (selectedProduct == null)
                return;

            if (selectedItem == null)
                return;

            var performanceTracker = new PerformanceTracker("FamilyPlacement");

            // initialState and stateBeforePlacement are both passed to LogAfterOperation at the
            // end, so the state after placement can be compared with the state before it.
            var initialState = SDStateTracker.LogBeforeOperation("family-placement",
                designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements, selectedItem);

            var stateBeforePlacement = SDStateTracker.CaptureState(designerSettings, settingsItems,
                _existingCameras, _existingCamerasAsElements);

            // status is a new logger created here; the three counts below are read from its
            // LogItems.
            var status = new ImportExportLogger();
            var isSettingSelected = false;
            var isStatusBarActive = false;

            var originalWindowState = this.WindowState;

            // previousItem holds the item only while the placement runs; the finally block sets it
            // back to null.
            previousItem = selectedItem; // Store in the class level variable

            logger.Info($"[selectItem] selected: {selectedItem.Name} - {selectedProduct.Name} ({selectedProduct.Id})");
            logger.Debug($"[SelectItem] Family {currentScenario} - Id {selectedItem.SettingsItem.ElementId}");

            try
            {
                // Each Measure call times one named step for the summary logged at the end. The
                // steps run in this order: CloseForm, status bar subscription, schema search, then
                // closing the splash screen. isStatusBarActive receives the result of Subscribe,
                // so the finally block knows whether Cancel is needed.
                performanceTracker.Measure("FormClose", () => CloseForm());
                performanceTracker.Measure("StatusBarSubscribe", () => isStatusBarActive = elementProvider.Subscribe());
                // pendingRefresh stays true while the placement steps run and is reset to false in
                // finally, even if a step throws.
                pendingRefresh = true;

                // EnsureIdlingSubscribed is called before OnCategorySelectionComplete, which
                // receives the Revit document and the UI application.
                elementProvider.EnsureIdlingSubscribed();
                performanceTracker.Measure("SchemaSearch", () =>
                    elementProvider.OnCategorySelectionComplete(revitDocument, uiDocument.Application));
                performanceTracker.Measure("SplashScreenClose", () => SplashScreenManager.CloseForm(false));

                var debugErrorElementsCount = status.LogItems.Count(i => i.Status == ImportExportLogItemStatus.Error);
                var debugWarningElementsCount = status.LogItems.Count(i => i.Status == ImportExportLogItemStatus.Warning);
                var debugReplacedElementsCount = status.LogItems.Count(i => i.Status == ImportExportLogItemStatus.Replaced);

                logger.Debug($"Errors: {debugErrorElementsCount} Warnings: {debugWarningElementsCount} Replaced: {debugReplacedElementsCount}");

                // An item whose SettingsItem has an ElementId only gets an info line here; the
                // branch below handles an item with no ElementId.
                if (selectedItem.SettingsItem.ElementId.HasValue)
                {
                    logger.Info($"Selected item brought to active for placement: Name: {selectedItem.Name}, Id: {selectedItem.SettingsItem.ElementId}");
                }

                if (!selectedItem.SettingsItem.ElementId.HasValue)
                {
                    // When HasImportErrors returns false, an ImportExportLog is built with the
                    // item name as source, the product name as target and a list copy of the
                    // status entries, and it is stored in designState. Otherwise only an info
                    // message is written.
                    if (!isSettingSelected && !HasImportErrors(status))
                    {
                        logger.Warning(
                            $"Selected element is not placed in Revit and not activated for placement, but no error notification was shown. " +
                            $"Selected item: {selectedItem.Name}, " +
                            $"Errors: {debugErrorElementsCount}, " +
                            $"Warnings: {debugWarningElementsCount}");

                        var operationLog = new ImportExportLog();
                        operationLog.SetSourcePath(selectedItem.Name);
                        operationLog.SetTargetPath(selectedProduct.Name);
                        operationLog.SetEntries(status.LogItems.ToList());
                        designState = operationLog;
                    }
                    else
                    {
                        logger.Info("No family activated for placement, element id missing. NO error form needed.");
                    }
                }

                // The after-script and ProcessTracker run inside the try block, after the
                // ElementId checks, so an exception from either still reaches the finally cleanup.
                performanceTracker.Measure("AfterScript", () => elementProvider.RunSiteDesignerAfterScriptForFamilyPlacement(uiDocument, revitDocument));

                elementProvider.ProcessTracker(uiDocument.Application, revitDocument);
            }
            finally
            {
                // Cancel is called only when Subscribe returned true, pairing each successful
                // subscription with one cancel.
                if (isStatusBarActive)
                {
                    performanceTracker.Measure("StatusBarCancel", () => elementProvider.Cancel());
                }

                pendingRefresh = false;
                // With the selection cleared, a further RunOperation call returns at the null
                // checks until a new product and item are set.
                selectedProduct = null;
                selectedItem = null;
                previousItem = null;
            }

            // These two calls come after the try/finally, so they run only when the placement
            // steps finish without an exception. An exception propagates after the finally block
            // and skips them.
            SDStateTracker.LogAfterOperation(initialState, "family-placement",
                designerSettings, settingsItems, _existingCameras, _existingCamerasAsElements, stateBeforePlacement);

            performanceTracker.LogSummary();
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is cast straight to Exception before its message is written to the
            // console and to a log4net logger for the declaring type.
            var exception = (Exception)e.ExceptionObject;

            Console.WriteLine("Unhandled Exception: " + exception.Message);

            var _log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

            _log.Error(exception.Message ?? String.Empty);
        }

        private static bool IsHiddenInView(Element element, View ownerView)
        {
            // IsHidden is checked first. If the element itself is not hidden, its category chain
            // is then walked upward through Parent.
            var isHidden = element.IsHidden(ownerView);

            if (!isHidden)
            {
                var category = element.Category;

                // The loop stops at the top of the chain (null parent) or at the first category
                // not visible in the view. For example, a visible subcategory under a hidden
                // parent category returns true on the second pass.
                while (category != null && !isHidden)
                {
                    isHidden = !category.get_Visible(ownerView);
                    category = category.Parent;
                }
            }

            return isHidden;
        }

        /// <summary>
        /// Try to get most convinient view to use for family creation.
        /// </summary>
        /// <param name="element">Element to find view for.</param>
        /// <returns>Found view.</returns>
        private View? FindViewForElement(Element element)
        {
            // If the element is view specific view, use the view is was created for.
            if (element is FamilyInstance { ViewSpecific: true } familyInstance)
            {
                // A view-specific instance returns its owner view only when the id is valid and
                // refers to a view that is not a template; otherwise the general search below is
                // used.
                if (familyInstance.OwnerViewId is { } ownerViewId &&
                    ownerViewId != ElementId.InvalidElementId &&
                    revitDocument.GetElement(ownerViewId) is View { IsTemplate: false } tmpView)
                {
                    return tmpView;
                }
            }

            // First check if there's a proper bounding box for the element.
            // If not, find a view which returns a non-null bounding box value.
            var boundingBox = element.get_BoundingBox(null);

            if (boundingBox == null)
            {
                // Get all the views in the document
                FilteredElementCollector views = new FilteredElementCollector(revitDocument)
                .OfClass(typeof(View));

                // Views are tried in collector order, and the loop stops at the first non-template
                // view that yields a bounding box.
                foreach (View view in views)
                {
                    // Skip view templates - they aren't able to return bounding box
                    if (!view.IsTemplate)
                    {
                        boundingBox = element.get_BoundingBox(view);

                        if (boundingBox != null)
                        {
                            break;
                        }
                    }
                }
            }

            // views1 is a deferred query; the template filter is applied each time the level
            // lookup and the loop below enumerate it.
            var views1 = new FilteredElementCollector(revitDocument)
                .OfClass(typeof(View))
                .Cast<Autodesk.Revit.DB.View>()
                .Where(x => !x.IsTemplate);

            // For an instance hosted on a Level, the first non-template view whose GenLevel has
            // that level's id is returned before any visibility check.
            if (element is FamilyInstance fi && fi.Host is Level level)
            {
                var levelView = views1.FirstOrDefault(v => v.GenLevel != null && v.GenLevel.Id == level.Id);
                if (levelView != null) return levelView; // Preferred view: user is placing a floor cameras in a host level view.
            }

            // Otherwise the first view in which the element is hidden neither directly nor through
            // its category chain is returned. A view that throws is skipped, and the next one is
            // tried.
            foreach (var view in views1)
            {
                try
                {
                    // Filter out graphically hidden elements (can be met in 2D area views)
                    if (!element.IsHidden(view) && !IsHiddenInView(element, view))
                    {
                        return view;
                    }
                }
                catch
                {
                    // Ignore bounding box is not available exception
                }
            }

            // Return the active view if it's suitable
            if (uiDocument.ActiveView is { IsTemplate: false })
            {
                return uiDocument.ActiveView;
            }

            return new FilteredElementCollector(revitDocument)
                .OfClass(typeof(View))
                .Cast<Autodesk.Revit.DB.View>()
                .Where(pa => pa.IsTemplate == false)
                .FirstOrDefault()
                ?? null;
        }

        private void OnDocumentClosing(object sender, Autodesk.Revit.DB.Events.DocumentClosingEventArgs e)
        {
            // When Revit allows it, the document close is cancelled. The Idling handler is then
            // detached so it no longer fires, and this form is closed.
            if (e.Cancellable)
            {
                e.Cancel();
            }

            // When user closes the document, it should close also the SiteDesigner dialog
            uiDocument.Application.Idling -= Application_Idling;

            Close();
        }

        private void ImportSettings()
        {
            // Because the filter also offers all files, the extension is checked again after the
            // dialog returns.
            var openFileDialog = new OpenFileDialog()
            {
                Filter = "Site Designer Settings Files |*.xml;*.json|All files |*.*",
                Title = "Import Site Designer settings JSON or XML file"
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Nothing happens if the dialog is cancelled or the chosen path does not exist.
                if (File.Exists(openFileDialog.FileName))
                {
                    // Only names ending in .xml or .json, in any letter case, are loaded. Any
                    // other selection returns without changing the settings.
                    if (openFileDialog.FileName.ToLower().EndsWith(".xml") || openFileDialog.FileName.ToLower().EndsWith(".json"))
                    {
                        // previousSettings holds the current field value so the catch block can
                        // restore it.
                        var previousSettings = designerSettings;

                        try
                        {
                            // The field is replaced with the loaded file at once, so every import
                            // step below works on the new settings.
                            designerSettings = SiteDesignerSettings.Load(openFileDialog.FileName);

                            var status = new ImportExportLogger();

                            // Show "Please wait" wait-form with progress reporting (logs are not written to Status Bar until processing has ended)
                            SplashScreenManager.ShowForm(this, typeof(SiteDesignerWaitForm), true, true, false);

                            // The inner finally closes the wait form whether the steps succeed or
                            // throw, so it is already gone before the outer catch shows the error
                            // box.
                            try
                            {
                                // Get progress reporter instance
                                var reporter = new SDProgressReporter();

                                // Listen to progress reporting events and pass progress messages to wait-form
                                reporter.ProgressChanged += (sender, e) =>
                                {
                                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, e.Message);
                                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, e.OverallPercentage);
                                };

                                // Send progress reporter instance to wait-form
                                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, reporter);

                                // Import shared parameters from imported settings
                                SiteDesignerStore.ImportSharedParameters(uiDocument, designerSettings, ref status, reporter);

                                // Preserve current setting
                                var settingsBeforeImport = SiteDesignerStore.GetSettings(uiDocument);

                                // Keep current AEC settings in imported settings
                                designerSettings.AecSettings = settingsBeforeImport?.AecSettings;

                                // Save updated settings
                                SiteDesignerStore.SaveSettings(uiDocument, designerSettings);

                                // Reload updated settings again
                                designerSettings = SiteDesignerStore.ReloadSettings(uiDocument, false, settingsBeforeImport, ref status, reporter);

                                // BindLookUpData runs only after the reload, so the lookups are
                                // bound to the reloaded settings.
                                BindLookUpData();
                            }
                            finally
                            {
                                SplashScreenManager.CloseForm(false);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception from loading, importing, saving or reloading ends here.
                            // The designerSettings field is set back to its value before the import,
                            // and the error is logged and shown to the user.
                            designerSettings = previousSettings;
                            LogManager.GetLogger(typeof(SiteDesignerSettingsForm)).Error("Importing Site Designer settings failed.", ex);
                            MessageBox.Show(this, $"Importing settings failed: {ex.Message}", "Import Site Designer settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void LoadSvgImages()
        {
            // Each of the nine icons is loaded from a relative path under Resources. An icon that
            // loads as null is skipped, so its key is simply absent from svgImages.
            var addNewCategoryButtonCLosedCardSvgImage = SvgImageHelper.LoadSvgFromFile(@"Resources/plus-square.svg");
            if (addNewCategoryButtonCLosedCardSvgImage != null)
            {
                svgImages.Add("ButtonClosedCard", addNewCategoryButtonCLosedCardSvgImage);
            }

            var addNewCategoryButtonOpenCardSvgImage = SvgImageHelper.LoadSvgFromFile(@"Resources/plus-square_opened_card.svg");
            if (addNewCategoryButtonOpenCardSvgImage != null)
            {
                svgImages.Add("ButtonOpenCard", addNewCategoryButtonOpenCardSvgImage);
            }

            var addNewCategoryButtonClosedSearchSvgImage = SvgImageHelper.LoadSvgFromFile(@"Resources/plus-square_closed_search.svg");
            if (addNewCategoryButtonClosedSearchSvgImage != null)
            {
                svgImages.Add("ButtonClosedSearch", addNewCategoryButtonClosedSearchSvgImage);
            }

            var addNewCategoryButtonOpenSearchSvgImage = SvgImageHelper.LoadSvgFromFile(@"Resources/plus-square_open_search.svg");
            if (addNewCategoryButtonOpenSearchSvgImage != null)
            {
                svgImages.Add("ButtonOpenSearch", addNewCategoryButtonOpenSearchSvgImage);
            }

            var addNewFamilyButtonClosedListSvgImage = SvgImageHelper.LoadSvgFromFile(@"Resources/plus-square_closed_list.svg");
            if (addNewFamilyButtonClosedListSvgImage != null)
            {
                svgImages.Add("FamilyButtonClosedList", addNewFamilyButtonClosedListSvgImage);
            }

            var addNewFamilyButtonOpenListSvgImage = SvgImageHelper.LoadSvgFromFile(@"Resources/plus-square_open_list.svg");
            if (addNewFamilyButtonOpenListSvgImage != null)
            {
                svgImages.Add("FamilyButtonOpenList", addNewFamilyButtonOpenListSvgImage);
            }

            // The three toolbar icon keys include the " (16)" suffix exactly as written, and any
            // lookup must use the same string.
            var folderSvgIconSvgImage = SvgImageHelper.LoadSvgFromFile(@"Resources/import_settings.svg");
            if (folderSvgIconSvgImage != null)
            {
                svgImages.Add("FolderSvgIcon (16)", folderSvgIconSvgImage);
            }

            var exportSvgIcon = SvgImageHelper.LoadSvgFromFile(@"Resources/export_settings.svg");
            if (exportSvgIcon != null)
            {
                svgImages.Add("ExportSvgIcon (16)", exportSvgIcon);
            }

            var syncSettingsSvgIcon = SvgImageHelper.LoadSvgFromFile(@"Resources/sync_settings.svg");
            if (syncSettingsSvgIcon != null)
            {
                svgImages.Add("SyncSettingsSvgIcon (16)", syncSettingsSvgIcon);
            }
        }

        private void CreateGridColumns()
        {
            // BeginUpdate and EndUpdate are paired through try/finally, so the view is not redrawn
            // for each added column and the update lock is always released.
            tileView.BeginUpdate();

            try
            {
                // All twelve columns are hidden and read-only. Each binds a row property through
                // FieldName so the view can read its value without showing it.
                var categoryName = new GridColumn()
                {
                    FieldName = "Name",
                    Name = "colCategoryName",
                    Caption = "Category Name",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(categoryName);

                // TitleGroupBy and AddNewFamilyButton use ColumnSortMode.Custom, so sorting by
                // them goes through the view's custom sort handling instead of comparing values.
                var title = new GridColumn()
                {
                    FieldName = "TitleGroupBy",
                    Name = "colTitle",
                    Caption = "TitleGroupBy",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false,

                    },
                    SortMode = ColumnSortMode.Custom
                };
                tileView.Columns.Add(title);

                var addNewFamilyButton = new GridColumn()
                {
                    FieldName = "AddNewFamilyButton",
                    Name = "colAddNewFamilyButton",
                    Caption = "Add New Family Button",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    },
                    SortMode = ColumnSortMode.Custom
                };
                tileView.Columns.Add(addNewFamilyButton);

                var subCategoryButton = new GridColumn()
                {
                    FieldName = "SubcategoryButton",
                    Name = "colSubcategoryButton",
                    Caption = "SubcategoryButton",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(subCategoryButton);

                var category = new GridColumn()
                {
                    FieldName = "Category",
                    Name = "colCategory",
                    Caption = "Category",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(category);

                var categorySearch = new GridColumn()
                {
                    FieldName = "CategorySearch",
                    Name = "colCategorySearch",
                    Caption = "Category Search",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(categorySearch);

                // The state columns and the image columns below bind the per-row appearance fields
                // as hidden columns.
                var normalState = new GridColumn()
                {
                    FieldName = "NormalState",
                    Name = "colNormalState",
                    Caption = "Normal State",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(normalState);

                var hoverState = new GridColumn()
                {
                    FieldName = "HoverState",
                    Name = "ÄolHoverState",
                    Caption = "HoverState",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(hoverState);

                var disabledState = new GridColumn()
                {
                    FieldName = "DisabledState",
                    Name = "colDisabledState",
                    Caption = "DisabledState",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(disabledState);

                var normalImg = new GridColumn()
                {
                    FieldName = "NormalStateImg",
                    Name = "colNormalImg",
                    Caption = "NormalStateImg",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(normalImg);

                var hoverImg = new GridColumn()
                {
                    FieldName = "HoverStateImg",
                    Name = "colHoverImg",
                    Caption = "HoverStateImg",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(hoverImg);

                // OrderNumber is added last, and like the others it is hidden and cannot be
                // edited.
                var orderNumber = new GridColumn()
                {
                    FieldName = "OrderNumber",
                    Name = "colOrderNumber",
                    Caption = "OrderNumber",
                    Visible = false,
                    OptionsColumn =
                    {
                        AllowEdit = false
                    }
                };
                tileView.Columns.Add(orderNumber);
            }
            finally
            {
                tileView.EndUpdate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only when disposing is true and it
            // exists; base.Dispose is called in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
