/*
 * Defines a nested helper inside the product selector form that pairs static delegate fields with
 * small instance methods serving as LINQ predicates and projections over products, site-designer
 * settings, data columns and display units. The delegate fields start out null, and some methods
 * fill one in on first use, either with a lambda or with a method bound to SharedInstance, then
 * reuse it on later calls. The settings helpers walk controllers to doors to side A or B to
 * readers, and items to accessories to ids, with filters that test for a non-empty list before the
 * projection that dereferences it. Product helpers read selection state, image, category and
 * property values, and two of them stamp the common local folder on a product while returning
 * true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PluginSettings;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraEditors;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout.Helpers;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using TelnoBex.Classes;
using PelteDex.PridaDor;
using System.Threading.Tasks;
using System.Net.Http;
using DevExpress.XtraSplashScreen;
using System.Text.Json;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using DevExpress.Utils;
using DevExpress.XtraDialogs;
using System.IO.Compression;
using Microsoft.ApplicationInsights;
using log4net;
using System.Net.Mime;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Configuration.Assemblies;
using static PelteDex.frmProductSelector;
using DevExpress.Docs;
using DevExpress.Spreadsheet;
using DevExpress.XtraEditors.Controls;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Text.Json.Nodes;
using Autodesk.Revit.DB.Events;


namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Every delegate field here is null until assigned; within this class,
            /// AccessoryPiaIdSelector, DoorHasReadersFilter and DoorSideAReadersSelector are filled
            /// lazily by the methods below and then reused instead of being rebuilt per call.
            /// </summary>
            public static Func<ProductNew, bool> ProductAvailableFilter;
            public static Func<ProductNew, bool> ProductVisibleFilter;
            public static Func<SiteDesignerSettings.SettingsItem, long?> SettingsItemPiaIdSelector;
            public static Func<SiteDesignerSettings.SettingsItem, bool> SettingsItemHasAccessoriesFilter;
            public static Func<SiteDesignerSettings.Accessory, long?> AccessoryPiaIdSelector;
            public static Func<SiteDesignerSettings.SettingsItem, IEnumerable<long?>> SettingsItemPiaIdsSelector;
            public static Func<SiteDesignerSettings.Physicalaccesscontroller, bool> ControllerHasDoorsFilter;
            public static Func<SiteDesignerSettings.Door, bool> DoorHasReadersFilter;
            public static Func<SiteDesignerSettings.Door, IEnumerable<SiteDesignerSettings.SettingsItem>> DoorSideAReadersSelector;
            public static Func<SiteDesignerSettings.Physicalaccesscontroller, IEnumerable<SiteDesignerSettings.SettingsItem>> ControllerReadersSelector;
            public static Func<SiteDesignerSettings.Physicalaccesscontroller, bool> ControllerHasDoorsFilterB;
            public static Func<SiteDesignerSettings.Door, bool> DoorHasReadersFilterB;
            public static Func<SiteDesignerSettings.Door, IEnumerable<SiteDesignerSettings.SettingsItem>> DoorSideBReadersSelector;
            public static Func<SiteDesignerSettings.Physicalaccesscontroller, IEnumerable<SiteDesignerSettings.SettingsItem>> ControllerReadersSelectorB;
            public static Func<SiteDesignerSettings.SettingsItem, long?> SettingsItemPiaIdSelectorB;
            public static Func<SiteDesignerData.Child, long?> ChildProductIdSelector;
            public static Func<DisplayUnits, bool> DisplayUnitValueFilter;
            public static Func<ProductNew, string> ProductImageSelector;
            public static Func<ProductNew, string> ProductCategorySelector;
            public static Func<string, bool> NonEmptyTextFilter;
            public static Func<ProductNew, string> ProductKeySelector;
            public static Func<IGrouping<string, ProductNew>, ProductNew> GroupFirstSelector;
            public static Action<Task> TaskContinuationAction;
            public static Func<ProductNew, bool> ProductSelectedFilter;
            public static Func<ProductNew, bool> ProductCheckedFilter;
            public static Func<ProductNew, ProductGroupKey<string, string>> ProductGroupKeySelector;
            public static Func<IGrouping<ProductGroupKey<string, string>, ProductNew>, ProductNew> ProductGroupFirstSelector;
            public static Func<ProductNew, bool> ProductMarkedFilter;
            public static Func<ProductNew, bool> ProductFlaggedFilter;
            public static Func<DataColumn, bool> ColumnNameFilterA;
            public static Func<DataColumn, bool> ColumnNameFilterB;
            public static Func<ProductNew, bool> ProductAvailabilityFilter;
            public static Func<ProductNew, bool> ProductEnabledFilter;
            public static Func<DisplayUnits, bool> DisplayUnitsFilterB;
            public static Func<long?, bool> LongValueFilter;
            public static Func<CriteriaOperator, CriteriaOperator> CriteriaPassThrough;
            public static Func<ProductNew, string> ProductTitleSelector;
            public static Func<ProductNew, string> ProductSubtitleSelector;
            public static Func<ProductNew, string> ProductCodeSelector;
            public static Func<ProductNew, bool> ProductHasTagsFilter;
            public static Func<ProductNew, IEnumerable<string>> ProductTagsSelector;
            public static Func<ProductNew, bool> ProductHasCategoriesFilter;
            public static Func<ProductNew, IEnumerable<string>> ProductCategoriesSelector;
            public static Func<ProductNew, int?> ProductVideoResolutionSelector;
            public static Func<ProductNew, string> ProductMaxResolutionSelector;
            public static Func<ProductNew, int> ProductTempMaxSelector;
            public static Func<ProductNew, int> ProductTempMinSelector;
            public static Func<ProductNew, bool> ProductHasOfficialFilter;
            public static Func<ProductNew, bool> ProductActiveFilter;
            public static Func<ProductNew, bool> ProductVisibleFilterB;
            public static Func<ProductNew, bool> ProductPublishedFilter;
            public static Func<ProductNew, int> ProductSortOrderSelector;
            public static Func<ProductNew, int> ProductRankSelector;
            public static Func<ProductNew, bool> ProductFlagFilterA;
            public static Func<ProductNew, bool> ProductFlagFilterB;
            public static Func<ProductNew, bool> ProductFlagFilterC;
            public static Func<ProductNew, bool> ProductFlagFilterD;

            /// <summary>
            /// The class keeps no instance state, so this one instance is enough to bind its
            /// instance methods into the static delegate fields, as SelectDoorSideAReaders does
            /// with DoorSideAHasReaders.
            /// </summary>
            public static readonly DelegateCache SharedInstance = new DelegateCache();

            internal bool GetSelectedState(ProductNew product)
            {
                return product.Selected;
            }

            /// <summary>
            /// Clears the flag and returns true, so it can run as a Where predicate that passes
            /// every product while deselecting each one it visits.
            /// </summary>
            internal bool DeselectProduct(ProductNew product)
            {
                product.Selected = false;
                return true;
            }

            internal long? ReadPiaId(SiteDesignerSettings.SettingsItem item)
            {
                return item.piaId;
            }

            /// <summary>
            /// The null-conditional makes a missing list compare as null &gt; 0, which is false, so
            /// null and empty accessory lists are treated alike.
            /// </summary>
            internal bool ItemHasAccessories(SiteDesignerSettings.SettingsItem item)
            {
                return item.accessories?.Count > 0;
            }

            /// <summary>
            /// Unlike ItemHasAccessories, this dereferences accessories directly, so a null list
            /// makes Select throw; items should be filtered through ItemHasAccessories first.
            /// </summary>
            internal IEnumerable<long?> SelectAccessoryIds(SiteDesignerSettings.SettingsItem item)
            {
                // The check-then-assign has no lock; two threads arriving together may both
                // assign, but each stores an equivalent lambda, so the result is the same.
                if (AccessoryPiaIdSelector == null)
                    AccessoryPiaIdSelector = accessory => accessory.piaId;
                return item.accessories.Select(AccessoryPiaIdSelector);
            }

            internal bool ControllerHasAnyDoors(SiteDesignerSettings.Physicalaccesscontroller controller)
            {
                return controller.doors?.Count > 0;
            }

            /// <summary>
            /// controller.doors must be non-null here, since Where is called on it directly;
            /// ControllerHasAnyDoors returns false for null or empty lists and suits filtering
            /// controllers beforehand.
            /// </summary>
            internal IEnumerable<SiteDesignerSettings.SettingsItem> SelectDoorSideAReaders(SiteDesignerSettings.Physicalaccesscontroller controller)
            {
                if (DoorHasReadersFilter == null)
                    DoorHasReadersFilter = SharedInstance.DoorSideAHasReaders;
                // Filtering first keeps SelectMany from receiving a null reader list: for doors d1
                // with two side-A readers and d2 with sideA null, d2 is dropped and the result
                // holds d1's two readers.
                IEnumerable<SiteDesignerSettings.Door> doors = controller.doors.Where(DoorHasReadersFilter);
                if (DoorSideAReadersSelector == null)
                    DoorSideAReadersSelector = door => door.sideA?.readers;
                return doors.SelectMany(DoorSideAReadersSelector);
            }

            /// <summary>
            /// Null sideA, null readers and an empty list all make the lifted comparison false.
            /// </summary>
            internal bool DoorSideAHasReaders(SiteDesignerSettings.Door door)
            {
                return door.sideA?.readers?.Count > 0;
            }

            internal bool ControllerDoorsPresent(SiteDesignerSettings.Physicalaccesscontroller controller)
            {
                return controller.doors?.Count > 0;
            }

            /// <summary>
            /// Side-B counterpart of DoorSideAHasReaders; use it before GetDoorSideBReaders in a
            /// SelectMany, because that method returns null for a missing sideB.
            /// </summary>
            internal bool DoorSideBHasReaders(SiteDesignerSettings.Door door)
            {
                return door.sideB?.readers?.Count > 0;
            }

            /// <summary>
            /// Returns null, not an empty sequence, when sideB is null, which SelectMany cannot
            /// enumerate.
            /// </summary>
            internal IEnumerable<SiteDesignerSettings.SettingsItem> GetDoorSideBReaders(SiteDesignerSettings.Door door)
            {
                return door.sideB?.readers;
            }

            internal long? ReadItemPiaId(SiteDesignerSettings.SettingsItem item)
            {
                return item.piaId;
            }

            internal long? GetChildProductId(SiteDesignerData.Child child)
            {
                return child.ProductId;
            }

            /// <summary>
            /// The == comparison on strings is ordinal and case-sensitive, so Value must match the
            /// looked-up text exactly.
            /// </summary>
            internal bool IsDisplayUnitMatch(DisplayUnits unit)
            {
                return unit.Value == StringTable.bwk(-1962575536);
            }

            internal bool IsNotEmptyText(string text)
            {
                return !string.IsNullOrEmpty(text);
            }

            internal string GetProductImage(ProductNew product)
            {
                return product.Image;
            }

            internal ProductNew FirstProductInGroup(IGrouping<string, ProductNew> group)
            {
                return group.First();
            }

            /// <summary>
            /// IsProductChecked, IsProductMarked, IsProductFlagged and GetSelectedState all return
            /// the same Selected flag.
            /// </summary>
            internal bool IsProductChecked(ProductNew product)
            {
                return product.Selected;
            }

            internal bool IsProductMarked(ProductNew product)
            {
                return product.Selected;
            }

            internal bool IsProductFlagged(ProductNew product)
            {
                return product.Selected;
            }

            /// <summary>
            /// Only the column name is lower-cased, with the current culture; the looked-up text is
            /// compared as returned, by ordinal Contains, and a null ColumnName would throw.
            /// </summary>
            internal bool ColumnNameMatchesA(DataColumn column)
            {
                return column.ColumnName.ToLower().Contains(StringTable.bwk(-1962591509));
            }

            internal bool ColumnNameMatchesB(DataColumn column)
            {
                return column.ColumnName.ToLower().Contains(StringTable.bwk(-1962591495));
            }

            /// <summary>
            /// Returns true after writing the folder so it can sit in a Where clause; the
            /// assignment happens only when the sequence is enumerated.
            /// </summary>
            internal bool ApplyCommonLocalFolder(ProductNew product)
            {
                product.LocalFolderBase = Settings.CommonLocalFolderBase;
                return true;
            }

            internal bool ApplyCommonLocalFolderB(ProductNew product)
            {
                product.LocalFolderBase = Settings.CommonLocalFolderBase;
                return true;
            }

            /// <summary>
            /// Matches non-null values, e.g. [3, null, 7] filters to [3, 7].
            /// </summary>
            internal bool HasLongValue(long? value)
            {
                return value.HasValue;
            }

            /// <summary>
            /// Returns the criteria unchanged, giving a delegate that applies no transformation.
            /// </summary>
            internal CriteriaOperator PassThroughCriteria(CriteriaOperator criteria)
            {
                return criteria;
            }

            internal string GetProductCategory(ProductNew product)
            {
                return product.Category;
            }

            internal string GetPanCameraType(ProductNew product)
            {
                return product.Properties?.PanCameraType;
            }

            /// <summary>
            /// This and the other official-category and analytics helpers tolerate a null product
            /// as well as null Properties; the filter returns false and the matching getter returns
            /// null in those cases.
            /// </summary>
            internal bool HasOfficialCategories(ProductNew product)
            {
                return product?.Properties?.OfficialCategories != null;
            }

            internal IEnumerable<string> GetOfficialCategories(ProductNew product)
            {
                return product?.Properties?.OfficialCategories;
            }

            internal bool HasAnalyticsCapability(ProductNew product)
            {
                return product?.Properties?.AnalyticsComputeCapability != null;
            }

            internal IEnumerable<string> GetAnalyticsCapability(ProductNew product)
            {
                return product?.Properties?.AnalyticsComputeCapability;
            }

            /// <summary>
            /// A null Properties or MaxVideoResolution gives null, while an empty list yields the
            /// element type's default through FirstOrDefault rather than null.
            /// </summary>
            internal int? GetFirstVideoResolution(ProductNew product)
            {
                return product.Properties?.MaxVideoResolution?.FirstOrDefault();
            }

            internal string GetMaxResolution(ProductNew product)
            {
                return product.Properties?.MaxResolution;
            }

            /// <summary>
            /// Properties is dereferenced without a null check here and in
            /// GetDisplayTemperatureMin, so a product lacking Properties throws
            /// NullReferenceException instead of returning a default.
            /// </summary>
            internal int GetDisplayTemperatureMax(ProductNew product)
            {
                return product.Properties.DisplayTemperatureMax;
            }

            internal int GetDisplayTemperatureMin(ProductNew product)
            {
                return product.Properties.DisplayTemperatureMin;
            }
        }
    }
}
