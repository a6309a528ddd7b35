/*
 * Keeps the form's settings items in step with the Revit model. One nested context deletes this
 * form's extensible-storage entities from stale elements and re-binds each settings item to an
 * element found through its link ids. The other fills the settings-item list from the saved
 * settings, tagging each item with model availability and, for cameras, whether any lens is
 * unavailable. BuildSettingsItems reads ProductsByPiaId, so CollectAvailableProducts must run
 * first. It also adds to OwnerForm.settingsItems without clearing it, so ClearItems is needed
 * beforehand to avoid duplicates.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Element = Autodesk.Revit.DB.Element;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        private sealed partial class LinkLookupContext
        {
            /// <summary>
            /// Removes the schema entity from every element listed in StaleElementIds inside a
            /// single transaction. When the set is empty it returns before any transaction is
            /// created.
            /// </summary>
            internal void RemoveSchemaEntities()
            {
                if (StaleElementIds.Count == 0)
                {
                    return;
                }
                // Uses the schema the form already holds and only loads it from the document when
                // that field is null.
                Schema entitySchema = SettingsForm.schema ?? SettingsLoader.GetSchema(SettingsForm.uiDocument.Document);
                Transaction transaction = new Transaction(SettingsForm.uiDocument.Document, StringLookup.GetString(996078366));
                try
                {
                    transaction.Start();
                    foreach (ElementId item in StaleElementIds)
                    {
                        // Ids whose element no longer exists, or whose element carries no entity
                        // of this schema, are not passed to DeleteEntity.
                        Element element = SettingsForm.uiDocument.Document.GetElement(item);
                        if (element != null && element.GetEntity(entitySchema)?.Schema != null)
                        {
                            element.DeleteEntity(entitySchema);
                        }
                        SettingsForm.logger.Info($"SiteDesigner platform {ElementIdExtension.GetValue(item)} was successfully deleted");
                    }
                    // Commit is reached only when no exception was thrown; otherwise the finally
                    // block disposes the started transaction uncommitted, which Revit rolls back.
                    transaction.Commit();
                }
                finally
                {
                    ((IDisposable)transaction).Dispose();
                }
            }

            /// <summary>
            /// Each item is matched in two steps: its LinkedId is mapped to an ElementId and then
            /// to an element, and if that fails SettingsItem.linkedId is looked up directly in
            /// ElementsByLinkedId. A match stores the element's id value on the item; no match
            /// clears it. For example, an item with LinkedId "x" maps through LinkedElementIds to
            /// id 1200; if ElementsById holds 1200, ElementId becomes 1200.
            /// </summary>
            internal void RelinkSettingsItems()
            {
                foreach (SiteDesignerSettingsItem settingsItem in SettingsForm.settingsItems)
                {
                    Element element = null;
                    if (!string.IsNullOrEmpty(settingsItem.LinkedId) && LinkedElementIds.TryGetValue(settingsItem.LinkedId, out ElementId linkedElementId))
                    {
                        ElementsById.TryGetValue(linkedElementId, out element);
                    }
                    if (element == null && !string.IsNullOrEmpty(settingsItem.SettingsItem.linkedId))
                    {
                        ElementsByLinkedId.TryGetValue(settingsItem.SettingsItem.linkedId, out element);
                    }
                    if (element == null)
                    {
                        // The property is only written when it currently holds a value.
                        if (settingsItem.SettingsItem.ElementId.HasValue)
                        {
                            settingsItem.SettingsItem.ElementId = null;
                        }
                    }
                    else
                    {
                        settingsItem.SettingsItem.ElementId = ElementIdExtension.GetValue(element.Id);
                    }
                }
            }
        }

        private sealed partial class DataSourceBuildContext
        {
            public SiteDesignerSettingsForm OwnerForm;
            /// <summary>
            /// Filled by CollectAvailableProducts and keyed by
            /// DelegateCache.Handlers.GetProductKey. It stays null until that runs.
            /// </summary>
            public Dictionary<long, ProductNew> ProductsByPiaId;
            /// <summary>
            /// Each Cached*Filter delegate is created on first use through ??= style assignment and
            /// then reused by later calls.
            /// </summary>
            public Func<ProductNew, bool> CachedSystemFilter;
            public Func<ProductNew, bool> CachedAvailableFilter;
            public Func<ProductNew, bool> CachedCountFilter;
            public Func<ProductNew, bool> CachedProductFilter;
            public Func<ProductNew, bool> CachedOtherFilter;

            internal void ClearItems()
            {
                OwnerForm.settingsItems.Clear();
            }

            internal void FilterProductsBySystem()
            {
                _allProducts.Where(CachedSystemFilter ?? (CachedSystemFilter = new Func<ProductNew, bool>(MatchesSelectedSystem))).ToList();
            }

            /// <summary>
            /// ProductSystem is lower-cased but selectedCameraName is not, so matching requires the
            /// selected name to be stored in lower case. A null ProductSystem yields null and
            /// matches only a null selected name.
            /// </summary>
            internal bool MatchesSelectedSystem(ProductNew product)
            {
                return product.ProductSystem?.ToLower() == OwnerForm.selectedCameraName;
            }

            internal void CollectAvailableProducts()
            {
                List<ProductNew> list = _allProducts.Where(CachedAvailableFilter ?? (CachedAvailableFilter = new Func<ProductNew, bool>(MatchesSystemForAvailable))).ToList();
                // ToDictionary throws if two available products produce the same key.
                ProductsByPiaId = list.ToDictionary(DelegateCache.Handlers.GetProductKey);
            }

            internal bool MatchesSystemForAvailable(ProductNew product)
            {
                return product.ProductSystem?.ToLower() == OwnerForm.selectedCameraName;
            }

            internal bool MatchesSystemForCount(ProductNew product)
            {
                return product.ProductSystem?.ToLower() == OwnerForm.selectedCameraName;
            }

            internal void BuildSettingsItems()
            {
                // Without loaded settings nothing is added, so the list stays as ClearItems left
                // it.
                if (OwnerForm.settings == null)
                {
                    return;
                }
                // Holds the Ids of products in the selected system. Availability is decided by
                // whether a settings item's piaId appears among these Ids.
                HashSet<long> hashSet = new HashSet<long>(_products.Where(CachedProductFilter ?? (CachedProductFilter = new Func<ProductNew, bool>(MatchesSystemForProducts))).Select((ProductNew a) => a.Id));
                foreach (SettingsItem item2 in OwnerForm.settings.Settings.items.All)
                {
                    ProductNew value = null;
                    if (item2.piaId.HasValue)
                    {
                        // A piaId with no entry in ProductsByPiaId leaves value null, and the item
                        // is still built with a null product.
                        ProductsByPiaId.TryGetValue(item2.piaId.Value, out value);
                    }
                    SiteDesignerSettingsItem siteDesignerSettingsItem = new SiteDesignerSettingsItem(item2, value);

                    // No piaId gives Unknown, a piaId in the set gives Available, and any other
                    // piaId gives ComingSoon. For example, piaId 42 gives Available when a
                    // matching product has Id 42.
                    if (!item2.piaId.HasValue)
                    {
                        siteDesignerSettingsItem.ModelAvailability = ModelAvailability.Unknown;
                    }
                    else if (hashSet.Contains(item2.piaId.Value))
                    {
                        siteDesignerSettingsItem.ModelAvailability = ModelAvailability.Available;
                    }
                    else
                    {
                        siteDesignerSettingsItem.ModelAvailability = ModelAvailability.ComingSoon;
                    }

                    // The lens check runs only for cameras that have at least one lens and a
                    // piaId, because the lens cache is keyed by that piaId.
                    if (item2 is Camera camera && camera.lenses != null && camera.lenses.Count > 0 && item2.piaId.HasValue)
                    {
                        Dictionary<int, long> dictionary2 = SDCache.GetSDLensCache(item2.piaId.Value);
                        OwnerForm.logger.Debug($"{item2.name} [PIA:{item2.piaId.Value}]: Total lenses: {camera.lenses.Count} -> Cached lenses: {((dictionary2 == null) ? "(null)" : $"{dictionary2.Count}")}");
                        if (dictionary2 != null)
                        {
                            LensFilterContext lensFilter = new LensFilterContext();
                            lensFilter.Owner = this;
                            // The cached dictionary's values are collected into a set, and the
                            // LensFilterContext tests each lens against them.
                            lensFilter.CachedLensIds = new HashSet<long>(dictionary2.Values);
                            // Only lenses with a piaId are tested. One lens that IsUnavailable
                            // rejects is enough to flag the camera.
                            siteDesignerSettingsItem.HasUnavailableLens = camera.lenses.Where((Lens a) => a.piaId.HasValue).Any(lensFilter.IsUnavailable);
                        }
                        else
                        {
                            // With no cache entry for this camera, each lens with a piaId is
                            // logged before the shared handler decides availability.
                            foreach (Lens item in camera.lenses.Where((Lens a) => a.piaId.HasValue))
                            {
                                OwnerForm.logger.Debug($"Unscanned lens: PIA={item.piaId.Value} Name={item.name}");
                            }
                            // This branch tests every lens, including those without a piaId.
                            siteDesignerSettingsItem.HasUnavailableLens = camera.lenses.Any(DelegateCache.Handlers.IsUnavailableLens);
                        }
                        if (siteDesignerSettingsItem.HasUnavailableLens)
                        {
                            OwnerForm.logger.Debug("Camera " + item2.name + " has unavailable lenses");
                        }
                    }

                    // Every settings item is added whatever its availability or lens result.
                    OwnerForm.settingsItems.Add(siteDesignerSettingsItem);
                }
            }

            internal bool MatchesSystemForProducts(ProductNew product)
            {
                return product.ProductSystem?.ToLower() == OwnerForm.selectedCameraName;
            }

            internal bool MatchesSystemForAll(ProductNew product)
            {
                return product.ProductSystem?.ToLower() == OwnerForm.selectedCameraName;
            }

            internal void RefreshForm()
            {
                OwnerForm.MeasureInitialization();
            }

            /// <summary>
            /// Replaces _existingCameras with a new BindingList, holding elements from the
            /// security-device and electrical-equipment categories that pass IsExistingCamera.
            /// </summary>
            internal void LoadExistingCameras()
            {
                List<BuiltInCategory> categories = new List<BuiltInCategory>
                {
                    BuiltInCategory.OST_SecurityDevices,
                    BuiltInCategory.OST_ElectricalEquipment
                };
                List<Element> elements = DocumentExtension.GetElements(OwnerForm.uiDocument.Document, categories, true).ToList();
                List<Element> cameras = elements.Where(DelegateCache.Handlers.IsExistingCamera).ToList();
                _existingCameras = new BindingList<Element>(cameras);
            }
        }
    }
}
