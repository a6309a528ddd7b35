/*
 * Nested helper classes for the site designer settings form, each holding the state that one
 * callback or query needs. PerformanceMeasureContext matches stored camera records to Revit
 * elements. It removes stored settings whose recorded element id no longer fits its element, then
 * writes the matched element id onto each settings item. BuildLookups must run first, because the
 * other two methods read the dictionaries it builds and the ElementIds list it fills.
 * ProductImageContext pushes an image onto products with a matching key. OperationContext shows a
 * wait form, runs an auto-save read and posts the window restore back through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSplashScreen;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        private sealed partial class PerformanceMeasureContext
        {
            /// <summary>
            /// Indexes camera records by link id, keeping the first element key for each id. A
            /// record whose stored element id differs from its key's value is queued in ElementIds
            /// for deletion and left out of the index. ElementIds is appended to, not created, so
            /// it must already exist. Example: {101: link "A", id 101}, {102: link "A", no id},
            /// {103: link "B", id 99} gives ElementIdsByName {"A": 101} and queues 103.
            /// </summary>
            internal void BuildLookups()
            {
                this.ElementIdsByName = new Dictionary<string, ElementId>();

                foreach (var kv in this.CameraInfos)
                {
                    // Records without a link id can't be matched to a settings item, so they go
                    // into neither the index nor the deletion list.
                    if (string.IsNullOrEmpty(kv.Value.SiteDesignerLinkId))
                    {
                        continue;
                    }

                    // A missing stored id counts as consistent. Only a present value that differs
                    // from the key's value marks the record as stale.
                    var hasMismatch = kv.Value.ElementId.HasValue
                                      && kv.Value.ElementId.Value != kv.Key.GetValue();
                    if (hasMismatch)
                    {
                        this.ElementIds.Add(kv.Key);
                        continue;
                    }

                    // When two records share a link id, the first one enumerated wins and later
                    // ones are ignored.
                    if (!this.ElementIdsByName.ContainsKey(kv.Value.SiteDesignerLinkId))
                    {
                        this.ElementIdsByName[kv.Value.SiteDesignerLinkId] = kv.Key;
                    }
                }

                // ToDictionary throws if two elements share an Id, or below if two share a
                // UniqueId. The element list is expected to have unique ids.
                this.ElementIdToElement = this.Elements.ToDictionary(a => a.Id);
                // Keys carry the "uniqueId:" prefix, so lookups in CountLinkedItems must use the
                // same form. Elements with a null UniqueId are left out.
                this.ElementsByName = this.Elements
                    .Where(a => a.UniqueId != null)
                    .ToDictionary(a => $"uniqueId:{a.UniqueId}");
            }

            /// <summary>
            /// Removes this schema's extensible storage entity from every element queued by
            /// BuildLookups, all in one Revit transaction.
            /// </summary>
            internal void DeleteLinkedEntities()
            {
                // With nothing queued, no transaction is opened at all.
                if (this.ElementIds.Count == 0)
                {
                    return;
                }

                // Uses the schema cached on the form and only asks the store when that field is
                // null.
                Schema schema = this.Form.linkSchema
                                ?? SiteDesignerStore.GetSchema(this.Form.uiDocument.Document);

                using (var trans = new Transaction(this.Form.uiDocument.Document, "ClearKeysWithMismatchedID"))
                {
                    trans.Start();

                    foreach (var key in this.ElementIds)
                    {
                        var element = this.Form.uiDocument.Document.GetElement(key);
                        // Ids whose element is gone from the document are skipped for deletion but
                        // are still logged below.
                        if (element != null)
                        {
                            var existingEntity = element.GetEntity(schema);
                            // DeleteEntity is called only when the element actually carries an
                            // entity with a schema.
                            if (existingEntity?.Schema != null)
                            {
                                element.DeleteEntity(schema);
                            }
                        }

                        this.Form.logger.Info($"Detected settings for elem {key.GetValue()} have Id mismatch and will be deleted.");
                    }

                    // A single commit covers every deletion, so an exception before this point
                    // leaves the transaction to be disposed without committing.
                    trans.Commit();
                }
            }

            /// <summary>
            /// Resolves each settings item to a Revit element and stores that element's id value on
            /// the item, or clears the stored id when nothing matches. It relies on the three
            /// dictionaries from BuildLookups.
            /// </summary>
            internal void CountLinkedItems()
            {
                int cntLinkedId = 0;
                int cntUniqueId = 0;

                int cntNotFound = 0;
                int cntCleared = 0;

                foreach (var piaItem in this.Form.settingsItems)
                {
                    Element fixture = null;
                    // First path: the item's LinkedId is mapped through ElementIdsByName to an
                    // element key, then through ElementIdToElement to the element itself.
                    if (!string.IsNullOrEmpty(piaItem.LinkedId)
                        && this.ElementIdsByName.TryGetValue(piaItem.LinkedId, out var key))
                    {
                        // A link id whose element key has no element in Elements leaves fixture
                        // null, so the fallback below still runs.
                        if (this.ElementIdToElement.TryGetValue(key, out fixture))
                        {
                            ++cntLinkedId;
                        }
                    }

                    // Fallback path through SettingsItem.linkedId, looked up in the
                    // "uniqueId:"-prefixed dictionary. It only matches when that value carries the
                    // same prefix.
                    if (fixture == null
                        && !string.IsNullOrEmpty(piaItem.SettingsItem.linkedId)
                        && this.ElementsByName.TryGetValue(
                            piaItem.SettingsItem.linkedId, out fixture))
                    {
                        ++cntUniqueId;
                    }

                    if (fixture == null)
                    {
                        ++cntNotFound;
                        // The stored id is reset only when one was present, so items that never
                        // had an id are not touched.
                        if (piaItem.SettingsItem.ElementId.HasValue)
                        {
                            piaItem.SettingsItem.ElementId = default;
                            ++cntCleared;
                        }
                    }
                    else
                    {
                        // A match always overwrites the stored id with the current element's id
                        // value, even when it was already set.
                        piaItem.SettingsItem.ElementId = fixture.Id.GetValue();
                    }
                }
            }
        }

        /// <summary>
        /// Holds a target image key and the image to attach to every product whose derived key
        /// equals it. Form and Label are needed only by ApplyImages.
        /// </summary>
        private sealed class ProductImageContext
        {
            public string TargetImageKey;
            public int MatchCount;
            public SiteDesignerSettingsForm Form;
            public Image Image;
            public string Label;

            /// <summary>
            /// Predicate that also counts its hits in MatchCount, so each call with a matching item
            /// adds one.
            /// </summary>
            internal bool MatchesImage(SiteDesignerSettingsItem item)
            {
                ProductNew productNew = item.ProductNew;
                if (productNew == null)
                {
                    return false;
                }

                // The key is the product's Image when it is non-empty, otherwise "id:" plus the Id
                // when Id > 0, otherwise null. Example: Image "" and Id 42 give "id:42".
                string imageKey = !string.IsNullOrEmpty(productNew.Image)
                    ? productNew.Image
                    : productNew.Id > 0
                        ? $"id:{productNew.Id}"
                        : null;

                // The comparison ignores case. A null key equals a null TargetImageKey, so
                // products with neither image nor positive id match only a null target.
                bool matches = string.Equals(imageKey, this.TargetImageKey, StringComparison.OrdinalIgnoreCase);
                if (matches)
                {
                    this.MatchCount++;
                }

                return matches;
            }

            /// <summary>
            /// Assigns the image to every matching product among the form's settings items and
            /// redraws their tiles, logging how many visible rows changed.
            /// </summary>
            internal void ApplyImages()
            {
                // Once the grid is disposed the tile view can't be refreshed, so nothing is
                // assigned.
                if (this.Form.cameraGrid.IsDisposed)
                {
                    return;
                }

                int changedImgCount = 0;
                for (int i = 0; i < this.Form.settingsItems.Count; i++)
                {
                    ProductNew productNew = this.Form.settingsItems[i].ProductNew;

                    if (productNew == null)
                    {
                        continue;
                    }
                    // Same key rule as MatchesImage. The two must stay in step, or matching and
                    // applying will disagree.
                    string imageKey = !string.IsNullOrEmpty(productNew.Image)
                        ? productNew.Image
                        : productNew.Id > 0
                            ? $"id:{productNew.Id}"
                            : null;

                    if (!string.Equals(imageKey, this.TargetImageKey, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // The image is set even when the row is not shown. Only the refresh and the
                    // count depend on the row handle.
                    productNew.ImageInternal = this.Image;

                    // The list index is turned into a tile view row handle. A negative handle
                    // means no visible row, so there is nothing to redraw.
                    int rowHandle = this.Form.tileView.GetRowHandle(i);
                    if (rowHandle >= 0)
                    {
                        this.Form.tileView.RefreshRow(rowHandle);
                        changedImgCount++;
                    }
                }

                if (changedImgCount > 0)
                {
                    // The count is of refreshed rows, not of products that received the image.
                    this.Form.logger.Debug($"SDSettingsForm: set image for in {changedImgCount} cameras. Img: [{this.Label}]");
                }
                else
                {
                    this.Form.logger.Debug($"SDSettingsForm: not found cameras for image [{this.Label}]");
                }
            }
        }

        /// <summary>
        /// Carries a caption to be set on the form's design standard item when ApplyCaption is
        /// invoked.
        /// </summary>
        private sealed class CaptionUpdater
        {
            public SiteDesignerSettingsForm Form;
            public string Caption;

            internal void ApplyCaption()
            {
                this.Form.designStandardItem.Caption = this.Caption;
            }
        }

        private sealed class AxisCameraContext
        {
            public AxisCamera Camera;

            /// <summary>
            /// Matches a product whose Id equals the camera's PIAID.
            /// </summary>
            internal bool MatchesCameraPia(ProductNew product)
            {
                return product.Id == this.Camera.PIAID;
            }
        }

        private sealed class CameraLinkContext
        {
            public CameraItemInfo CameraInfo2;

            /// <summary>
            /// Matches a settings item whose LinkedId equals the camera record's
            /// SiteDesignerLinkId. The comparison is ordinal and case-sensitive.
            /// </summary>
            internal bool MatchesLinkId(SiteDesignerSettingsItem item)
            {
                return item.LinkedId == this.CameraInfo2.SiteDesignerLinkId;
            }
        }

        private sealed class ElementIdContext
        {
            public ElementId ElementId;

            /// <summary>
            /// Uses ElementId equality, which compares the ids by value.
            /// </summary>
            internal bool MatchesElementId(Element element)
            {
                return element.Id == this.ElementId;
            }
        }

        private sealed class CameraItemContext
        {
            public long ElementIdValue;

            /// <summary>
            /// The stored id is nullable, so an item with no stored id never matches.
            /// </summary>
            internal bool MatchesElementValue(SiteDesignerSettingsItem item)
            {
                return item.SettingsItem.ElementId == this.ElementIdValue;
            }
        }

        /// <summary>
        /// Shared state for one auto-save run. It covers the window state to restore, whether this
        /// run minimized the form, the import log passed to the store and whether the run was
        /// cancelled.
        /// </summary>
        private sealed class OperationContext
        {
            public SiteDesignerSettingsForm Form;
            public FormWindowState PreviousWindowState;
            public bool WasMinimized;
            public ImportExportLogger TaskState;
            public bool WasCancelled;
            public Action RestoreAction;

            /// <summary>
            /// Shows the wait form over the settings form and sets its progress text. The
            /// null-conditional call skips the text if no splash manager is active.
            /// </summary>
            internal void ShowWaitForm()
            {
                SplashScreenManager.ShowForm(this.Form, typeof(SiteDesignerWaitForm), true, true, false);
                SplashScreenManager.Default?.SendCommand(
                    SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
                    StringTable.Get(-510969716));
            }

            internal void MinimizeWindow()
            {
                // Minimizes only if the form is not already minimized, and records that in
                // WasMinimized. The form's previousWindowState is written here and read back by
                // RestoreWindow.
                if (this.Form.WindowState != FormWindowState.Minimized)
                {
                    this.Form.previousWindowState = this.PreviousWindowState;
                    this.Form.WindowState = FormWindowState.Minimized;
                    this.WasMinimized = true;
                }
            }

            /// <summary>
            /// Reads all data in auto-save mode for the selected item. TaskState is passed by ref,
            /// so the store can replace the log instance this context holds.
            /// </summary>
            internal void RunSettingsTask()
            {
                this.Form.logger.Debug("Enter thread method - Auto save");
                try
                {
                    SiteDesignerStore.ReadAllData(
                        this.Form.uiDocument, this.Form.designerSettings, this.Form.selectedItem.SettingsItem,
                        ref this.TaskState, null, ImportMode.AutoSave);
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    this.WasCancelled = true;
                    this.Form.logger.Info("Cancelled the last process.");
                }
                catch (System.OperationCanceledException)
                {
                    this.WasCancelled = true;
                    this.Form.logger.Info("Cancelled the last process.");
                }

                this.Form.logger.Debug("Exit thread method - Auto save.");
            }

            internal void RefreshForm()
            {
                this.Form.RefreshSelectedRow();
            }

            /// <summary>
            /// Creates the restore delegate once and caches it in RestoreAction, so repeated calls
            /// reuse it. BeginInvoke queues the restore on the form's UI thread and returns at
            /// once.
            /// </summary>
            internal void ScheduleRestore()
            {
                Action restore = this.RestoreAction ?? (this.RestoreAction = this.RestoreWindow);
                this.Form.BeginInvoke(restore);
            }

            /// <summary>
            /// Puts back the saved window state, then shows any pending import report. It clears
            /// designState so the report is shown only once.
            /// </summary>
            internal void RestoreWindow()
            {
                this.Form.WindowState = this.Form.previousWindowState;
                if (this.Form.designState != null)
                {
                    this.Form.ShowImportReport(this.Form.designState);
                    this.Form.designState = null;
                }
            }
        }

        private sealed class ItemActivationContext
        {
            public SiteDesignerSettingsItem SettingsItem;
            public SiteDesignerSettingsForm Form;

            /// <summary>
            /// Matches a product with the item's PiaId whose lower-cased ProductSystem equals the
            /// form's current scenario. A null ProductSystem matches only when currentScenario is
            /// also null.
            /// </summary>
            internal bool MatchesPiaProduct(ProductNew product)
            {
                return product.Id == this.SettingsItem.PiaId
                       && product.ProductSystem?.ToLower() == this.Form.currentScenario;
            }

            internal bool MatchesPiaProductSystem(ProductNew product)
            {
                return product.Id == this.SettingsItem.PiaId
                       && product.ProductSystem?.ToLower() == this.Form.currentScenario;
            }
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Static delegate slots typed to match the instance methods below. Instance is the
            /// single object those methods are called on.
            /// </summary>
            public static Action CacheResetAction;
            public static Func<ProductNew, bool> ProductFilterOne;
            public static Func<ProductNew, bool> ProductFilterTwo;
            public static Action ResetAction;
            public static Func<ProductNew, long> ProductIdSelectorOne;
            public static Func<ProductNew, long> ProductIdSelectorTwo;
            public static Func<ProductNew, long> ProductIdSelectorThree;
            public static Func<Lens, bool> LensPiaFilterOne;
            public static Func<Lens, bool> LensPiaFilterTwo;
            public static Func<Lens, bool> LensPiaFilterThree;
            public static Func<Element, bool> ElementFilterOne;
            public static Func<KeyValuePair<int, long>, string> PairFormatter;
            public static Func<Lens, bool> LensPiaFilterFour;
            public static Action ClearAction;
            public static Func<Element, bool> ElementFilterTwo;
            public static Func<SiteDesignerSettingsItem, string> SettingsItemLabel;
            public static Func<string, bool> StringFilterOne;
            public static Func<string, string> StringTransformOne;
            public static Func<Element, bool> ElementFilterThree;
            public static Func<Element, ElementId> ElementIdSelectorOne;
            public static Func<Element, ElementId> ElementIdSelectorTwo;
            public static Func<Element, bool> ElementHasUniqueId;
            public static Func<Element, string> ElementUniqueIdSelector;
            public static Func<SiteDesignerSettingsItem, ProductNew> SettingsItemProduct;
            public static Func<ProductNew, bool> ProductFilterThree;
            public static Func<ProductNew, string> ProductImageSelector;
            public static Func<string, bool> StringFilterTwo;
            public static Func<ProductNew, string> ProductSystemSelector;
            public static Func<IGrouping<string, ProductNew>, ProductNew> FirstProductInGroup;
            public static Action ResetTwoAction;
            public static Action ResetThreeAction;
            public static Func<View, bool> ViewFilterOne;
            public static Func<View, string> ViewNameSelector;
            public static Func<ProductNew, string> ProductStringSelector;
            public static Func<ProductNew, long> ProductIdSelectorFour;
            public static Func<IGrouping<long, ProductNew>, long> GroupKeyOne;
            public static Func<IGrouping<long, ProductNew>, ProductNew> FirstProductInIdGroup;
            public static Func<SDImportExportLogItem, bool> LogItemFilterOne;
            public static Func<SDImportExportLogItem, bool> LogItemFilterTwo;
            public static Func<SDImportExportLogItem, bool> LogItemFilterThree;
            public static Action ResetFourAction;
            public static Func<SDImportExportLogItem, bool> LogItemFilterFour;
            public static Func<SDImportExportLogItem, bool> LogItemFilterFive;
            public static Func<SDImportExportLogItem, bool> LogItemFilterSix;
            public static Func<View, bool> ViewFilterTwo;
            public static Func<View, bool> ViewFilterThree;
            public static EventHandler<SDProgressEventArgs> ProgressHandler;

            /// <summary>
            /// Shared instance created once when the type is initialized.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();

            /// <summary>
            /// Sets the product's local folder base from the plugin settings and returns true. As a
            /// filter it keeps every product while updating each one.
            /// </summary>
            internal bool ApplyCommonFolderBase(ProductNew product)
            {
                product.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            }

            internal long GetProductId(ProductNew product)
            {
                return product.Id;
            }

            internal long GetProductKey(ProductNew product)
            {
                return product.Id;
            }

            internal bool LensHasPiaIdOne(Lens lens)
            {
                return lens.piaId.HasValue;
            }

            internal bool LensHasPiaIdTwo(Lens lens)
            {
                return lens.piaId.HasValue;
            }

            /// <summary>
            /// The "as" cast yields null for elements that are not FamilyInstance, and that null is
            /// what AxisCamera.IsZenneRia receives.
            /// </summary>
            internal bool IsAxisFamilyInstance(Element element)
            {
                return AxisCamera.IsZenneRia(element as FamilyInstance);
            }

            /// <summary>
            /// Formats the pair's key and value into a format string taken from the string table.
            /// </summary>
            internal string FormatCameraPair(KeyValuePair<int, long> pair)
            {
                return string.Format(StringTable.Get(-510969735), pair.Key, pair.Value);
            }

            internal bool LensHasPiaIdThree(Lens lens)
            {
                return lens.piaId.HasValue;
            }

            /// <summary>
            /// Rebuilds the form's static wrapped-element list from the static camera list. Since
            /// both are static, the rebuild is shared by every form instance.
            /// </summary>
            internal void RebuildExistingCameraElements()
            {
                SiteDesignerSettingsForm._existingCamerasAsElements.Clear();
                foreach (Element element in SiteDesignerSettingsForm._existingCameras)
                {
                    SiteDesignerSettingsForm._existingCamerasAsElements.Add(new SiteDesignerElement(element));
                }
            }

            /// <summary>
            /// Rejects empty link ids and the one fixed value read from the string table.
            /// </summary>
            internal bool IsValidLinkId(string linkId)
            {
                return !string.IsNullOrEmpty(linkId)
                       && linkId != StringTable.Get(-510975388);
            }

            internal string IdentityString(string value)
            {
                return value;
            }

            internal bool IsAxisCameraElement(Element element)
            {
                return AxisCamera.IsZenneRia(element as FamilyInstance);
            }

            internal ElementId GetElementId(Element element)
            {
                return element.Id;
            }

            internal bool HasUniqueId(Element element)
            {
                return element.UniqueId != null;
            }

            /// <summary>
            /// Builds the same "uniqueId:"-prefixed key used for ElementsByName in BuildLookups.
            /// </summary>
            internal string BuildUniqueIdKey(Element element)
            {
                return "uniqueId:" + element.UniqueId;
            }

            internal string GetProductImage(ProductNew product)
            {
                return product.Image;
            }

            internal bool IsNotNullOrEmpty(string value)
            {
                return !string.IsNullOrEmpty(value);
            }

            /// <summary>
            /// Groups produced by GroupBy are never empty, so First does not throw for them.
            /// </summary>
            internal ProductNew FirstProductOfGroup(IGrouping<string, ProductNew> group)
            {
                return group.First();
            }

            /// <summary>
            /// Clears the static SDCache.
            /// </summary>
            internal void ClearSdCache()
            {
                SDCache.ClearCache();
            }

            internal string GetViewName(View view)
            {
                return view.Name;
            }

            /// <summary>
            /// Fills a format string from the string table with the product's Id, ProductSystem and
            /// Name.
            /// </summary>
            internal string FormatProductLabel(ProductNew product)
            {
                return string.Format(StringTable.Get(-510969754), product.Id, product.ProductSystem, product.Name);
            }

            internal long GetProductIdValue(ProductNew product)
            {
                return product.Id;
            }

            internal long GetGroupKey(IGrouping<long, ProductNew> group)
            {
                return group.Key;
            }

            internal ProductNew FirstProductOfIdGroup(IGrouping<long, ProductNew> group)
            {
                return group.First();
            }

            /// <summary>
            /// True when the log item's message contains either of two string-table phrases,
            /// ignoring case. A null message gives false.
            /// </summary>
            internal bool HasImportErrorMessage(SDImportExportLogItem item)
            {
                string message = item.message;
                // The first phrase is checked on its own so a match returns before the second
                // string is fetched.
                bool firstMatch = message != null
                                  && message.IndexOf(StringTable.Get(-510969791), StringComparison.OrdinalIgnoreCase) >= 0;
                if (firstMatch)
                {
                    return true;
                }

                return message != null
                       && message.IndexOf(StringTable.Get(-510969694), StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }
    }
}
