/*
 * Nested helper classes that the settings form hands to its callbacks. They carry that form's
 * state: Owner or SettingsForm points back to the form, and the other fields are captured values.
 * The camera loader works in two passes. It first fills the shared SDCache with each placed
 * camera's lens map, keyed by PIAID. It then reads that cache to set HasUnavailableLens on every
 * camera settings item. PlacementContext splits placing the selected item into ordered steps: show
 * the wait form, minimize, run the placement, refresh, and queue a restore that reads back the
 * window state saved while minimizing. SplashLoadContext sets up the tile view, the scenario
 * lookup and the data binding, and logs how many product images were found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.DevExpressEvents;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraSplashScreen;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.JsonExport;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.PridaDor.SiteDesigner.Functions.SiteDesignerDrawToolNew;
using PelteDex.RenraBex;
using PelteDex.RenraBex.RenraBex.Core;
using PelteDex.RenraBex.RenraBex.Core.Entities;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using TelnoBex.Classes;
using log4net;
using Microsoft.Win32;
using System.Diagnostics;
using PelteDex.SarData.Classes;
using PelteDex.SarData.Functions;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        private sealed partial class ProductFilterScope
        {
            /// <summary>
            /// Caches the lens data of existing camera family instances and flags cameras whose lenses are not installed.
            /// </summary>
            internal void LoadCameras()
            {
                // The _existingCameras collection has to be filled before this runs, because the
                // first loop only walks what it already holds.
                SettingsForm.logger.Debug("After FindCameraFamilyInstances found: " + _existingCameras.Count);

                // This first pass only fills SDCache; the second loop below reads from it, so the
                // two loops have to stay in this order.
                foreach (var elmt in _existingCameras)
                {
                    // Any entry that is not a FamilyInstance becomes null after the two casts and
                    // is skipped just below.
                    Element? element = elmt as Element;
                    var familyInstance = element as FamilyInstance;

                    // skip if FamilyInstance is null
                    if (familyInstance == null)
                        continue;

                    // instantiate the wrapper with the FamilyInstance
                    var fenbeVo = new FenbeVo(familyInstance);

                    // skip if no PIAID found
                    if (fenbeVo.PIAID == 0)
                    {
                        // A PIAID of 0 means no product id was read, so nothing could be cached
                        // under it.
                        SettingsForm.logger.Debug("Skipped FamilyInstance with PIAID 0. Name: " + familyInstance.Name);
                        continue;
                    }

                    // ✅ Check cache
                    if (SDCache.ContainsEntry(fenbeVo.PIAID))
                    {
                        // A PIAID already in the cache is not read again, so many instances of one
                        // camera model cost a single read.
                        SettingsForm.logger.Debug($"Skipped camera with PIAID {fenbeVo.PIAID} ({familyInstance.Name}), lens data already in cache.");
                        continue;
                    }

                    // ✅ Lazy load lens dictionary
                    var lensDict = CameraFamilyFactory.ReadLensIdMap(fenbeVo);
                    // This test is false both for a null map and for an empty one, because the
                    // lifted comparison with null gives false. Nothing is cached then, so a later
                    // call will try to read that PIAID again.
                    if (lensDict?.Count > 0)
                    {
                        SDCache.AddEntry(fenbeVo.PIAID, lensDict);
                        SettingsForm.logger.Debug($"For PIAID {fenbeVo.PIAID} ({familyInstance.Name}) cached {lensDict.Count} lens(es): {string.Join(", ", lensDict.Select(DelegateCache.Instance.FormatKeyValue))}");
                    }
                    else
                    {
                        SettingsForm.logger.Debug($"For PIAID {fenbeVo.PIAID} ({familyInstance.Name}) no lens data found in Revit project.");
                    }
                }

                // This counts the cameras whose flag was recomputed, not the lenses.
                int addedLensCount = 0;

                // In the second pass, each settings item is matched to cached lens data through
                // the camera's own piaId.
                foreach (var item in SettingsForm.settingsItems)
                {
                    // The binding and the lens checker are built for every item, including items
                    // the checks below skip.
                    var binding = new SettingsItemBinding { Context = this, Item = item };
                    var lensCheck = new LensLogger { LensContext = binding };

                    // Items whose SettingsItem is not a Camera are skipped and keep their current
                    // flag.
                    if (!(item.SettingsItem is Camera camera))
                        continue;

                    //skip if camera has no lenses (AIP-B cameras with hardcoded lenses)
                    if (camera.lenses == null || camera.lenses.Count == 0) continue;

                    // Without a piaId there is no key for a cache lookup.
                    if (!camera.piaId.HasValue)
                        continue;

                    // If the cache has no entry, for example because the camera is not placed in
                    // the project, the item keeps its previous HasUnavailableLens value.
                    var allLenses = SDCache.GetEntryData(camera.piaId.Value);
                    if (allLenses == null)
                        continue; // skip if no lenses found in cache

                    // Get all installed lens PIA IDs
                    lensCheck.UsedLensIds = new HashSet<long>(allLenses.Values);

                    // Filter lenses
                    bool anyUnavailableLens = item.HasUnavailableLens;
                    // Lenses with a null piaId are filtered out before the check. If every lens is
                    // filtered out, Any returns false and the flag is cleared. Any stops at the
                    // first lens that IsUnusedLens reports.
                    item.HasUnavailableLens = camera.lenses.Where(a => a.piaId != null).Any(lensCheck.IsUnusedLens);

                    addedLensCount++;
                    // The old value is kept only so the log line can say whether the flag changed.
                    if (anyUnavailableLens != item.HasUnavailableLens)
                        SettingsForm.logger.Debug($"HasUnavailableLens updated: {item.HasUnavailableLens} for camera '{item.Name}' (was: {anyUnavailableLens})");
                    else
                        SettingsForm.logger.Debug($"Camera '{item.Name}' HasUnavailableLens unchanged: {item.HasUnavailableLens}");
                }
                SettingsForm.logger.Debug($"FillWithActiveLensFamilyInstances done for {addedLensCount} camera(s)");
            }

            /// <summary>
            /// Refreshes the grid.
            /// </summary>
            internal void RefreshGrid()
            {
                // The tile view re-reads its bound items so that changed flags are shown.
                SettingsForm.tileView.RefreshData();
            }

            internal void ReloadSettings()
            {
                // Reloading settings here only rebuilds the scenario lookup on the form.
                SettingsForm.PopulateScenarioLookup();
            }
        }

        /// <summary>
        /// Holds one element id and one product id for two separate predicates: one tests a
        /// settings item by element id, the other tests a product by id.
        /// </summary>
        private sealed class CameraLookup
        {
            public long ElementIdValue;
            public long ProductId;

            internal bool MatchesSettingsItem(SiteDesignerSettingsItem item)
            {
                return item.SettingsItem.ElementId == ElementIdValue;
            }

            internal bool MatchesProduct(ProductNew product)
            {
                return product.Id == ProductId;
            }
        }

        /// <summary>
        /// Carries a single target id for an element predicate.
        /// </summary>
        private sealed class ElementMatchContext2
        {
            public ElementId TargetId;

            internal bool MatchesElement(Element element)
            {
                return element.Id == TargetId;
            }
        }

        private sealed class LensFilterScope
        {
            /// <summary>
            /// PiaIds is the set of installed lens ids. Loader is only used to reach the form's
            /// logger.
            /// </summary>
            public HashSet<long> PiaIds;
            public ProductFilterScope Loader;

            internal bool CheckLensAvailability(Lens lens)
            {
                // lens.piaId.Value throws for a lens without an id, so callers must filter those
                // out first. For example, with PiaIds {11, 12}, lens 13 gives true (unavailable)
                // and lens 11 gives false.
                bool isUnavailable = !PiaIds.Contains(lens.piaId.Value);
                Loader.SettingsForm.logger.Debug($"Evaluating lens PIAID={lens.piaId.Value} name={lens.name} => {(isUnavailable ? "UNAVAILABLE (not installed)" : "AVAILABLE")}");
                return isUnavailable;
            }
        }

        /// <summary>
        /// Calling ComputeFlag stores the result of CommitItemTransaction in Flag, and the caller
        /// reads it from there afterwards.
        /// </summary>
        private sealed class FlagComputer
        {
            public bool Flag;
            public SiteDesignerSettingsForm Owner;

            internal void ComputeFlag()
            {
                Flag = Owner.CommitItemTransaction();
            }
        }

        /// <summary>
        /// Carries the caption text so it can be assigned to the form's caption item later.
        /// </summary>
        private sealed class DesignStandardContext
        {
            public SiteDesignerSettingsForm Owner;
            public string NewCaption;

            internal void ApplyCaption()
            {
                Owner.captionItem.Caption = NewCaption;
            }
        }

        private sealed class RemovalContext
        {
            public SettingsItem Target;

            /// <summary>
            /// The match is by object identity: a different SettingsItem with equal values does not
            /// match.
            /// </summary>
            internal bool MatchesTarget(SiteDesignerSettingsItem item)
            {
                return ReferenceEquals(item.SettingsItem, Target);
            }
        }

        /// <summary>
        /// Shared state for placing the selected item. WasMinimized and WasCancelled record what
        /// the steps did, and ProgressState is passed by reference into the placement call.
        /// </summary>
        private sealed class PlacementContext
        {
            public SiteDesignerSettingsForm Owner;
            public FormWindowState PreviousState;
            public bool WasMinimized;
            public ImportExportLog2 ProgressState;
            public bool WasCancelled;
            public Action RestoreAction;

            internal void ShowWaitForm()
            {
                // Shows SiteDesignerWaitForm over the form. The null-conditional skips sending the
                // text if no splash form is active.
                SplashScreenManager.ShowForm(Owner, typeof(SiteDesignerWaitForm), true, true, false);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Placing items...");
            }

            internal void MinimizeWindow()
            {
                // The form is only minimized when it is not already minimized, and WasMinimized
                // records that it was. PreviousState is copied to _savedWindowState, which
                // RestoreWindow reads back.
                if (Owner.WindowState != FormWindowState.Minimized)
                {
                    Owner._savedWindowState = PreviousState;
                    Owner.WindowState = FormWindowState.Minimized;
                    WasMinimized = true;
                }
            }

            internal void RunSync()
            {
                // This step needs Owner._selectedItem to be set, because its SettingsItem is
                // passed to the placement.
                Owner.logger.Debug("Started: placing selected settings item");
                try
                {
                    // ImportMode.SingleItem places only the selected item. ProgressState is passed
                    // by ref, so ApplySettings may replace it.
                    SiteDesignerHelpers.ApplySettings(Owner.uiDocument, Owner.settings, Owner._selectedItem.SettingsItem, ref ProgressState, null, ImportMode.SingleItem);
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    WasCancelled = true;
                    Owner.logger.Info("UI automation was cancelled.");
                }
                catch (System.OperationCanceledException)
                {
                    WasCancelled = true;
                    Owner.logger.Info("UI automation was cancelled.");
                }

                Owner.logger.Debug("Finished: _drawWaitFormCircleProgress");
            }

            internal void RefreshForm()
            {
                Owner.RefreshSelectedRow();
            }

            internal void QueueRestore()
            {
                // The ??= creates the delegate once and stores it in RestoreAction. BeginInvoke
                // queues it on the form's message loop, so the restore runs after the current
                // handler returns.
                Owner.BeginInvoke(RestoreAction ??= RestoreWindow);
            }

            internal void RestoreWindow()
            {
                // Sets back the window state that MinimizeWindow stored in _savedWindowState.
                Owner.WindowState = Owner._savedWindowState;
                // The import log is shown once, and then the handler is cleared so a later restore
                // does not show it again.
                if (Owner.activeHandler != null)
                {
                    Owner.ShowImportLog(Owner.activeHandler);
                    Owner.activeHandler = null;
                }
            }
        }

        private sealed class CameraPickContext
        {
            public Element Target;

            /// <summary>
            /// Compares element ids; Target must be non-null or this throws.
            /// </summary>
            internal bool MatchesElement(Element element)
            {
                return element.Id == Target.Id;
            }
        }

        private sealed partial class SplashLoadContext
        {
            public SiteDesignerSettingsForm Owner;
            /// <summary>
            /// ExcludedImages, Products, OnComplete and ImageLoadContinuation are held here for the
            /// load steps that use them.
            /// </summary>
            public HashSet<string> ExcludedImages;
            public List<ProductNew> Products;
            public Action OnComplete;
            public Action<Task> ImageLoadContinuation;

            internal void SetUnitsText()
            {
                // The name defaults to imperial and becomes metric only when the document's
                // display unit system is METRIC.
                Owner._logName = "imperial";
                if (Owner.uiDocument.Document.DisplayUnitSystem == DisplayUnit.METRIC)
                {
                    Owner._logName = "metric";
                }
            }

            internal void ReloadView()
            {
                Owner.BuildGridColumns();
            }

            internal void ConfigureGridView()
            {
                // BeginUpdate batches every change below into one redraw. EndUpdate sits in
                // finally so the view is never left locked if a step throws.
                Owner.tileView.BeginUpdate();
                try
                {
                    // Two Kanban groups, not placed then placed, with tiles grouped by the
                    // PlacementStatusToStr column.
                    Owner.tileView.OptionsKanban.Groups.Add(new KanbanGroup
                        { GroupValue = PlacementStatus.NotPlaced });
                    Owner.tileView.OptionsKanban.Groups.Add(new KanbanGroup
                        { GroupValue = PlacementStatus.Placed });
                    Owner.tileView.ColumnSet.GroupColumn = Owner.tileView.Columns["PlacementStatusToStr"];
                    // Handlers are added with +=, so running this method twice would attach them
                    // twice.
                    Owner.tileView.CustomColumnDisplayText += Owner.AppendKanbanGroupCount;
                    Owner.tileView.CustomColumnSort += Owner.CompareColumnValues;
                    Owner.tileView.ClearSorting();
                    // Each sort column is set only if a column with that name exists. Name sorts
                    // first and AXIS Part # second, both in custom mode, so CompareColumnValues
                    // decides the order.
                    if (Owner.tileView.Columns["Name"] != null)
                    {
                        Owner.tileView.Columns["Name"].SortMode = ColumnSortMode.Custom;
                        Owner.tileView.Columns["Name"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        Owner.tileView.Columns["Name"].SortIndex = 0;
                    }

                    if (Owner.tileView.Columns["AXIS Part #"] != null)
                    {
                        Owner.tileView.Columns["AXIS Part #"].SortMode = ColumnSortMode.Custom;
                        Owner.tileView.Columns["AXIS Part #"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        Owner.tileView.Columns["AXIS Part #"].SortIndex = 1;
                    }
                }
                finally
                {
                    Owner.tileView.EndUpdate();
                }
            }

            internal void ConfigureLookUp()
            {
                Owner._scenarioLookUp.EditValueChanged += Owner.ApplyScenarioFilter;
                // Only a button tagged Clear acts. It closes any open popup, clears the chosen
                // scenario and removes the tile view filter. Other buttons do nothing here.
                Owner._scenarioLookUp.ButtonClick += (s, e) =>
                {
                    string? tag = e.Button.Tag?.ToString();
                    if (tag == "Clear")
                    {
                        (Owner._scenarioEditItem.Manager?.ActiveEditor as LookUpEdit)?.CancelPopup();
                        Owner._scenarioEditItem.EditValue = null;
                        Owner.tileView.ActiveFilterString = string.Empty;
                    }
                };
                // Display and value members are both Name, so the edit value passed to
                // ApplyScenarioFilter is the scenario name.
                Owner._scenarioLookUp.DisplayMember = "Name";
                Owner._scenarioLookUp.ValueMember = "Name";
                Owner._scenarioLookUp.NullText = "Select scenario";
            }

            internal void ResetFilters()
            {
                Owner.LoadDataSources();
            }

            internal void BindGridData()
            {
                Owner.gridControl.DataSource = Owner.settingsItems;
            }

            internal void CountStatuses()
            {
                // This step only logs; it changes no items.
                string imagesFolder = PluginSettings.Settings.SharedImagesFolder;
                int withoutProduct = 0;
                int withoutImageName = 0;
                int missingImages = 0;
                int foundImages = 0;

                foreach (var item in Owner.settingsItems)
                {
                    var product = item.ProductNew;
                    if (product == null)
                    {
                        withoutProduct++;
                        continue;
                    }

                    // The image name is the product's Image when that is non-empty, otherwise the
                    // product id plus .png when the id is positive, otherwise null. For example,
                    // an empty Image with Id 42 gives 42.png, and Id 0 counts as without name.
                    string? imageName = !string.IsNullOrEmpty(product.Image)
                        ? product.Image
                        : (product.Id <= 0L ? null : $"{product.Id}.png");

                    if (imageName == null)
                    {
                        withoutImageName++;
                    }
                    else if (System.IO.File.Exists(System.IO.Path.Combine(imagesFolder, imageName)))
                    {
                        foundImages++;
                    }
                    else
                    {
                        missingImages++;
                    }
                }

                // Each item falls into exactly one of the four counts, so they add up to the
                // total.
                Owner.logger.Debug($"Product images: {foundImages} found, {missingImages} missing, {withoutImageName} without name, {withoutProduct} without product, {Owner.settingsItems.Count} total.");
            }
        }
    }
}
