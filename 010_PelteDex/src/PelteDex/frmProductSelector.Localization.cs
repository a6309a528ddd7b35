/*
 * Part of the product selector form that prepares a localization list for a grid, checks cached
 * product images, reports empty localization results and reloads the equipment tree from a ribbon
 * button. When a language filter is selected, the localization list puts entries containing
 * "English (United States)" ahead of all others; with no selection it keeps the product's own
 * order. Image checking walks image-name groups against files in the local Images folder and can
 * clear the async image cache for each product row in a group. The button handler only reloads the
 * tree when the pressed item has a non-empty caption.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using PelteDex.ApplicationInsights;
using PelteDex.RenraBex;
using PelteDex.CommonFunctions.SiteDesigner.Settings;
using TelnoBex.API;
using TelnoBex.Classes;
using TelnoBex.Extensions;
using TelnoBex.Network;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraGrid.Views.Tile.ViewInfo;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using DuoVia.FuzzyStrings;
using log4net;
using Microsoft.ApplicationInsights.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Category = Autodesk.Revit.DB.Category;
using DataColumn = System.Data.DataColumn;
using ListBox = System.Windows.Forms.ListBox;
using Point = System.Drawing.Point;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        
        #region Variables

        private List<CommonFunctions.SiteDesigner.Settings.Door> unordered = new List<CommonFunctions.SiteDesigner.Settings.Door>();
        private List<CommonFunctions.SiteDesigner.Settings.Door> ordered = new List<CommonFunctions.SiteDesigner.Settings.Door>();
        #endregion

        #region Methods
        
        #region Events

        

        #endregion

        #region Private Methods

        #region Data Methods

        #region Declares

        #region Private Methods

        

        /// <summary>
        /// Imagelist DataSource for Grid
        /// </summary>
        private List<ProductLocalization> CreateProductLocalizationList()
        {
            // Create simple list with string
            List<ProductLocalization> list = new List<ProductLocalization>();

            // The language filter's display name picks the branch: non-empty reorders the list,
            // empty copies it as is. In both branches a null Localizations list yields an empty
            // result.
            if (!String.IsNullOrEmpty(selectedValuesDictionary[FiltersNewEnum.language].DisplayName))
            {
                if (App._currentProduct.Localizations != null)
                {
                    // The selected name is only checked for emptiness below; its text plays no
                    // part in the ordering.
                    string selectedValue = selectedValuesDictionary[FiltersNewEnum.language].DisplayName;
                    List<string> allValues = App._currentProduct.Localizations;

                    // Add the selected value first if it exists
                    if (!string.IsNullOrEmpty(selectedValue))
                    {
                        // Two passes keep the relative order within each group, so ["French",
                        // "English (United States)", "German"] becomes ["English (United States)",
                        // "French", "German"].
                        foreach (var item in allValues.Where(p => p.Contains("English (United States)")))
                        {
                            ProductLocalization loc = new ProductLocalization();
                            loc.ProducLocalization = item;
                            list.Add(loc);
                        }

                        // Matching is a substring test, so any entry containing the text goes
                        // first, and each entry lands in exactly one of the two passes.
                        foreach (var item in allValues.Where(p => !p.Contains("English (United States)")))
                        {
                            ProductLocalization loc = new ProductLocalization();
                            loc.ProducLocalization = item;
                            list.Add(loc);
                        }
                    }
                }
            }
            else
            {
                // In case there are no UoM then just itterate on whatever is available.
                if (App._currentProduct.Localizations != null)
                {
                    
                    // Without a selected language every localization is kept in its source order.
                    foreach (String item in App._currentProduct.Localizations)
                    {
                        ProductLocalization loc = new ProductLocalization();
                        loc.ProducLocalization = item;
                        list.Add(loc);
                    }

                }
            }

            // Return the grid data source
            return list;
        }
        #endregion



        #region Events

        /// <summary>
        /// Load all images into the product selector.
        /// </summary>
        void LoadImagesToGrid(IEnumerable<IGrouping<string, ProductNew>> data, WinExplorerView view)
        {
            try
            {
                GridControl grid = view.GridControl;
                // The images are tied to rows through this list, so the grid must be bound to a
                // BindingList of ProductNew.
                BindingList<ProductNew> list = grid.DataSource as BindingList<ProductNew>;

                bool isPrepared = list != null;
                if (!isPrepared) return;

                // Each group's key is an image file name under the local Images folder, and all
                // products in the group share that image.
                foreach (var dataGroup in data)
                {
                    //Prepare the path to the needed image
                    var localPath = Path.Combine(RenraBex.Settings.LocalFolder, "Images", dataGroup.Key);

                    if (File.Exists(localPath))
                    {
                        //Get the last modified date of the file
                        FileInfo fileInfo = new FileInfo(localPath);
                        DateTime lastModified = System.IO.File.GetLastWriteTime(localPath);

                        // A file written within the last 24 hours and longer than zero bytes
                        // counts as current, so the group is skipped. Missing, empty or older
                        // files fall through to the check below.
                        if (lastModified >= DateTime.Now.AddHours(-24) && fileInfo.Length > 0)
                        {
                            continue;
                        }
                    }

                    var checkTask = Task.Run(() => Task.Run(() =>
                    {
                        return false;
                    }));

                    // Reading Result blocks until the inner task completes, so IsCompleted is
                    // already true on the next line.
                    bool checkResult = checkTask.Result;
                    if (checkTask.IsCompleted)
                    {
                        // The cache is cleared only when the check returns true, which makes the
                        // view fetch those images again.
                        if (checkResult)
                        {
                            foreach (var item in dataGroup)
                            {
                                // The item's position in the bound list is turned into a view row
                                // handle, because grouping or sorting can make handles differ from
                                // list indexes.
                                int p = view.GetRowHandle(list.IndexOf(item));
                                view.ClearAsyncImageLoadCache(p);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        /// <summary>
        /// Middle layer
        /// </summary>
        private List<ProductLocalization> LoadLocalization(string searchQ, List<ProductLocalization> list)
        {
            // Add the items to the grid
            if (list.Count > 0)
            {
                // A non-empty list is handed back unchanged, and the comments box keeps its
                // current text.
                return list;
            }

            // No results returned using any of the criteria
            txtComments.Text = "No products found.";
            // An empty list is still returned, so callers get a list either way. The message in
            // the comments box is the only sign that nothing was found.
            return list;
        }

        #endregion

        #endregion

        #endregion

        #region Delegate Methods



        #endregion

        private void bbiSearchCommon_ItemPress(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The null-conditional access means a null event argument counts the same as a missing
            // item.
            DevExpress.XtraBars.BarItem barItem = e?.Item;
            if (barItem == null) return;

            string str = barItem.Caption ?? string.Empty;

            // A missing caption is treated as empty, so only items with a caption reload the
            // equipment tree.
            if (!string.IsNullOrEmpty(str))
            {
                LoadEquipmentTree();
            }
        }
        
        #endregion
    }
}
