/*
 * Small helper objects on the settings form supply predicates, key selectors and update actions
 * for LINQ queries over products, Revit elements, settings items and import/export log entries.
 * DelegateCache works on the lists _products, _allProducts, _existingCameras and
 * _existingCamerasAsElements, and keeps some of its own methods or lambdas in delegate fields
 * after their first use. Each context class carries its inputs in public fields, which must be set
 * before its methods are called, because the methods compare against those fields.
 * ProductImageContext finds settings items whose product image name matches ImageName and gives
 * them a placeholder image, refreshing only the tiles that have a live row.
 */
#pragma warning disable IDE1006
// ReSharper disable UseObjectOrCollectionInitializer

// ReSharper disable RedundantCast
// ReSharper disable RedundantIfElseBlock
// ReSharper disable RedundantTypeArgumentsOfMethod

#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using Autodesk.Revit.DB;
using Element = Autodesk.Revit.DB.Element;
using View = Autodesk.Revit.DB.View;
using Settings = PelteDex.PluginSettings.Settings;

#endregion

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Обновление путей сохраненных в настройках для статических ссылок _allProducts и _products 
            /// </summary>
            internal void ApplyLocalFolderBase()
            {
                // All stops at the first false result, and this lambda always returns true, so
                // every product is visited. The lambda is created on the first call and kept in
                // LocalFolderFilter for later calls. An empty list leaves it uncalled.
                _products.All(LocalFolderFilter ?? (LocalFolderFilter = a =>
                {
                    a.LocalFolderBase = Settings.CommonLocalFolderBase;
                    return true;
                }));

                // The delegate to the SetLocalFolderBase method of the object held in Instance is
                // stored in AllProductsFilter on first use. Like the lambda above, it always
                // returns true, so All walks the whole list.
                _allProducts.All(AllProductsFilter ?? (AllProductsFilter = Instance.SetLocalFolderBase));
            }

            /// <summary>
            /// Returning true is what lets an All call over a product list continue to the last
            /// item.
            /// </summary>
            internal bool SetLocalFolderBase(ProductNew product)
            {
                product.LocalFolderBase = Settings.CommonLocalFolderBase;
                return true;
            }

            internal long GetProductId(ProductNew product)
            {
                return product.Id;
            }

            internal long GetProductIdValue(ProductNew product)
            {
                return product.Id;
            }

            internal bool HasLensPiaId(Lens lens)
            {
                return lens.piaId.HasValue;
            }

            internal bool HasLensPiaIdCheck(Lens lens)
            {
                return lens.piaId.HasValue;
            }

            internal bool IsAxisCameraObject(Element element)
            {
                // Elements that are not FamilyInstance reach IsZenneRia as null.
                return AxisCamera.IsZenneRia(element as FamilyInstance);
            }

            /// <summary>
            /// Joins key and value with a separator from the string table, so the pair (3, 42)
            /// becomes "3", the separator, then "42".
            /// </summary>
            internal string FormatKeyValue(KeyValuePair<int, long> pair)
            {
                return $"{pair.Key}{StringTable.bwk(-1962653749)}{pair.Value}";
            }

            internal void ResetExistingCameraElements()
            {
                // Clearing first means repeated calls rebuild the element list instead of
                // appending duplicates. It ends with one SiteDesignerElement per existing camera,
                // in the same order.
                _existingCamerasAsElements.Clear();

                foreach (var item in _existingCameras)
                {
                    _existingCamerasAsElements.Add(new SiteDesignerElement(item));
                }
            }

            internal bool IsZenneRiaElement(Element element)
            {
                // Gives the same result as IsAxisCameraObject. An element that is not a
                // FamilyInstance is passed on as null.
                return AxisCamera.IsZenneRia(element as FamilyInstance);
            }

            internal string NormalizeText(string text)
            {
                return text;
            }

            internal ElementId GetElementId(Element element)
            {
                return element.Id;
            }

            internal bool HasUniqueId(Element element)
            {
                // Used as a filter, so that BuildUniqueIdKey is only applied to elements that have
                // a UniqueId.
                return element.UniqueId != null;
            }

            internal string BuildUniqueIdKey(Element element)
            {
                // The key is a fixed prefix from the string table followed by the element's
                // UniqueId.
                return StringTable.bwk(-1962647815) + element.UniqueId;
            }

            internal ProductNew GetItemProduct(SiteDesignerSettingsItem item)
            {
                return item.ProductNew;
            }

            internal bool HasProduct(ProductNew product)
            {
                return product != null;
            }

            internal string GetProductImage(ProductNew product)
            {
                return product.Image;
            }

            internal bool IsNotNullOrEmpty(string value)
            {
                return !string.IsNullOrEmpty(value);
            }

            internal string GetProductImageName(ProductNew product)
            {
                return product.Image;
            }

            internal ProductNew GetFirstProduct(IGrouping<string, ProductNew> group)
            {
                // Groups produced by GroupBy always contain at least one item, so First does not
                // throw on them.
                return group.First();
            }

            internal void LoadSettings()
            {
                Settings.Load();
            }

            internal void ClearSdCache()
            {
                // Drops the family types held in SDCache, so that they are read again the next
                // time they are needed.
                global::PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.SDCache.ClearFamilyTypes();
            }

            internal string GetViewName(View view)
            {
                return view.Name;
            }

            internal string BuildProductDescription(ProductNew product)
            {
                // Concatenates Id, ProductSystem and Name, with a fixed text from the string table
                // before each part.
                return $"{StringTable.bwk(-1962653758)}{product.Id}{StringTable.bwk(-1962653736)}{product.ProductSystem}{StringTable.bwk(-1962653784)}{product.Name}";
            }

            internal long GetGroupKey(IGrouping<long, ProductNew> group)
            {
                return group.Key;
            }

            internal bool MessageMatchesFilter(SDImportExportLogItem item)
            {
                // Case-insensitive search for either of two fixed texts. A null message makes both
                // ?. expressions null, and null >= 0 is false, so entries without a message never
                // match.
                return item.message?.IndexOf(StringTable.bwk(-1962653766), StringComparison.OrdinalIgnoreCase) >= 0
                    || item.message?.IndexOf(StringTable.bwk(-1962653799), StringComparison.OrdinalIgnoreCase) >= 0;
            }

            internal bool IsErrorLogItem(SDImportExportLogItem item)
            {
                return item.itemType == SDImportExportLogItemType.Error;
            }

            internal bool IsWarningLogItem(SDImportExportLogItem item)
            {
                return item.itemType == SDImportExportLogItemType.Warning;
            }

            internal bool HasErrorType(SDImportExportLogItem item)
            {
                return item.itemType == SDImportExportLogItemType.Error;
            }

            internal bool IsInfoLogItem(SDImportExportLogItem item)
            {
                return item.itemType == SDImportExportLogItemType.Info;
            }

            internal bool IsRegularViewType(View view)
            {
                // Only floor plans that are not view templates pass.
                return view.ViewType == ViewType.FloorPlan && !view.IsTemplate;
            }

            internal bool IsNotTemplateView(View view)
            {
                return !view.IsTemplate;
            }
        }

        /// <summary>
        /// TargetElementId and SettingsItem must be assigned before the match methods run.
        /// MatchesSettingsElementId throws if SettingsItem is null.
        /// </summary>
        private sealed class DeleteContext
        {
            public ElementId TargetElementId;
            public SiteDesignerSettingsItem SettingsItem;

            internal bool MatchesElementId(Element element)
            {
                return element.Id == TargetElementId;
            }

            internal bool MatchesSettingsElementId(SiteDesignerElement element)
            {
                return element.ElementId == SettingsItem.ElementId;
            }
        }

        private sealed class ItemActionContext
        {
            public SiteDesignerSettingsItem SettingsItem;
            public SiteDesignerSettingsForm Form;

            internal bool MatchesPiaSystem(ProductNew product)
            {
                // Matches on both PiaId and the lower-cased product system compared with the
                // form's _logName. A product with a null ProductSystem matches only when _logName
                // is also null.
                return product.Id == SettingsItem.PiaId && product.ProductSystem?.ToLower() == Form._logName;
            }

            internal bool MatchesPiaSystemAlt(ProductNew product)
            {
                return product.Id == SettingsItem.PiaId && product.ProductSystem?.ToLower() == Form._logName;
            }
        }

        private sealed class CameraContext
        {
            public AxisCamera Camera;

            internal bool MatchesCameraPiaId(ProductNew product)
            {
                // Matches a product to the camera by comparing product Id with the camera's PIAID.
                // Camera must be set first.
                return product.Id == Camera.PIAID;
            }
        }

        private sealed class LinkLookup
        {
            public CameraItemInfo CameraInfo;

            internal bool MatchesLinkedId(SiteDesignerSettingsItem item)
            {
                // Finds the settings item whose LinkedId equals the camera info's
                // SiteDesignerLinkId.
                return item.LinkedId == CameraInfo.SiteDesignerLinkId;
            }
        }

        private sealed class ElementMatchContext
        {
            public ElementId ElementId;

            internal bool MatchesElement(Element element)
            {
                return element.Id == ElementId;
            }

            internal bool MatchesElementIdValue(SiteDesignerElement element)
            {
                // SiteDesignerElement stores the id as a number, so the Revit ElementId is turned
                // into its numeric value with ElementIdExtension.GetValue before the comparison.
                return element.ElementId == ElementIdExtension.GetValue(ElementId);
            }
        }

        private sealed class ElementImportContext
        {
            public ElementId TargetId;

            internal bool MatchesElementIdentity(Element element)
            {
                return element.Id == TargetId;
            }
        }

        private sealed class ElementLookup
        {
            public ElementId ViewElementId;

            internal bool MatchesViewElement(Element element)
            {
                return element.Id == ViewElementId;
            }
        }

        private sealed class ItemLinkContext
        {
            public long ElementIdValue;

            internal bool MatchesSettingsItemId(SiteDesignerSettingsItem item)
            {
                // Compares the nested SettingsItem.ElementId with the numeric id held in
                // ElementIdValue.
                return item.SettingsItem.ElementId == ElementIdValue;
            }
        }

        /// <summary>
        /// ImageName, PlaceholderImage, Form and OperationName must be set before use. UpdateCount
        /// grows with each match found by MatchesImageName.
        /// </summary>
        private sealed class ProductImageContext
        {
            public string ImageName;
            public int UpdateCount;
            public SiteDesignerSettingsForm Form;
            public System.Drawing.Image PlaceholderImage;
            public string OperationName;

            internal bool MatchesImageName(SiteDesignerSettingsItem item)
            {
                var p = item.ProductNew;
                if (p == null)
                    return false;

                // The image name is Image when it is set. Otherwise it is the Id plus a fixed
                // suffix when the Id is positive, so an empty Image with Id 15 gives "15" plus
                // that suffix. Otherwise it is null, which never equals a non-null ImageName.
                var src = string.IsNullOrEmpty(p.Image)
                    ?  (p.Id > 0 ? $"{p.Id}{StringTable.bwk(-1962651950)}" : null)
                    :   p.Image;

                var matches = string.Equals(src, ImageName, StringComparison.OrdinalIgnoreCase);
                // Counting happens inside the predicate, so UpdateCount reflects how many items a
                // query has tested and found matching.
                if (matches)
                    UpdateCount++;

                return matches;
            }

            /// <summary>
            /// Обновление данных 'PictureImage' в таблице "Все продукты"
            /// </summary>
            internal void ApplyPlaceholderImages()
            {
                // Stops before any row refresh is attempted on a grid that has been disposed.
                if (Form.gridControl.IsDisposed)
                    return;

                var count = 0;

                // The loop index is used as the data source index, so GetRowHandle can map each
                // settings item to its tile row.
                for (var i = 0; i < Form.settingsItems.Count; i++)
                {
                    var p = Form.settingsItems[i].ProductNew;
                    if (p == null)
                        continue;

                    // Builds the image name the same way as MatchesImageName, so both methods
                    // agree on which items match.
                    var src = string.IsNullOrEmpty(p.Image)
                        ?  (p.Id > 0 ? $"{p.Id}{StringTable.bwk(-1962651950)}" : null)
                        :   p.Image;

                    if (!string.Equals(src, ImageName, StringComparison.OrdinalIgnoreCase))
                        continue;

                    // подстраховка: держим и internal-кэш в актуальном состоянии
                    _ = p.ImageInternal;
                    // Every matching item gets the same PlaceholderImage instance.
                    p.ImageInternal = PlaceholderImage;

                    // обновляем только если строка жива
                    int handle = Form.tileView.GetRowHandle(i);

                    // A negative handle means the view has no row for that data source index, so
                    // the item's image is updated but no tile is refreshed or counted.
                    if (handle >= 0)
                    {
                        Form.tileView.RefreshRow(handle);
                        count++;
                    }
                }

                // The log line holds the operation name and the number of refreshed tiles. When
                // nothing was refreshed, a separate message with only the operation name is
                // written.
                if (count > 0)
                    Form.logger.Debug($"{StringTable.bwk(-1962651684)}{OperationName}{StringTable.bwk(-1962651720)}{count}{StringTable.bwk(-1962651773)}");
                else
                    Form.logger.Debug(StringTable.bwk(-1962651748) + OperationName + StringTable.bwk(-1962653609));
            }
        }

        private sealed partial class ProductFilterScope
        {
            /// <summary>
            /// SettingsForm must be set before any method runs, since each one reads the form's
            /// settingsItems or _logName.
            /// </summary>
            public SiteDesignerSettingsForm SettingsForm;
            public Dictionary<long, ProductNew> ProductsById;
            public Func<ProductNew, bool> SystemFilter;
            public Func<ProductNew, bool> SelectedSystemFilter;
            public Func<ProductNew, bool> SelectedSystemPredicate;
            public Func<ProductNew, bool> SystemOfProductsPredicate;
            public Func<ProductNew, bool> SystemOfAllPredicate;

            internal void ClearFilteredProducts()
            {
                SettingsForm.settingsItems.Clear();
            }

            internal void FilterAllProducts()
            {
                // Filters all products down to the form's product system. The MatchesProductSystem
                // delegate is stored in SystemFilter on first use.
                _allProducts.Where(SystemFilter ?? (SystemFilter = MatchesProductSystem)).ToList();
            }

            internal bool MatchesProductSystem(ProductNew product)
            {
                // Only the product system is lower-cased, so a match needs _logName to be held in
                // lower case already.
                return product.ProductSystem?.ToLower() == SettingsForm._logName;
            }
        }
    }
}
