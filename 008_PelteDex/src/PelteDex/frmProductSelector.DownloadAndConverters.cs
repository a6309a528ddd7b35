/*
 * Sets the default folder field, refreshes the product grid, fills in missing product configs and
 * then groups products by image into the grid view. It also supplies two converters that turn
 * strings into Series and Types entries from shared lists. DownloadProductsAsync refreshes the
 * grid on the control's UI thread, then walks Products and stops with false as soon as the form
 * reports it is busy. The converters expose their lists as standard values, so a property editor
 * can offer them as choices.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;

namespace PelteDex
{

    public partial class frmProductSelector : RibbonForm
    {
        private void SetDefaultFolder()
        {
            can.EditValue = PelteDex.RenraBex.Settings.LocalFolder;
        }

        /// <summary>
        /// Uses == on Series, so the result depends on how Series defines equality.
        /// </summary>
        private bool IsPreselectedSeries(TelnoBex.Classes.ProductNew product)
        {
            return product.Series == this.PreselectedProduct.Series;
        }

        private Task<bool> LoadProductsAsync()
        {
            return DownloadProductsAsync(this, this.ProductGrid);
        }

        /// <summary>
        /// Every exception is caught and turned into false, so callers get a false result rather
        /// than a faulted task. It returns true only after the groups are loaded and isLoading is
        /// cleared.
        /// </summary>
        private static async Task<bool> DownloadProductsAsync(frmProductSelector form, GridControl gridControl)
        {
            try
            {
                // GroupBy is deferred, so the grouping reflects Products when it is enumerated,
                // after the config loop below, not at this line.
                var groupedProducts = Products.GroupBy(p => p.Image);
                // From a non-UI thread, Invoke runs the refresh synchronously on the grid's own
                // thread before the loop starts.
                if (gridControl.InvokeRequired)
                {
                    gridControl.Invoke(new MethodInvoker(delegate
                    {
                        gridControl.RefreshDataSource();
                        form.ProductGridView.RefreshData();

                    }));

                }
                else
                {
                    gridControl.RefreshDataSource();
                    form.ProductGridView.RefreshData();
                }
                try
                {
                    foreach (var p in Products)
                    {
                        // Checked per product. An early false leaves isLoading unchanged and skips
                        // loading the groups.
                        if (form.IsBusy)
                        {
                            return false;
                        }
                        // Only products with no config get OfflineConfig. Existing configs are
                        // kept, and nothing changes if OfflineConfig is null.
                        if (p.Config == null && OfflineConfig != null)
                        {
                            p.Config = OfflineConfig;
                        }



                    }
                }
                catch (Exception)
                {
                    return false;
                }


                LoadProductGroups(groupedProducts, form.ProductGridView);
                isLoading = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private class SeriesConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Matching is ordinal and case-sensitive. "A" returns the existing list entry whose
            /// value is "A", while an unmatched "a" yields a new Series not in the list. A null
            /// value skips the loop and gives a Series with a null value.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    foreach (var v in seriesList)
                    {
                        if (v.value == (string)value)
                        {
                            return v;
                        }

                    }
                }
                return new Series() { value = (string)value };
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(seriesList);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // GetStandardValuesExclusive is not overridden, so the base returns false and
                // editors accept text outside the list.
                return true;
            }
        }

        /// <summary>
        /// Mirrors SeriesConverter, but looks up typeList and creates Types entries.
        /// </summary>
        private class TypesConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    foreach (var v in typeList)
                    {
                        if (v.value == (string)value)
                        {
                            return v;
                        }

                    }
                }
                return new Types() { value = (string)value };
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(typeList);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
        }

    }
}
