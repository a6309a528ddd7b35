/*
 * Handles the product selector's ribbon buttons and its DevExpress explorer-grid events. It covers
 * choosing a replacement symbol, counting and refreshing products, bulk selection, temperature
 * slider limits, custom sorting and drawing, thumbnail loading and favorite toggling. Product data
 * comes from localProducts or Products depending on the offline-mode setting, and the counting and
 * refresh methods choose between them the same way. Selection, favorite and modified state live as
 * flags on the ProductNew objects themselves, so handlers set those flags and then refresh or
 * batch-update the view. ChooseReplacementSymbol leaves its result in the method,
 * ReplacementProduct and ReplacementSymbol fields and then closes the form, so those fields carry
 * the outcome out of the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.CommonFunctions;
using PelteDex.Functions;
using TelnoBex.Classes;
using DevExpress.UnitConversion;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout.Utils;
using log4net;
using Revit = Autodesk.Revit.DB;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        #region ========= Buttons ===========

        /// <summary>
        /// Sets method to Replace before anything else, so it stays Replace even when no product is
        /// selected and the handler returns without closing. The first selected product is mapped
        /// to its asset JSON path, and that path is turned into a staging file whose lines supply
        /// the symbol names to choose from.
        /// </summary>
        private void ChooseReplacementSymbol(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            method = Method.Replace;
            var symbolList = new List<string>();
            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Start replacing");
            if (!PluginSettings.Settings.OfflineMode)
            {
                log.Info("Find symbol in offline");
                findSymbolInOffline(PluginSettings.Settings.LocalFolder, ref symbolList);
            }
            ReplacementProduct = GetSelectedProducts().FirstOrDefault();
            if (ReplacementProduct == null)
                return;
            // symbolList is passed by reference so any names collected by the offline search above
            // are visible to the path lookup.
            var selectedAssetFile = GetJsonPathFromAssetSymbolsList(ReplacementProduct, ExplorerView, PluginSettings.Settings.LocalFolder, ref symbolList);
          
            var symbolNames = new List<string>();

            // The whole path is lowercased and the local folder prefix becomes the relative folder
            // "SymbolStaging", so File.Exists resolves it against the process's current directory.
            // For example, local folder "C:\Data" and asset "C:\Data\Pumps\A.json" give
            // "SymbolStaging\pumps\a.json".
            var symbolFileName = selectedAssetFile.ToLower().Replace(PluginSettings.Settings.LocalFolder.ToLower(), "SymbolStaging");
            var symbolExisit = File.Exists(symbolFileName);
         
            var options = new OverwriteAllFamiliesLoadOptions();

            if (symbolExisit)
            {
                // The staging file's first line holds the delimiter, and only its first character
                // is used to split each following line. The first field of every later line is
                // taken as a symbol name. A file with only the delimiter line yields no names, and
                // ReplacementSymbol is then left as it was.
                var symbolFile = new StreamReader(symbolFileName, Encoding.GetEncoding("iso-8859-1"), true);
                var delimiter = symbolFile.ReadLine();
                while (!symbolFile.EndOfStream)
                {
                    var text = symbolFile.ReadLine();
                    var data = text.Split(delimiter.ToCharArray()[0]);
                    symbolNames.Add(data[0]);
                }
                symbolFile.Close();

                if (symbolNames != null && symbolNames.Count > 0)
                {
                    // Several names mean the user must pick one. With exactly one name, it is used
                    // without asking.
                    if (symbolNames.Count > 1)
                    {
                        var frm = new frmSelectSymbol(symbolNames, ReplacementProduct.Name);
                        var a = Process.GetCurrentProcess();
                        IntPtr winHandle = a.MainWindowHandle;
                        // The dialog is owned by the host process's main window, so it shows as
                        // modal over that window rather than over this form.
                        var jtHandle = new JtWindowHandle(winHandle);

                        var dialog = frm.ShowDialog(jtHandle);
                        // Cancelling the dialog leaves ReplacementSymbol unchanged. An OK with
                        // nothing selected sets it to null.
                        if (dialog == DialogResult.OK)
                        {
                            var symbol = frm.Symbols.SelectedItems.FirstOrDefault();
                            ReplacementSymbol = symbol != null ? symbol.ToString() : null;
                        }
                    }
                    else
                    {
                        ReplacementSymbol = symbolNames.FirstOrDefault();
                    }
                }
            }
            // Reached whenever a product was selected, whether or not a staging file or symbol was
            // found.
            Close();
        }

        private void ApplyHeaderColor()
        {
            // Only the first custom header button is recolored, and nothing happens when it is
            // missing or is not a GroupBoxButton.
            var btn = layoutGroup.CustomHeaderButtons.FirstOrDefault() as GroupBoxButton; 
            if (btn != null) btn.Appearance.ForeColor = ColorTranslator.FromHtml("#2081C3");
        }

        private void OnBlankItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Builds the status caption as the view's current DataRowCount against a product total.
        /// The total is counted either without regard to units or through a unit filter, depending
        /// on the display-system choice. With filterCheck checked, the count uses the plain or
        /// unit-matching predicate. Unchecked, it uses the visibility predicates instead.
        /// </summary>
        private void UpdateProductCount()
        {
            BindingList<ProductNew> productList;
            int productCount;
            var selectedDisplaySystem = systemEdit.EditValue as string;

            // This choice counts products without any unit filter.
            if (selectedDisplaySystem == StringLookup.Get(996114589))
            {
                if (PluginSettings.Settings.OfflineMode)
                {
                    productList = localProducts;
                }
                else
                {
                    productList = Products;
                }

                if (filterCheck.Checked)
                    productCount = productList.Count();
                else
                    productCount = productList.Count(DelegateCache.Instance.IsVisibleProduct);
            }
            else
            {
                var filterState = new ProductFilterState();
                filterState.Unit = string.Empty;

                if (selectedDisplaySystem == "From Revit")
                {
                    // With no active Revit document, the method returns before touching the
                    // caption, so the previous text stays.
                    var doc = CommandData.Application.ActiveUIDocument?.Document;
                    if (doc == null)
                        return;

                    // Display unit systems other than imperial and metric leave Unit as the empty
                    // string.
                    switch (doc.DisplayUnitSystem)
                    {
                        case Revit.DisplayUnit.IMPERIAL:
                            filterState.Unit = "(ft)";
                            break;
                        case Revit.DisplayUnit.METRIC:
                            filterState.Unit = "(m)";
                            break;
                    }
                }
                else
                {
                    // Any selection other than "(m)" falls through to feet.
                    if (selectedDisplaySystem == "(m)")
                    {
                        filterState.Unit = "(m)";
                    }
                    else
                    {
                        filterState.Unit = "(ft)";
                    }
                }

                if (PluginSettings.Settings.OfflineMode)
                {
                    productList = localProducts;
                }
                else
                {
                    productList = Products;
                }

                if (filterCheck.Checked)
                    productCount = productList.Count(filterState.MatchesUnit);
                else
                    productCount = productList.Count(filterState.IsVisibleInUnit);
            }

            var rowCount = ExplorerView.DataRowCount;
            rowCountItem.Caption = $"{StringLookup.Get(996135810)}{rowCount}{StringLookup.Get(996135837)}{productCount}";
        }

        /// <summary>
        /// Recounts products flagged IsModified and pushes that number to the label, the filter
        /// caption and SetModifiedCount. The view's data is re-read only when the count is zero.
        /// </summary>
        private void RefreshProductList()
        {
            BindingList<ProductNew> productList;
               
            if (PluginSettings.Settings.OfflineMode)
            {
                productList = localProducts;
            }
            else
            {   
                productList = Products;
            }
            var modifiedProducts = productList.Where(p => p.IsModified == true).ToList();
            var modifiedCount = modifiedProducts.Count();

            CountLabel.Caption = $"Modified Products: {modifiedCount}";
            UpdateFilterCaption();
            SetModifiedCount(modifiedCount);

            if (modifiedCount == 0) ExplorerView.RefreshData();
        }

        private void OnUnitChanged(object sender, EventArgs e)
        {
            UpdateProductCount();
        }

        #endregion

        #region ========= Events ===========
        
        private void SelectAllProducts(object sender, EventArgs e)
        {
            var values = GetAllProducts();
            ExplorerView.BeginUpdate();
            // All is used just to visit every product, because the lambda always returns true and
            // so never stops early. BeginUpdate and EndUpdate around it batch the repaints into
            // one.
            values.All((ProductNew p) =>
            {
                p.Selected = true;
                return true;
            });
            ExplorerView.EndUpdate();
        }

        private void SelectAllVisible(object sender, EventArgs e)
        {
            // Same as SelectAllProducts, but limited to the products GetVisibleProducts returns.
            var values = GetVisibleProducts();
            ExplorerView.BeginUpdate();
            values.All((ProductNew p) =>
            {
                p.Selected = true;
                return true;
            });

            ExplorerView.EndUpdate();
        }

        /// <summary>
        /// Sets the slider and both spin editors to the span of display temperatures across
        /// Products, or 0 to 0 when the list is empty. When the display is not metric, the limits
        /// are converted to Fahrenheit and truncated toward zero. For example, 100 °C becomes 212,
        /// and -17 °C becomes 1.4, which is stored as 1.
        /// </summary>
        private void UpdateTemperatureRange()
        {
            var maxTemp = 0;
            var minTemp = 0;

            if (Products.Count > 0)
            {
                maxTemp = Products.Max(a => a.Properties.DisplayTemperatureMax);
                minTemp = Products.Min(a => a.Properties.DisplayTemperatureMin);
            }

            if (!metricDisplay)
            {
                minTemp = (int) minTemp.Celsius().ToFahrenheit().Value;
                maxTemp = (int) maxTemp.Celsius().ToFahrenheit().Value;
            }

            temperatureRange.Properties.Minimum = minTemp;
            temperatureRange.Properties.Maximum = maxTemp;
            minSpin.Properties.MinValue = minTemp;
            minSpin.Properties.MaxValue = maxTemp;
            maxSpin.Properties.MinValue = minTemp;
            maxSpin.Properties.MaxValue = maxTemp;

            // The selected range is reset to the full span, and the value-changed handler is then
            // called directly so dependent filtering runs with the new bounds.
            temperatureRange.Value = new TrackBarRange(minTemp, maxTemp);

            trackBarValueChanged(null, null);
        }

        private void OnViewLoaded(object sender, EventArgs e)
        {
        }

        private void ClearSelection()
        {
            // Clears flags only when the grid is bound to a BindingList of ProductNew. The
            // pre-selected list is cleared in either case.
            var values = productGrid.DataSource as BindingList<ProductNew>;
            if (values != null)
                foreach (var prd in values)
                    prd.Selected = false;

            PreSelectedProducts?.Clear();
        }

        private void SetControlsVisible(bool bFlag)
        {
            try
            {
                // Bar items and layout items use different visibility enums, so both are derived
                // from the same flag to keep the info, search and clear controls shown or hidden
                // together.
                var visBarValue = bFlag ? BarItemVisibility.Always : BarItemVisibility.Never;
                var visValue = bFlag ? LayoutVisibility.Always : LayoutVisibility.Never;
                infoItem.Visibility = visValue;
                infoLabelItem.Visibility = visValue;
                SearchFilterButton.Visibility = visBarValue;
                ClearFilterButton.Visibility = visBarValue;
                SearchLayoutItem.Visibility = visValue;
                ClearLayoutItem.Visibility = visValue;
                this.Refresh();
            }
            catch (Exception)
            {
            }
        }

        private void RestartLoadingTask()
        {
            // The previous load is cancelled before a new token source replaces it. The old task
            // therefore sees cancellation while the new load gets a fresh, uncancelled token. The
            // task runs in the background and is not awaited.
            var loadContext = new LoadContext();
            loadContext.Owner = this;
            cancellationSource.Cancel();
            cancellationSource = new CancellationTokenSource();
            loadContext.Token = cancellationSource.Token;
            Task.Run<bool>(loadContext.LoadProducts);
        }

        /// <summary>
        /// Orders rows by tiers. Favorites come before non-favorites, then pre-selected rows before
        /// others. Within the name column, names containing "u3011+" go last; within the category
        /// column, categories containing "&lt;&lt;Special&gt;&gt;" go first. Remaining pairs in
        /// those two columns use Comparer.Default. For any other column, once the tiers tie,
        /// Handled stays false and the grid's own comparison applies. For example, a favorite row1
        /// against a non-favorite row2 gives -1 before any column is checked.
        /// </summary>
        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            var gView = sender as WinExplorerView;
            if (gView == null) return;
            var row1 = e.RowObject1 as ProductNew;
            var row2 = e.RowObject2 as ProductNew;
            // favContext is true only when row1 is a favorite and row2 is not.
            var favContext = false;
            if (row1.IsFavorite)
                favContext = !row2.IsFavorite;

            if (favContext)
            {
                e.Result = -1;
                e.Handled = true;
                return;
            }

            if (row1.IsFavorite == false && row2.IsFavorite == true)
            {
                e.Result = 1;
                e.Handled = true;
                return;
            }

            if (row1.IsPreSelected && !row2.IsPreSelected)
            {
                e.Result = -1;
                e.Handled = true;
                return;
            }

            if (row1.IsPreSelected == false && row2.IsPreSelected == true)
            {
                e.Result = 1;
                e.Handled = true;
                return;
            }

            if (e.Column.FieldName.ToLower().Equals("name"))
            {
                var name1 = row1.Name;
                var name2 = row2.Name;

                // Two marked names are compared normally, so they still sort among themselves at
                // the end.
                if (name1.Contains("u3011+") && name2.Contains("u3011+"))
                {
                    e.Result = Comparer.Default.Compare(name1, name2);
                    e.Handled = true;
                    return;
                }

                if (name1.Contains("u3011+"))
                {
                    e.Result = 1;
                    e.Handled = true;
                    return;
                }

                if (name2.Contains("u3011+"))
                {
                    e.Result = -1;
                    e.Handled = true;
                    return;
                }
                else
                {
                    e.Result = Comparer.Default.Compare(name1, name2);
                    e.Handled = true;
                    return;
                }
            }

            if (e.Column.FieldName.ToLower().Equals("category"))
            {
                var name1 = row1.Category;
                var name2 = row2.Category;

                // Two special categories are compared normally with each other, so they stay
                // sorted as a group at the front.
                if (name1.Contains("<<Special>>") && name2.Contains("<<Special>>"))
                {
                    e.Result = Comparer.Default.Compare(name1, name2);
                    e.Handled = true;
                    return;
                }

                if (name1.Contains("<<Special>>"))
                {
                    e.Result = -1;
                    e.Handled = true;
                    return;
                }

                if (name2.Contains("<<Special>>"))
                {
                    e.Result = 1;
                    e.Handled = true;
                    return;
                }
                else
                {
                    e.Result = Comparer.Default.Compare(name1, name2);
                    e.Handled = true;
                    return;
                }
            }
        }

        private void OnCustomDrawGroup(object sender,
            WinExplorerViewCustomDrawGroupItemEventArgs e)
        {
            // Black text is set before the default background, caption, button and line are drawn.
            // Setting Handled stops the view's own group drawing.
            e.AppearanceText.ForeColor = Color.FromKnownColor(KnownColor.Black);
            e.DrawGroupBackground();
            e.DrawGroupCaption();
            e.DrawGroupCaptionButton();
            e.DrawGroupCaptionLine();
            e.AppearanceText.Font = FontHelper.CreateAvailableFont("Tahoma", e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
            e.Handled = true;
        }

        private void OnCustomDrawItem(object sender, WinExplorerViewCustomDrawItemEventArgs e)
        {
            try
            {
                // When the event arrives off the UI thread, drawing is posted to the grid's
                // thread. Handled is set either way, so default item drawing never runs after this
                // handler.
                if (productGrid.InvokeRequired)
                    productGrid.BeginInvoke(
                        (Action) delegate
                        {
                            DrawItem(e);
                        });
                else
                {
                    DrawItem(e);
                }
            }
            catch (Exception)
            {
            }

            e.Handled = true;
        }

        private void OnThumbnailImageRequested(object sender, ThumbnailImageEventArgs e)
        {
            var product = ExplorerView.GetRow(e.DataSourceIndex) as ProductNew;
            if (product == null)
                return;

            string fileSource;
            // The image file name comes from the product's Image field, or else from "<Id>.jpg"
            // when Id is positive. Products with neither get no thumbnail.
            if (!string.IsNullOrEmpty(product.Image))
            {
                fileSource = product.Image;
            }
            else if (product.Id > 0)
            {
                fileSource = product.Id + ".jpg";
            }
            else
            {
                fileSource = null;
            }

            if (fileSource == null)
                return;

            var fileName = Path.Combine(PluginSettings.Settings.SharedImagesFolder, fileSource);
            if (!File.Exists(fileName))
            {
                // A missing file starts a background fetch for this product without awaiting it
                // and shows no thumbnail for now. A later request can find the file once it has
                // arrived.
                _ = imageService.EnsureMissingImagesAsync(
                    new[] { product },
                    ExplorerView,
                    CancellationToken.None,
                    null
                );

                e.ThumbnailImage = null;
                return;
            }

            try
            {
                // Reading the bytes first means the Image is built from memory instead of the
                // file. The thumbnail is created before the stream is disposed, since
                // Image.FromStream relies on its stream.
                var imageData = File.ReadAllBytes(fileName);
                using (var stream = new MemoryStream(imageData))
                {
                    e.ThumbnailImage = e.CreateThumbnailImage(Image.FromStream(stream));
                }
            }
            catch (Exception ex)
            {
                selectorLogger.Error("Could not load image from disk: " + fileName, ex);
                return;
            }
        }

        private void OnContextButtonCustomize(object sender,
            WinExplorerViewContextButtonCustomizeEventArgs e)
        {
            var gView = sender as WinExplorerView;
            if (gView == null) return;
            // Keeps the star button's checked state in step with the row's IsFavorite flag each
            // time the button is customized for a row.
            if (e.Item.Name == "contextBtnStar")
            {
                var row = gView.GetRow(e.RowHandle) as ProductNew;
                if (row != null)
                    ((CheckContextButton)e.Item).Checked = row.IsFavorite;
            }
        }

        private void OnFavoriteButtonClick(object sender, ContextItemClickEventArgs e)
        {
            var gView = sender as WinExplorerView;
            if (gView == null) return;
            if (e.Item.Name != "contextBtnStar")
            {
            }
            else if (e.DataItem != null)
            {
                // DataItem is treated as the row handle of the clicked item.
                var row = (int)e.DataItem;
                var product = gView.GetRow(row) as ProductNew;
                // The product's flag follows the button's new checked state, and the favorite list
                // is then updated to match. Refreshing the view re-runs the custom sort, which
                // moves favorites to the top.
                product.IsFavorite = ((CheckContextButton)e.Item).Checked;
                if (product.IsFavorite)
                    MarkProductAsFavorite(product);
                else
                {
                    RemoveFromFavoriteProductList(product);
                }

                gView.RefreshData();
            }
        }

        private void OnContextButtonValueChanged(object sender, ContextButtonValueEventArgs e)
        {
        }

        private void OnMinimumChanged(object sender, EventArgs e)
        {
            temperatureRange.Value = new TrackBarRange(temperatureRange.Value.Minimum, (int) maxSpin.Value);
        }

        private void OnMaximumChanged(object sender, EventArgs e)
        {
            temperatureRange.Value = new TrackBarRange((int) minSpin.Value, temperatureRange.Value.Maximum);
        }

        #endregion

        #region ========= References ==========

        private string NormalizeText(string str)
        {
            // Collapses every run of whitespace, including tabs and newlines, into one space
            // without trimming the ends. For example, " a \t\n b" becomes " a b".
            var s = Regex.Replace(str, @"\s+", " ",
                RegexOptions.Compiled);
            return s;
        }

        #endregion
    }
}
