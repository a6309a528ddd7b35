/*
 * Handles mouse, selection and key events for the product grid on the product selector form, and
 * adds two static file helpers. A right click on a product's image records that product, builds
 * three link addresses from its ids and opens the context menu. A right click on an already
 * selected item toggles its check box and row selection together. A selection change recounts the
 * checked products in the bound list and refreshes the labels and the search mode. The file
 * helpers restore a file from Base64 through a temporary copy and test whether a file can be
 * opened exclusively.
 */
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Data.Utils.ServiceGenerator;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using log4net;
using System;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using DevExpress.XtraGrid.Views.WinExplorer;
using System.Linq;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using System.ComponentModel;
using System.IO;
using DevExpress.XtraBars.TaskDialog;
using System.Drawing;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {

        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView view;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Only a right click inside an item's image bounds records the product and opens
                // the menu; clicks elsewhere on the item skip this block.
                DevExpress.XtraGrid.Views.WinExplorer.ViewInfo.WinExplorerViewHitInfo hitInfo = ExplorerView.CalcHitInfo(e.Location);

            
                if (hitInfo.InItem && (hitInfo.ItemInfo.ImageBounds.Contains(hitInfo.HitPoint)))
                {
                    Point screenPoint = productGrid.PointToScreen(e.Location);

                    var ProductPage = hitInfo.ItemInfo.Row.RowKey as ProductNew;

                    SelectedProduct = ProductPage;

                    // The first two addresses use ProductPageId and the third uses Id; all three
                    // are stored in form fields before the menu is shown.
                    ThumbnailUrl = "https://products.example/Wun/ProductDetails.aspx?id=" + ProductPage.ProductPageId;
                    DetailsUrl = "https://products.example/wun/busret.aspx?busret=" + ProductPage.ProductPageId;
                    IdText = "https://products.example/wun/ProductFileSearchV2.aspx?id=" + ProductPage.Id;

                    // For products whose name contains "Cold Storage", a ThumbnailUrl that fails
                    // IsValidUrl is replaced with the result of GetProductUrl.
                    if(ProductPage.Name.Contains("Cold Storage") && !IsValidUrl(ThumbnailUrl))
                    {
                        if (!string.IsNullOrEmpty(ThumbnailUrl))
                        {
                            ThumbnailUrl = GetProductUrl(ProductPage);
                        }
                        
                    }

                    this.ContextMenu.ShowPopup(productGrid.PointToScreen(e.Location));
                }

                // This second hit test uses the sender and runs on every right click, whether or
                // not the menu opened.
                view = sender as DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView;
                var hi = view.CalcHitInfo(e.Location);

                // Only an already selected item is handled here: its check box value is flipped
                // and row selection follows, so a checked item (true) becomes unchecked and is
                // unselected. Marking the event handled stops the grid's own handling of this
                // click.
                if (hi.HitTest == WinExplorerViewHitTest.SelectedItem)
                {
                    var val = Convert.ToBoolean(view.GetRowCellValue(hi.RowHandle, view.ColumnSet.CheckBoxColumn));
                    view.SetRowCellValue(hi.RowHandle, view.ColumnSet.CheckBoxColumn, !val);
                    if (val)
                    {
                        view.UnselectRow(hi.RowHandle);
                    }
                    else
                    {
                        view.SelectRow(hi.RowHandle);
                    }
                    DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)

        {
            var bindingList = productGrid.DataSource as BindingList<ProductNew>;
            // The count comes from each product's Selected flag in the bound list, not from the
            // view's selected rows.
            var selectedProducts = bindingList.Where(x => x.Selected).ToList();

            int selectedCount = selectedProducts.Count;

            CountLabel.Caption = $"Selected Count: {selectedCount}";

            AssociateLabels();

            // ToggleSearchType receives the new count after the labels are updated.
            ToggleSearchType(selectedCount);

        }
        
        private static void RestoreFile(string destinationPath, string compressedBase64)
        {
            // Invalid Base64 throws here, outside the try, so it reaches the caller. Write and
            // copy failures remove the ".tmp" file and reach the caller too.
            byte[] compressedBytes = Convert.FromBase64String(compressedBase64);
            var targetPath = destinationPath + ".tmp";
            try
            {


                File.WriteAllBytes(targetPath, compressedBytes);
                // Overwrite is true, so an existing destination file is replaced; the ".tmp" file
                // sits beside the destination.
                File.Copy(targetPath, destinationPath, true);
                File.Delete(targetPath);

               
            }
            catch (Exception)
            {
                try
                {
                    // A failed cleanup is ignored so that the rethrown exception is the original
                    // one.
                    File.Delete(targetPath);
                }
                catch (Exception)
                {
                }
                throw;
            }
           
        }

        private void OnSearchKeyUp(object sender, KeyEventArgs e)
        {
            // The catch below discards any exception, so this key handler never raises one.
            try
            {

              
                var userName = Environment.UserDomainName;
                
                // Only machines whose domain name is "windows10", ignoring case, go on; all others
                // return before any key is recorded.
                var isWindows10 = userName.ToLower() == "windows10";
  
                if (!isWindows10) 
                {
                    
                    return;
                }

                // Casting KeyData to char turns letter keys into uppercase characters, for example
                // Keys.S (83) gives 'S', so typing s-h-o-w adds "SHOW", which matches after
                // ToLower. The text is not cleared here, so once it holds "show", every later key
                // keeps these controls visible.
                searchText += (char)e.KeyData;

                if (searchText.ToLower().Contains("show"))
                {

                    SearchFilterButton.Visibility = BarItemVisibility.Always;
                    ClearFilterButton.Visibility = BarItemVisibility.Always;

                    SearchLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    ClearLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                }

                this.Refresh();
            }
            catch
            {

            }
        }

        protected static bool IsFileLocked(FileInfo file)
        {
            // A file that does not exist counts as unlocked.
            if (!file.Exists) return false;
            FileStream? stream = null;
            try
            {
                // FileShare.None fails with IOException while another handle is open, and that is
                // read as locked; other exceptions, such as access denial, are not caught and
                // reach the caller.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                // Runs on both paths, and closes the stream only when the open succeeded.
                stream?.Close();
            }
            return false;
        }
    }
}
