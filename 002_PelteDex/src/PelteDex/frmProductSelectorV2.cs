namespace PelteDex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using DevExpress.UnitConversion;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors.ButtonsPanelControl;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.WinExplorer;
    using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
    using DevExpress.XtraLayout.Utils;
    using Axis.Helpers;
    using CommonSettings;

    using PelteDex.CommonFunctions;
    using PelteDex.RenraBex;
    using TelnoBex.Classes;
    using PelteDex.PluginSettings;


    public partial class frmProductSelector : RibbonForm
    {
        private const string FavoriteButtonName = "Favorite";

        /// <summary>
        /// Applies the highlight colour to the header button of the header group.
        /// </summary>
        private void ApplyHeaderButtonColor()
        {
            // Only the first custom header button is recoloured. If there is none, nothing
            // changes.
            GroupBoxButton btn = HeaderGroup.CustomHeaderButtons.FirstOrDefault() as GroupBoxButton;
            if (btn != null)
            {
                btn.Appearance.ForeColor = ColorTranslator.FromHtml(Colors.Red);
            }
        }


        /// <summary>
        /// Updates the count caption for the selected unit system.
        /// </summary>
        private void UpdateProductCount()
        {
            string sCategory = UnitSystemLookUp.EditValue as string;

            string measurementSystem = null;
            int totalCount = 0;

            BindingList<TelnoBex.Classes.ProductNew> current = new BindingList<TelnoBex.Classes.ProductNew>();

            // "All" counts every product of the active source when the filter box is checked.
            // Otherwise it counts only products whose Category equals the selected text.
            if (sCategory == (string)HelpFunctions.Constants.Text.All)
            {
                // Offline mode counts the locally stored products instead of the loaded ones.
                if (PelteDex.PluginSettings.Settings.OfflineMode)
                {
                    current = localProducts;
                }
                else
                {
                    current = Products;
                }

                if (FilterCheckEdit.Checked)
                    totalCount = current.Count();
                else
                    totalCount = current.Where(p => (p.Category == sCategory)).Count();
            }
            else
            {
                measurementSystem = string.Empty;
                // This option follows the active document's display units. With no open document,
                // the method returns and the caption keeps its old text.
                if (sCategory == Constants.Cfg.CustomStr_1)
                {
                    Autodesk.Revit.DB.Document doc = CommandData.Application.ActiveUIDocument?.Document;
                    if (doc == null)
                        return;

                    // Any display unit other than imperial or metric leaves the value empty. Then
                    // only products with an empty Region are counted.
                    switch (doc.DisplayUnitSystem)
                    {
                        case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                            measurementSystem = (string)Constants.Text.Imperial;
                            break;
                        case Autodesk.Revit.DB.DisplayUnit.METRIC:
                            measurementSystem = (string)Constants.Text.Metric;
                            break;
                    }
                }
                else if (sCategory == (string)Constants.Text.Metric)
                {
                    measurementSystem = (string)Constants.Text.Metric;
                }
                else
                {
                    measurementSystem = (string)Constants.Text.Imperial;
                }

                if (PelteDex.PluginSettings.Settings.OfflineMode)
                {
                    current = localProducts;
                }
                else
                {
                    current = Products;
                }


                if (FilterCheckEdit.Checked)
                    totalCount = current.Where(a => a.Region == measurementSystem).Count();
                else
                    totalCount = current.Where(a => a.Region == measurementSystem).Count();
            }

            // The caption shows the rows currently visible in the view against the total that
            // matches the unit choice.
            int itemCount = productView.DataRowCount;
            VisibleCountItem.Caption = $"Products {itemCount} of {totalCount}";
        }

        /// <summary>
        /// Updates the count caption for filtered products and the button states.
        /// </summary>
        private void RefreshProductList()
        {
            BindingList<TelnoBex.Classes.ProductNew> products;
            if (PelteDex.PluginSettings.Settings.OfflineMode)
            {
                products = localProducts;
            }
            else
            {
                products = Products;
            }


            // Only products whose maximum display temperature is at least their minimum are
            // counted.
            List<TelnoBex.Classes.ProductNew> filteredProducts = products.Where(p =>
                p.Properties.DisplayTemperatureMax >= p.Properties.DisplayTemperatureMin
            ).ToList();

            var count = filteredProducts.Count;
            TotalCountItem.Caption = $"Products {count}";
            DisableProductButtons();
            UpdateButtonStates(count);

            // The view is refreshed only when nothing is left, so an empty list is redrawn.
            if (count == 0)
                productView.RefreshData();
        }

        /// <summary>
        /// Handles the menu item click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void OnMenuItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Selects all products in the product list.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void SelectAllProducts(object sender, EventArgs e)
        {
            var current = GetCurrent();

            // BeginUpdate and EndUpdate group the selection changes into a single repaint.
            productView.BeginUpdate();

            // All is used only to visit every product. The lambda returns true, so iteration never
            // stops early.
            current.All(p =>
            {
                p.Selected = true;
                return true;
            });

            productView.EndUpdate();
        }

        /// <summary>
        /// Selects the visible products in the product list.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void SelectVisibleProducts(object sender, EventArgs e)
        {
            var current = GetVisibleProducts();

            productView.BeginUpdate();

            current.All(p =>
            {
                p.Selected = true;
                return true;
            });

            productView.EndUpdate();
        }

        /// <summary>
        /// Handles the temperature range maximum spin event and adjusts the range accordingly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnMaximumSpinValueChanged(object sender, EventArgs e)
        {
            // Only the upper end changes. The current minimum of the track is kept.
            TemperatureRangeTrack.Value = new DevExpress.XtraEditors.Repository.TrackBarRange(TemperatureRangeTrack.Value.Minimum, (int)MaximumSpin.Value);
        }

        /// <summary>
        /// Handles the temperature range minimum spin event and adjusts the range accordingly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnMinimumSpinValueChanged(object sender, EventArgs e)
        {
            // Only the lower end changes. The current maximum of the track is kept.
            TemperatureRangeTrack.Value = new DevExpress.XtraEditors.Repository.TrackBarRange((int)MinimumSpin.Value, TemperatureRangeTrack.Value.Maximum);

        }

        /// <summary>
        /// Normalizes the given text with a regular expression.
        /// </summary>
        /// <param name="RegEx">The text to normalize.</param>
        /// <returns>Returns the normalized text.</returns>
        private string NormalizeText(string RegEx)
        {
            // Every match of the pattern is replaced with a comma.
            return Regex.Replace(RegEx, Keys.Text.NotNumericKComma, HelpFunctions.Constants.Char.Comma, RegexOptions.Compiled);
        }

        /// <summary>
        /// Sets the temperature range based on maximum / minimum in loaded collection of products.
        /// </summary>
        private void UpdateTemperatureRange()
        {
            int max = 0;
            int min = 0;
            if (Products.Count > 0)
            {
                max = (int)Products.Max(a => a.Properties.DisplayTemperatureMax);
                min = (int)Products.Min(a => a.Properties.DisplayTemperatureMin);
            }

            // Convert to Fahrenheit when not displaying metric values.
            if (metricDisplay == false)
            {
                // The limits are found in Celsius first and converted afterwards. For example,
                // 0..100 °C becomes 32..212 °F. The int cast truncates any fractional Fahrenheit
                // value. With no products, the range 0..0 becomes 32..32 in Fahrenheit.
                min = (int)min.Celsius().ToFahrenheit().Value;
                max = (int)max.Celsius().ToFahrenheit().Value;
            }

            // The track and spin limits are set before the value is assigned, so the new range
            // lies inside the allowed bounds.
            TemperatureRangeTrack.Properties.Minimum = min;
            TemperatureRangeTrack.Properties.Maximum = max;

            MinimumSpin.Properties.MinValue = min;
            MinimumSpin.Properties.MaxValue = max;
            MaximumSpin.Properties.MinValue = min;
            MaximumSpin.Properties.MaxValue = max;

            TemperatureRangeTrack.Value = new DevExpress.XtraEditors.Repository.TrackBarRange(min, max);
            // Called with null arguments because the handler is reused here only to resync the
            // spin editors with the track.
            UpdateSpinEditRange(null, null);
        }

        /// <summary>
        /// Handles the filter change event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnFilterChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Takes all products of the grid's data source off of the selected list.
        /// </summary>
        private void ClearSelection()
        {
            // Only products bound to the grid are cleared. If the data source is not a ProductNew
            // list, nothing is unselected.
            var current = productGrid.DataSource as BindingList<TelnoBex.Classes.ProductNew>;

            if (current != null)
            {
                foreach (var p in current)
                {
                    p.Selected = false;
                }
            }

            // The favourite list is cleared along with the selections.
            morFavorite?.Clear();
        }


        /// <summary>
        /// Sets the toolbar and range item visibility.
        /// </summary>
        /// <param name="visible">
        /// if set to <c>true</c> [visible].
        /// </param>
        private void SetToolbarVisibility(bool visible)
        {
            // Any error while changing visibility is swallowed, and the form keeps its previous
            // layout.
            try
            {
                var itemVisibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
                var layoutVisibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;

                RangeLayoutItem.Visibility = layoutVisibility;
                RangeLabelItem.Visibility = layoutVisibility;
                ListViewButtonItem.Visibility = itemVisibility;
                GridViewButtonItem.Visibility = itemVisibility;
                FirstButtonLayoutItem.Visibility = layoutVisibility;
                SecondButtonLayoutItem.Visibility = layoutVisibility;

                this.Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the unit system change and updates the product count.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnUnitChanged(object sender, EventArgs e)
        {
            UpdateProductCount();
        }

        #region GridControl View Related Methods

        /// <summary>
        /// Handles the click on the favorite context button and stores the favorite status.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OnFavoriteButtonClick(object sender, ContextItemClickEventArgs e)
        {
            if (sender is not WinExplorerView wev) return;

            if (e.Item.Name == FavoriteButtonName)
            {
                if (e.DataItem == null) return;

                // For this context item the data item holds the row handle, not the row object.
                int rowHandle = (int)e.DataItem;
                TelnoBex.Classes.ProductNew product = wev.GetRow(rowHandle) as TelnoBex.Classes.ProductNew;
                // The product is read from the row without a null check.
                product.IsFavorite = ((CheckContextButton)e.Item).Checked;

                if (product.IsFavorite)
                {
                    AddFavorite(product);
                }
                else
                {
                    RemoveFavorite(product);
                }

                // Refreshing the data re-runs the custom sort, so a toggled favourite moves to its
                // new place straight away.
                wev.RefreshData();
            }
        }

        /// <summary>
        /// Sets the favorite context button state from the product.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OnContextButtonCustomize(object sender, WinExplorerViewContextButtonCustomizeEventArgs e)
        {
            if (sender is not WinExplorerView wev) return;

            if (e.Item.Name == FavoriteButtonName)
            {
                TelnoBex.Classes.ProductNew product = wev.GetRow(e.RowHandle) as TelnoBex.Classes.ProductNew;
                // Rows that are not products, such as group rows, leave the button state
                // unchanged.
                if (product != null)
                {
                    ((CheckContextButton)e.Item).Checked = product.IsFavorite;
                }
            }
        }

        /// <summary>
        /// Handles the value event of the context button - favorites.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OnContextButtonValueChanged(object sender, ContextButtonValueEventArgs e) { }
        /// <summary>
        /// Handles the sort column event for contextButtons.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            if (sender is not WinExplorerView wev) return;

            // Both row objects are expected to be ProductNew; any other type would fail at the
            // IsFavorite checks.
            TelnoBex.Classes.ProductNew p1 = e.RowObject1 as TelnoBex.Classes.ProductNew;
            TelnoBex.Classes.ProductNew p2 = e.RowObject2 as TelnoBex.Classes.ProductNew;

            // Rows are ordered favourites first, then preselected products, and only then by the
            // column's own rule. A favourite therefore always stays above a non-favourite,
            // whatever column or direction is chosen.
            if (p1.IsFavorite && !p2.IsFavorite)
            {
                e.Result = -1;
                e.Handled = true;
            }
            else if (!p1.IsFavorite && p2.IsFavorite)
            {
                e.Result = 1;
                e.Handled = true;
            }
            else if (p1.IsPreSelected && !p2.IsPreSelected)
            {
                e.Result = -1;
                e.Handled = true;
            }
            else if (!p1.IsPreSelected && p2.IsPreSelected)
            {
                e.Result = 1;
                e.Handled = true;
            }
            else if (e.Column.FieldName.ToLower().Equals("name"))
            {
                var x = p1.Name;
                var y = p2.Name;
                // In the name column, names containing "DISCO" sort after all other names. Two
                // names that both contain it, or both lack it, are compared with Comparer.Default.
                bool hasDisco1 = x.Contains("DISCO");
                bool hasDisco2 = y.Contains("DISCO");

                if (hasDisco1 && hasDisco2)
                {
                    e.Result = Comparer.Default.Compare(x, y);
                    e.Handled = true;
                }
                else if (hasDisco1)
                {
                    e.Result = 1;
                    e.Handled = true;
                }
                else if (hasDisco2)
                {
                    e.Result = -1;
                    e.Handled = true;
                }
                else
                {
                    e.Result = Comparer.Default.Compare(x, y);
                    e.Handled = true;
                }
            }
            else if (e.Column.FieldName.ToLower().Equals("category"))
            {
                var x = p1.Category;
                var y = p2.Category;
                // In the category column it works the other way round: categories containing
                // "Custom" come before all others. Within each group, Comparer.Default decides.
                bool hasCustom1 = x.Contains("Custom");
                bool hasCustom2 = y.Contains("Custom");
                if (hasCustom1 && hasCustom2)
                {
                    e.Result = Comparer.Default.Compare(x, y);
                    e.Handled = true;
                }
                else if (hasCustom1)
                {
                    e.Result = -1;
                    e.Handled = true;
                }
                else if (hasCustom2)
                {
                    e.Result = 1;
                    e.Handled = true;
                }
                else
                {
                    e.Result = Comparer.Default.Compare(x, y);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handles the CustomDrawGroupItem event of the products view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="WinExplorerViewCustomDrawGroupItemEventArgs"/> instance containing the event data.</param>
        private void OnCustomDrawGroupItem(object sender, WinExplorerViewCustomDrawGroupItemEventArgs e)
        {

            // The caption colour is set before the group parts are drawn, so that the caption is
            // drawn in black.
            e.AppearanceText.ForeColor = Color.FromKnownColor(System.Drawing.KnownColor.Black);
            e.DrawGroupBackground();
            e.DrawGroupCaption();
            e.DrawGroupCaptionButton();
            e.DrawGroupCaptionLine();
            e.AppearanceText.Font = FontHelper.CreateFont(Axis.Constants.Text.Gotham, e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
            // Marking the event handled stops the view from drawing the group a second time over
            // this custom drawing.
            e.Handled = true;

        }

        /// <summary>
        /// Handles the CustomDrawItem event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="WinExplorerViewCustomDrawItemEventArgs"/> instance containing the event data.</param>
        private void OnCustomDrawItem(object sender, WinExplorerViewCustomDrawItemEventArgs e)
        {
            try
            {
                // If the call comes from another thread, drawing is posted to the grid's UI
                // thread. In that case the event arguments are used after this handler has
                // returned.
                if (this.productGrid.InvokeRequired)
                {
                    this.productGrid.BeginInvoke(new Action(() => DrawProductItem(e)));
                }
                else
                {
                    DrawProductItem(e);
                }
            }
            catch (Exception)
            {
            }

            // Handled is set even when drawing failed or was deferred, so the view never falls
            // back to its default item drawing.
            e.Handled = true;
        }


        /// <summary>
        /// Loads the image for the thumbnail.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OnThumbnailImageRequested(object sender, ThumbnailImageEventArgs e)
        {
            var result = productView.GetRow(productView.GetRowHandle(e.DataSourceIndex)) as TelnoBex.Classes.ProductNew;

            if (result is not null)
            {

                string? refId;
                if (string.IsNullOrEmpty(result.Image))
                {
                    // When no image name is stored, the thumbnail falls back to "<Id>.png", for
                    // example Id 42 gives "42.png". An Id of zero or less means no thumbnail is
                    // requested at all.
                    refId = result.Id > 0 ? $"{result.Id}.png" : null;
                }
                else
                {
                    refId = result.Image;
                }

                if (refId == null) return;

                var path = Path.Combine(PelteDex.PluginSettings.Settings.SharedImagesFolder, refId);

                if (File.Exists(path))
                {
                    try
                    {
                        var bytes = File.ReadAllBytes(path);
                        using var ms = new MemoryStream(bytes);

                        // The file is read into memory in full before it is decoded, so the image
                        // file is not held open while the thumbnail is built.
                        e.ThumbnailImage = e.CreateThumbnailImage(Image.FromStream(ms));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Failed to load or resize image: {path}", ex);
                    }
                }
                else
                {
                    // The missing image is fetched without waiting for it, and the tile stays
                    // blank for now. Nothing in this method sets the thumbnail once the download
                    // completes.
                    _ = ImageService.EnsureMissingImagesAsync(new[] { result }, productView);

                    e.ThumbnailImage = null;
                }
            }
        }

        /// <summary>
        /// Handles the MouseDown event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OnViewMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // show the context menu.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var info = productView.CalcHitInfo(e.Location);
                // The link menu opens only for a right click on a tile's image area. Clicks
                // elsewhere on the tile do not open it.
                if (info.InItem && info.ItemInfo.ImageBounds.Contains(info.HitPoint))
                {
                    var pt = productGrid.PointToScreen(e.Location);
                    TelnoBex.Classes.ProductNew p = info.ItemInfo.Row.RowKey as TelnoBex.Classes.ProductNew;

                    // These fields are set before the popup is shown, so the menu items act on the
                    // product that was clicked.
                    SelectedProduct = p;
                    PrimaryPageUrl = $"https://support.vendor.example/hc/en-us/search?utf8=%E2%9C%93&query=ID{p.ProductPageId}";
                    SecondaryPageUrl = $"https://www.vendor.example/api/CloudMesh/LineItemExport?ProductId={p.ProductPageId}";
                    ProductIdText = $"https://www.vendor.example/Products/{p.Id}";

                    // Only products whose name contains "DISCO" have their primary link checked.
                    // If that link cannot be reached, it is replaced by the common link for the
                    // product.
                    if (p.Name.Contains("DISCO"))
                    {
                        if (!IsUrlAvailable(PrimaryPageUrl))
                        {
                            if (!string.IsNullOrEmpty(PrimaryPageUrl))
                            {
                                PrimaryPageUrl = GetCommonLink(p);
                            }
                        }
                    }

                    // Show pop up menu for links
                    ContextMenu.ShowPopup(productGrid.PointToScreen(e.Location));
                }


                // This hit test runs for every right click, including ones that already opened the
                // menu. Only a hit on the item check box goes further.
                var wev = sender as WinExplorerView;
                var lh = wev.CalcHitInfo(e.Location);

                // are we on the check box of the item?
                if (lh.HitTest == WinExplorerViewHitTest.ItemCheck)
                {
                    // get the bool of the current value - then toggle it for the CALLBACK.
                    bool bTarget = System.Convert.ToBoolean(wev.GetRowCellValue(lh.RowHandle, wev.ColumnSet.CheckBoxColumn));
                    // The inverse of the current check value is written directly, and the row
                    // selection is kept in step with it.
                    wev.SetRowCellValue(lh.RowHandle, wev.ColumnSet.CheckBoxColumn, !bTarget);

                    // ALSO set the selected to true.
                    if (bTarget)
                    {
                        wev.UnselectRow(lh.RowHandle);
                    }
                    else
                    {
                        wev.SelectRow(lh.RowHandle);
                    }
                    // Marking the mouse event handled stops the view's own check handling from
                    // toggling the value a second time.
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }
        #endregion


    }
}
