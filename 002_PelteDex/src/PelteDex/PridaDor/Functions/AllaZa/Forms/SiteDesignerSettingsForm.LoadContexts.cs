/*
 * Holds the helper contexts behind the Site Designer settings form's loading steps.
 * SplashLoadContext loads product images, fetches any missing ones in the background and refreshes
 * the tile view on the UI thread. It also loads the schema, subscribes to settings and document
 * events, and fills the floor-plan view template list. LoadProductsContext runs in order: collect
 * camera elements, read their camera info inside a rolled-back transaction, index them by id and
 * link id, strip entities from stale elements, then bind each settings item to an element.
 * LensLogger and SettingsItemBinding supply per-item state for lens filtering.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        private sealed partial class SplashLoadContext
        {
            internal bool IsMissingImage(ProductNew product)
            {
                // True only for a non-empty image name that is not in ExcludedImages.
                return !string.IsNullOrEmpty(product.Image) && !ExcludedImages.Contains(product.Image);
            }

            internal void AddProduct(ProductNew product)
            {
                Owner.LoadProductImage(product);
            }

            /// <summary>
            /// Runs as a continuation of the image loading task. A faulted or cancelled task, or a
            /// cancelled form, stops the chain before any missing images are fetched.
            /// </summary>
            internal void ContinueWithMissingImages(Task task)
            {
                if (task.IsFaulted || task.IsCanceled || Owner.cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                // The refresh continuation runs only if the fetch ran to completion. The delegate
                // is created once and kept in ImageLoadContinuation, so repeated calls reuse it.
                Owner._imageService.EnsureMissingImagesAsync(Products, null, Owner.cancellationSource.Token, null)
                    .ContinueWith(ImageLoadContinuation ??= RefreshOnUiThread, CancellationToken.None,
                        TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
            }

            /// <summary>
            /// Runs on a thread-pool thread, so the grid refresh is queued to the UI thread with
            /// BeginInvoke and does not block.
            /// </summary>
            internal void RefreshOnUiThread(Task task)
            {
                Owner.gridControl.BeginInvoke(OnComplete ??= RefreshGridData);
            }

            internal void RefreshGridData()
            {
                // The form can close before the background fetch finishes. Touching a disposed
                // grid would throw.
                if (Owner.gridControl.IsDisposed)
                {
                    return;
                }

                Owner.logger.Debug("Refreshing Grid Control View after Device Image processing");
                Owner.tileView.RefreshData();
            }

            internal void LoadSchema()
            {
                Owner.schema = SiteDesignerHelpers.GetSchema(Owner.uiDocument.Document);
            }

            internal void SubscribeToEvents()
            {
                PelteDex.PluginSettings.Settings.SettingChanged += Owner.OnSettingsChanged;
                PelteDex.PluginSettings.Settings.DataSourceSettingsChanged += Owner.OnCacheRefreshed;
                PelteDex.PluginSettings.Settings.ProjectDataSourceSettingsChanged += Owner.OnProjectOpened;
                // These handlers stay attached to static or global events until they are detached
                // elsewhere.
                Global.CurrentDocumentChanged += Owner.OnDocumentChanged;
                Global.SiteDesignerImportCompleted += Owner.OnDocumentSwitched;
                ProjectSettingsStore.AddProjectSettingsSaved(Owner.OnProjectSettingsSaved);
                Owner.elementProvider.LoadSettings(Owner.uiDocument.Application, Owner.document);
            }

            internal void LoadViewTemplates()
            {
                var grViews = new FilteredElementCollector(Owner.uiDocument.Document)
                    .OfClass(typeof(View))
                    .Cast<View>();

                // Keeps only view templates whose view type is floor plan.
                var x = new BindingList<View>(grViews.Where(a => a.IsTemplate && a.ViewType == ViewType.FloorPlan).ToList());

                Owner.viewTemplates.Clear();
                // A leading null entry is placed ahead of the sorted templates.
                Owner.viewTemplates.Add(null);

                // Sorted by view name, so the list after the null entry is alphabetical.
                foreach (var gg in x.OrderBy(DelegateCache.Instance.GetViewName))
                {
                    var designerViewTemplateData = new ViewTemplateData(gg);
                    Owner.viewTemplates.Add(designerViewTemplateData);
                }
            }
        }

        private sealed class ElementFilterContext
        {
            /// <summary>
            /// Set before MatchesTargetId is used as a predicate; the comparison is by ElementId
            /// equality.
            /// </summary>
            public ElementId TargetElementId;

            internal bool MatchesTargetId(Element element)
            {
                return element.Id == TargetElementId;
            }
        }

        private sealed class LoadProductsContext
        {
            public SiteDesignerSettingsForm Owner;
            public List<Element> Elements;
            public Dictionary<ElementId, Classes.CameraItemInfo.CameraItemInfo> CameraInfoById;
            public Dictionary<string, ElementId> IdByLinkId;
            /// <summary>
            /// Must be created by the caller before IndexElements, which only adds to it.
            /// </summary>
            public List<ElementId> StaleElementIds;
            public Dictionary<ElementId, Element> ElementsById;
            public Dictionary<string, Element> ElementsByLinkId;

            internal void CollectCameraElements()
            {
                var categories = new List<BuiltInCategory>
                {
                    BuiltInCategory.OST_SecurityDevices,
                    BuiltInCategory.OST_ElectricalEquipment
                };

                var foundElements = Owner.uiDocument.Document.GetElements(categories, true).ToList();

                // Of all security device and electrical equipment elements, only those for which
                // AxisCamera.IsZenneRia returns true are kept; non-family instances are passed as
                // null.
                Elements = foundElements.Where(a => AxisCamera.IsZenneRia(a as FamilyInstance)).ToList();
            }

            internal void BuildCameraItemInfo()
            {
                // The helper receives an open transaction, and rolling it back afterwards discards
                // any document changes made while the infos were built.
                using (var tran = new Transaction(Owner.uiDocument.Document, "test"))
                {
                    tran.Start();
                    CameraInfoById = SiteDesignerHelpers.GetCameraItemInfos(Owner.uiDocument,
                        Elements.Select(DelegateCache.Instance.GetElementId).ToList(), tran);
                    tran.RollBack();
                }
            }

            internal void IndexElements()
            {
                IdByLinkId = new Dictionary<string, ElementId>();

                // Loop through Targets with element sources
                foreach (var sourceItems in CameraInfoById)
                {
                    // Entries with no Site Designer link id are left out of every index and are
                    // never marked stale.
                    if (string.IsNullOrEmpty(sourceItems.Value.SiteDesignerLinkId)) continue;

                    // A stored ElementId that differs from the element's own id marks the element
                    // as stale. For example, a key of 205 holding a stored id of 101 goes to
                    // StaleElementIds and is not indexed.
                    if (sourceItems.Value.ElementId.HasValue && sourceItems.Value.ElementId.Value != sourceItems.Key.GetValue())
                    {
                        StaleElementIds.Add(sourceItems.Key);
                        continue;
                    }

                    // When two elements share a link id, the first one enumerated keeps the
                    // mapping.
                    if (!IdByLinkId.ContainsKey(sourceItems.Value.SiteDesignerLinkId))
                    {
                        IdByLinkId[sourceItems.Value.SiteDesignerLinkId] = sourceItems.Key;
                    }
                }

                ElementsById = Elements.ToDictionary(a => a.Id);

                // Only elements passing HasUniqueId are keyed here. ResolveSettingsItems uses this
                // map as its fallback lookup.
                ElementsByLinkId = Elements.Where(DelegateCache.Instance.HasUniqueId)
                    .ToDictionary(DelegateCache.Instance.BuildUniqueIdKey);
            }

            internal void DeleteStaleEntities()
            {
                // With nothing stale, no transaction is opened.
                if (StaleElementIds.Count == 0) return;

                // Uses the schema loaded by LoadSchema when present, otherwise reads it from the
                // document.
                var schema = Owner.schema ?? SiteDesignerHelpers.GetSchema(Owner.uiDocument.Document);

                using (var upperTransaction = new Transaction(Owner.uiDocument.Document, "Associate to Site Designer"))
                {
                    upperTransaction.Start();

                    foreach (var removedItem in StaleElementIds)
                    {
                        var element = Owner.uiDocument.Document.GetElement(removedItem);
                        // Elements that no longer resolve, or that carry no entity of this schema,
                        // are skipped but still logged as removed.
                        if (element != null)
                        {
                            var item = element.GetEntity(schema);
                            if (item?.Schema != null)
                            {
                                element.DeleteEntity(schema);
                            }
                        }

                        Owner.logger.Info($"Element deleted: {removedItem.GetValue()} (Site Designer entity removed)");
                    }

                    // All removals are committed together in one transaction.
                    upperTransaction.Commit();
                }
            }

            internal void ResolveSettingsItems()
            {
                foreach (var setting in Owner.settingsItems)
                {
                    Element element = null;

                    // Lookup order is the setting's LinkedId through IdByLinkId to ElementsById,
                    // then SettingsItem.linkedId through ElementsByLinkId. For example, a LinkedId
                    // missing from IdByLinkId falls through to the second lookup.
                    if (!string.IsNullOrEmpty(setting.LinkedId) && IdByLinkId.TryGetValue(setting.LinkedId, out var elementId))
                    {
                        ElementsById.TryGetValue(elementId, out element);
                    }

                    if (element == null && !string.IsNullOrEmpty(setting.SettingsItem.linkedId))
                    {
                        ElementsByLinkId.TryGetValue(setting.SettingsItem.linkedId, out element);
                    }

                    // If neither lookup finds an element, any previous ElementId binding is
                    // cleared.
                    if (element == null)
                    {
                        if (setting.SettingsItem.ElementId.HasValue)
                        {
                            setting.SettingsItem.ElementId = null;
                        }
                    }
                    else
                    {
                        // The found element's numeric id overwrites whatever id was stored before.
                        setting.SettingsItem.ElementId = element.Id.GetValue();
                    }
                }
            }
        }

        private sealed class LensLogger
        {
            public HashSet<long> UsedLensIds;
            public SettingsItemBinding LensContext;

            internal bool IsUnusedLens(Classes.SiteDesignerSettings.Lens lens)
            {
                // A lens counts as available when its piaId is not already in UsedLensIds. The
                // result is logged against the bound settings item's name.
                var isUnused = !UsedLensIds.Contains(lens.piaId.Value);

                LensContext.Context.SettingsForm.logger.Debug(
                    $"Lens check for {LensContext.Item.Name}: lens {lens.piaId.Value} ({lens.name}) is {(isUnused ? "available" : "already used")}");

                return isUnused;
            }
        }

        private sealed class SettingsItemBinding
        {
            /// <summary>
            /// Pairs a settings item with its filter scope, giving LensLogger access to the item
            /// name and the form's logger.
            /// </summary>
            public Classes.SiteDesignerSettings.SiteDesignerSettingsItem Item;
            public ProductFilterScope Context;
        }
    }
}
