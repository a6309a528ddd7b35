/*
 * Nested helper types for the product selector form. CachedFilters and the two system filter
 * classes expose methods that take a ProductNew and return bool, so they fit a Func<ProductNew,
 * bool> and can serve as predicates or per-item actions over product lists. The system filters
 * capture a system name in a field that must be set before their methods are called.
 * FilterSettings holds the environment, series and type collections, each created empty, and the
 * remaining small classes only group related references such as the bound product list, its
 * explorer view, a chosen item and a caught exception.
 */
using System;
using System.ComponentModel;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.WinExplorer;
using log4net;
using DevExpress.XtraEditors;
using System.Windows;
using DevExpress.XtraRichEdit.Import.Ooxml;
using Autodesk.Revit.DB;
using TelnoBex;
using DevExpress.XtraTreeList.Columns;
using DuoVia.FuzzyStrings;
using static DevExpress.Utils.Svg.CommonSvgImages;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using System.Windows.Media.Animation;
using TelnoBex.ElementParameter;
using DevExpress.XtraBars.Internal;
using System.Windows.Forms;
using PelteDex.PluginSettings;
using DevExpress.Utils.Extensions;
using DevExpress.XtraGrid;
using System.Diagnostics.Eventing.Reader;
using PelteDex.Extensions;
using Autodesk.Revit.Creation;
using DevExpress.Data.Net;
using PelteDex.Aux_Forms.Product_Selector;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        private sealed partial class CachedFilters
        {
            /// <summary>
            /// Reads straight through product.Properties with no null check, so a null product or
            /// null Properties throws NullReferenceException.
            /// </summary>
            internal int GetDisplayTemperatureMax(ProductNew product)
            {
                return product.Properties.DisplayTemperatureMax;
            }

            internal int GetDisplayTemperatureMin(ProductNew product)
            {
                return product.Properties.DisplayTemperatureMin;
            }

            internal bool GetSelected(ProductNew product)
            {
                return product.Selected;
            }

            /// <summary>
            /// Clears the flag and returns true for every product, so if it is used as a predicate
            /// every item passes and the deselection happens as a side effect.
            /// </summary>
            internal bool DeselectProduct(ProductNew product)
            {
                product.Selected = false;
                return true;
            }

            /// <summary>
            /// Copies the current CommonLocalFolderBase setting onto the product each call,
            /// overwriting any earlier value, and always returns true.
            /// </summary>
            internal bool ApplyCommonLocalFolder(ProductNew product)
            {
                product.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            }

            /// <summary>
            /// Behaves the same as ApplyCommonLocalFolder: the setting is read at call time and the
            /// result is always true.
            /// </summary>
            internal bool EnsureCommonLocalFolder(ProductNew product)
            {
                product.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            }
        }

        /// <summary>
        /// Comparison ignores case and culture, so a systemName of "HVAC" matches a ProductSystem
        /// of "hvac". A null systemName matches nothing, while a null ProductSystem throws.
        /// </summary>
        private sealed class PrimarySystemFilter
        {
            public string systemName;

            internal bool MatchesSystem(ProductNew product)
            {
                return product.ProductSystem.Equals(this.systemName, StringComparison.InvariantCultureIgnoreCase);
            }

            /// <summary>
            /// Adds a second condition: the system must match and State must be true, so a matching
            /// product with State false is rejected.
            /// </summary>
            internal bool IsActiveInSystem(ProductNew product)
            {
                return product.ProductSystem.Equals(this.systemName, StringComparison.InvariantCultureIgnoreCase) && product.State;
            }
        }

        /// <summary>
        /// Uses the same matching rules as PrimarySystemFilter, but keeps its own systemName so a
        /// second system can be matched independently.
        /// </summary>
        private sealed class SecondarySystemFilter
        {
            public string systemName;

            internal bool MatchesSecondarySystem(ProductNew product)
            {
                return product.ProductSystem.Equals(this.systemName, StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsActiveInSecondarySystem(ProductNew product)
            {
                return product.ProductSystem.Equals(this.systemName, StringComparison.InvariantCultureIgnoreCase) && product.State;
            }
        }

        /// <summary>
        /// Every collection starts as a new empty instance, so the getters return null only if a
        /// setter was given null.
        /// </summary>
        public class FilterSettings
        {
            #region Variables
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private Environments environmentItems = new Environments();

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private Series seriesItems = new Series();

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private PelteDex.Aux_Forms.Product_Selector.Types typeItems = new Types();
            #endregion

            public FilterSettings()
            {

            }
            /// <summary>
            /// The TypeConverter controls how a property grid or designer shows and converts the
            /// collection, and DefaultValue supplies the default those tools compare against.
            /// </summary>
            [System.ComponentModel.DefaultValueAttribute("")]
            [System.ComponentModel.TypeConverter(typeof(EnvironmentsCollectionConverter))]
            public Environments Environments
            {
                get
                {
                    return this.environmentItems;
                }
                set
                {
                    this.environmentItems = value;
                }
            }

            [System.ComponentModel.DefaultValueAttribute("")]
            [System.ComponentModel.TypeConverter(typeof(SeriesCollectionConverter))]
            public Series Series
            {
                get
                {
                    return this.seriesItems;
                }
                set
                {
                    this.seriesItems = value;
                }
            }

            [System.ComponentModel.DefaultValueAttribute("")]
            [System.ComponentModel.TypeConverter(typeof(TypesCollectionConverter))]
            public Types Types
            {
                get
                {
                    return this.typeItems;
                }
                set
                {
                    this.typeItems = value;
                }
            }
        }

        /// <summary>
        /// Products2 is a BindingList, so adding or removing items raises ListChanged for any
        /// control bound to it. View is reached through an extra holder object.
        /// </summary>
        private sealed class ProductGridModel
        {
            public BindingList<ProductNew> Products2;
            public ExplorerViewHolder View;
        }

        private sealed class ExplorerViewHolder
        {
            public WinExplorerView ExplorerView;
        }

        /// <summary>
        /// Pairs one selected GenericItem with the Types collection it filters on.
        /// </summary>
        private sealed class FilterSelection
        {
            public GenericItem Item;
            public Types TypeFilter;
        }

        /// <summary>
        /// Keeps a single exception reference, and each new assignment replaces the last one.
        /// </summary>
        private sealed class ErrorHolder
        {
            public Exception LastError;
        }

    }

}
