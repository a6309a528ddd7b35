/*
 * Sets up a product-selector ribbon form: exposes the product lists and selections as properties,
 * and on load binds the shared product list to the grid, configures the ribbon, columns and
 * settings controls, and loads an RTF agreement document. The load handler runs in a fixed order:
 * bind the data, initialize the grid, map columns to view roles, refresh filters, and only then
 * subscribe to list changes so that initial loading does not raise them. Helper methods reset
 * selections, check file locks, parse CSV files into a DataTable, and supply lookup data to the
 * search control.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using RestSharp;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraDialogs;
using DevExpress.Utils.Extensions;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.Utils.Layout;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraBars;

using DevExpress.Data.Filtering;
using DevExpress.Drawing;
using DevExpress.Utils.Filtering;
using DevExpress.Utils.Taskbar;
using DevExpress.XtraTreeList;
using DevExpress.XtraRichEdit;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using TelnoBex.Classes;
using PelteDex.RenraBex.FrameWork;
using PelteDex;
using Autodesk.Revit.DB.Analysis;
using DuoVia.FuzzyStrings;
using AzureBlobRestAPI;
using DevExpress.XtraRichEdit.Commands;
using PelteDex.PridaDor.Functions;
using Simplifynet;
using Settings = PelteDex.RenraBex.Settings;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        public ExternalCommandData CommandData
        {
            get { return dne; }
            internal set { dne = value; }
        }
        public ProductNew PreselectedProduct 
        { 
            get
            {
                return dnf;
            }
            set
            {
                dnf = value;
            }
        }
        /// <summary>
        /// Static, so every instance of the form reads and replaces the same list; the load handler
        /// binds it to the grid and subscribes to its ListChanged event.
        /// </summary>
        public static BindingList<ProductNew> Products
        { 
            get { return dng; }
            set { dng = value; }
        }

        public ProductNew ReplacementProduct
        {
            get { return dnh; }
            set { dnh = value; }
        }

        public string ReplacementSymbol
        {
            get { return dni; }
            set { dni = value; }

        }

        private BindingList<ProductNew> Products_Family_Selected
        {
            get { return dnd; }
            set { dnd = value; }
        }

        private void Disconnect()
        {
            // The cast yields null when the grid is bound to anything other than a BindingList of
            // ProductNew, in which case no Selected flags are touched.
            var products = dnn.DataSource as BindingList<ProductNew>;
            if (products != null)
            {
                foreach (var item in products)
                    item.Selected = false;
            }
            // The null-conditional keeps this safe when no family selection list has been assigned
            // yet.
            Products_Family_Selected?.Clear();
        }

        private void ChooseAccentColor()
        {
            // Takes only the first custom header button, and only when it is a GroupBoxButton;
            // otherwise the colour is left unchanged.
            var button = eyq.CustomHeaderButtons.OfType<IBaseButton>().FirstOrDefault() as GroupBoxButton;
            if (button != null)
            {
                button.Appearance.ForeColor = ColorTranslator.FromHtml("#808080");
            }
        }
        
        private void frmProductSelector_Load(object sender, EventArgs e)
        {
            HelperFunctions.SetDefaultAxisSkin(false, this);
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnSplashFormClosing = false;

            fbc.Visibility = LayoutVisibility.Never;
            fbd.Visibility = LayoutVisibility.Never;

            faz.Visibility = BarItemVisibility.Never;
            // With a preselected product the form runs in a reduced mode: one bar item is shown,
            // six others and the application button are hidden.
            if (PreselectedProduct != null)
            {
                fal.Visibility = BarItemVisibility.Always;
                dqa.Visibility = BarItemVisibility.Never;
                dpv.Visibility = BarItemVisibility.Never;
                eyk.Visibility = BarItemVisibility.Never;
                dqd.Visibility = BarItemVisibility.Never;
                doz.Visibility = BarItemVisibility.Never;
                dpa.Visibility = BarItemVisibility.Never;

                ribbonControl1.ShowApplicationButton = DefaultBoolean.False;
            }

            dpa.Checked = Settings.OfflineMode;
            

            #region Load Products
            // The grid is bound to the static list before ForceInitialize, so the view's columns
            // exist when the loop below maps them to view roles.
            dnn.DataSource = Products;
            FillSeriesAndTypeList(Products);
            FillLoadableSeriesAndTypeList(Products);
            #endregion


            dnn.ForceInitialize();

            // connect the Panel and the GridControl (so that you can search in the Grid)
            dnt.Client = dnn;

            // fill the view style combo box
            dnq.Properties.AddEnum(typeof(WinExplorerViewStyle));
            // Both the enum items just added and this index are replaced straight away, because
            // FillViewListInBox clears and refills the items and sets its own index.
            dnq.SelectedIndex = 0;
            FillViewListInBox();


            FormHelper.Register(this, "ProductSelector");


            // GroupBy, sort...
            foreach (GridColumn col in this.dno.Columns) //customizing grid columns
            {
                // Each column is matched by name to a role of the WinExplorer view; "Image" fills
                // all four image sizes, and the "iLogicVariable", "Id" and unknown columns get no
                // role.
                switch (col.Name)
                {
                    case "Type":
                        dno.ColumnSet.GroupColumn = col;
                        col.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                    case "iLogicVariable":
                        break;
                    case "Name":
                        dno.ColumnSet.TextColumn = col;
                        col.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        col.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                    case "Checkbox":
                        dno.ColumnSet.CheckBoxColumn = col;
                        break;
                    case "Image":
                        dno.ColumnSet.LargeImageColumn = col;
                        dno.ColumnSet.ExtraLargeImageColumn = col;
                        dno.ColumnSet.MediumImageColumn = col;
                        dno.ColumnSet.SmallImageColumn = col;
                        break;
                    case "Id":
                        break;
                    case "Description":
                        dno.ColumnSet.DescriptionColumn = col;
                        break;
                    default:

                        break;
                }
            }

            this.dmx.Types = new Types();
            try
            {
                // Any exception from the filter refresh is swallowed, so loading continues with
                // whatever filter state was reached.
                this.FilterRefresh(Settings.LocalFolder);
            }
            catch { }


            // Subscribed only after the grid and filters are set up, so the initial binding does
            // not raise the handler; both lists share one handler.
            Products.ListChanged += new ListChangedEventHandler(gridControl1_DataSourceChanged);
            localProducts.ListChanged += new ListChangedEventHandler(gridControl1_DataSourceChanged);

            #region AxisConfig

            dps.Checked = Settings.ResetFilterOnOfflineMode;
            dpj.EditValue = Settings.LocalFolder;

            far.EditValue = Settings.UseAxisFileBlob;
            faq.EditValue = Settings.UseRedisCache;
            fap.EditValue = Settings.UseClassicApi;
            #endregion

            faw.EditValue = Settings.OnlyLoadableFamilies;
            // The control for the faw setting is disabled whenever the classic API is in use,
            // although its value is still shown.
            if (Settings.UseClassicApi == true)
            {
                this.faw.Enabled = false;
            }


            this.ImportDataContract();

            // Called with null sender and arguments, so these handlers must not depend on event
            // data.
            OpenDefaults(null, null);
            GetIAxisInfomation(null, null);

            try
            {
                string assemblyFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Guarantees a trailing backslash so the relative resource path appends correctly.
                if (!assemblyFolder.EndsWith(@"\")) assemblyFolder += @"\";
                string filename = assemblyFolder + @"Resources\MediaResources\axis_media_agreement_v2.rtf";
                FileInfo f = new FileInfo(filename);
                // A missing file leaves the viewer unchanged; only an exception while loading
                // clears its text.
                if (f.Exists)
                    this.dwv.LoadDocument(f.FullName);            
            }
            catch 
            {
                this.dwv.ResetText();
            }

            // Enabled only when the viewer reports printing is available, which depends on what
            // was loaded above.
            this.dwx.Enabled = this.dwv.IsPrintingAvailable;


            // Without an online configuration the button's Tag keeps its previous value and no FAQ
            // link is stored.
            if (OnlineConfig != null)
            {
                this.exy.Tag = OnlineConfig.Urls.Faq;
            }

            ChooseAccentColor();
            SetDynamicColumns();
        }

        private void FillViewListInBox()
        {
            // Clears first, so calling this more than once does not duplicate entries.
            dnq.Properties.Items.Clear();
            var values = Enum.GetValues(typeof(WinExplorerViewStyle));
            foreach (WinExplorerViewStyle dropPoint in values)
            {
                // Default is skipped as a separate entry; instead the Large entry is labelled with
                // the Default title in parentheses, for example "Large (Default)" if the titles
                // read that way.
                if (dropPoint == WinExplorerViewStyle.Default)
                    continue;

                // Create an item with a display text corresponding to the enumeration value and get this value for an item value.
                string displayText = (dropPoint == WinExplorerViewStyle.Large) ?
                    GetViewTitle(dropPoint) + " (" + GetViewTitle(WinExplorerViewStyle.Default) + ")" : GetViewTitle(dropPoint);
                dnq.Properties.Items.Add(new ImageComboBoxItem(displayText, dropPoint));
            }
            // Index 1 selects the second entry, in enum order, among the non-Default values.
            dnq.SelectedIndex = 1;
        }

        /// <summary>
        /// Is file locked.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>True if the file is locked</returns>
        protected static bool IsFileLocked(FileInfo file)
        {
            // A file that does not exist counts as not locked.
            if (!file.Exists) return false;

            FileStream stream = null;
            try
            {
                // Requesting exclusive access (FileShare.None) fails with an IOException whenever
                // any other handle has the file open, and that is the signal for "locked".
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                // The stream is closed in every case, so the check itself never leaves the file
                // held open.
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
        public static DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            // creatingthe data table that will read the data from that .csv file
            DataTable dt = new DataTable();
            try
            {
                // from where the file is located read it
                using (StreamReader sr = new StreamReader(strFilePath))
                {
                    // The header line is split on every comma, without regard to quotes, and each
                    // piece becomes a column name; an empty file makes ReadLine return null, the
                    // outer catch handles it, and an empty table is returned.
                    string[] headers = sr.ReadLine().Split(',');

                    // assigning the Header values the datatable object
                    foreach (string header in headers)
                    {
                        dt.Columns.Add(header);
                    }

                    while (!sr.EndOfStream)
                    {
                        // as the headers have values adding row with that as csv have row and columns
                        string[] rows = System.Text.RegularExpressions.Regex.Split(sr.ReadLine(), "," + "(?=" +
                          "(?:[^\"]*\"[^\"]*\")*" +
                          "(?![^\"]*\"))");
                        DataRow dr = dt.NewRow();
                        // Only as many fields as there are headers are copied; extra fields are
                        // ignored, while a short row throws, ending the read through the outer
                        // catch with the rows added so far.
                        for (int i = 0; i < headers.Length; i++)
                        {
                            dr[i] = rows[i];
                        }
                        dt.Rows.Add(dr);

                    }
                }
            }
            catch (Exception)
            {

            }
            // Whatever has been read by then is returned, and a read failure is never reported to
            // the caller.
            return dt;
        }

        #region GridSearchControl binding

        private void searchControl1_Properties_QueryLookupData(object sender, QueryLookupDataEventArgs e)
        {
            // Each property path gets its own lookup source; paths other than "Series" and "Types"
            // leave the result untouched.
            if (e.PropertyPath == "Series")
            {
                e.Result.DataSource = seriesList;
            }
            if (e.PropertyPath == "Types")
            {
                e.Result.DataSource = typeList;
            }
        }

        private void filterControl1_FilteringUIFieldRetrieving(object sender, FilteringUIFieldRetrievingEventArgs e)
        {
        }

        private void filterControl1_FilteringUIFieldRetrieved(object sender, FilteringUIFieldRetrievedEventArgs e)
        {
            FilteringUIFieldRetrievedEventArgs args = e;
            if (args.IsLookupUIEditor)
            {
            }
        }
        private void filterControl1_FilteringUIPrepareTemplate(object sender, FilteringUIPrepareTemplateEventArgs e)
        {
        }
        #endregion
    }
}
