/*
 * A DevExpress ribbon form for choosing products, shown in a WinExplorer-style view bound to a
 * static product list. The handler dxx sets up the form: it applies the skin, trims the ribbon
 * when a product is preselected, binds the list, assigns view roles to grid columns by name, loads
 * the local folder, hooks list-change handling, copies Settings into editors and loads an FAQ
 * document. Static helpers test whether a file is locked and read a CSV file into a DataTable.
 * Dispose releases cfl before the base form.
 */
using PelteDex.PridaDor.Functions;
using PelteDex.AxisForms;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using TelnoBex.Data_Services;
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraSplashScreen;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        public Autodesk.Revit.UI.ExternalCommandData CommandData { get => cfg; internal set => cfg = value; }
        public ProductNew PreselectedProduct { get => cfh; set => cfh = value; }
        /// <summary>
        /// Static, so every instance of the form shares one product list.
        /// </summary>
        public static BindingList<ProductNew> Products { get => cfi; set => cfi = value; }
        public ProductNew ReplacementProduct { get => cfj; set => cfj = value; }
        public string ReplacementSymbol { get => cfk; set => cfk = value; }

        void ColorGroupHeaderButton()
        {
            ButtonsPanelControl.GroupBoxButton expandButton;

            // Only the first custom header button of dqt is considered, and only if it is a
            // GroupBoxButton; otherwise the "as" cast yields null and nothing is recolored.
            expandButton = dqt.CustomHeaderButtons.FirstOrDefault() as ButtonsPanelControl.GroupBoxButton;
            if(expandButton is not null)
            {
                expandButton.Appearance.ForeColor = ColorTranslator.FromHtml("#960060");
            }
        }

        //everytime the forms is shown
        void dxx(object a, EventArgs b)
        {
            DevExpress.XtraEditors.XtraForm current = this as DevExpress.XtraEditors.XtraForm;
            if (current is not null)
            {
                // The skin is applied only when the form can be treated as an XtraForm.
                HelperFunctions.SetDefaultAxisSkin(verticalStripes: false, current);
            }
            SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            SplashScreenManager.ActivateParentOnSplashFormClosing = false;
            // With a preselected product, dso is shown, the other six bar items and the
            // application button are hidden.
            if (PreselectedProduct is not null)
            {
                dso.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                cib.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                chw.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                dqn.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                cie.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                cha.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                chb.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                ribbonControl1.ShowApplicationButton = DefaultBoolean.False;
            }

            chb.Checked = cen;
            cfp.DataSource = Products;
            dwq(Products);
            dvk(Products);
            // ForceInitialize initializes the grid now rather than on first display, before the
            // view's columns are read below.
            cfp.ForceInitialize();
            cfv.Client = cfp;
            cfs.Properties.AddEnum(typeof(WinExplorerViewStyle));
            cfs.SelectedIndex = 0;
            ap.pg(this, CaptionHelper.pr(1098897891));
            // Each column is matched by its Name against caption strings and given a view role; a
            // column that matches none gets no role.
            for (int i = 0; cfq.Columns.Count > i; i++)
            {
                DevExpress.XtraGrid.Columns.GridColumn gridColumn = cfq.Columns[i] as DevExpress.XtraGrid.Columns.GridColumn;
                string columnName = gridColumn.Name;
                if (columnName == CaptionHelper.pr(1098897808))
                {
                    cfq.ColumnSet.GroupColumn = gridColumn;
                    // Custom sort mode means the column's order is decided by a custom sort
                    // handler rather than by plain value comparison.
                    gridColumn.SortMode = ColumnSortMode.Custom;
                }
                else if (columnName == CaptionHelper.pr(1098897871))
                {
                    // One column supplies the image for all four image sizes.
                    cfq.ColumnSet.LargeImageColumn = gridColumn;
                    cfq.ColumnSet.ExtraLargeImageColumn = gridColumn;
                    cfq.ColumnSet.MediumImageColumn = gridColumn;
                    cfq.ColumnSet.SmallImageColumn = gridColumn;
                }
                else if (columnName == CaptionHelper.pr(1098897938))
                {
                    cfq.ColumnSet.TextColumn = gridColumn;
                    gridColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    gridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                }
                else if (columnName == CaptionHelper.pr(1098897978))
                {
                    cfq.ColumnSet.CheckBoxColumn = gridColumn;
                }
                else if (columnName == CaptionHelper.pr(1098897941))
                {
                    cfq.ColumnSet.DescriptionColumn = gridColumn;
                }

            }

            cfs.SelectedIndex = 2;
            cez.Types = new Types();
            // A failure while loading the local folder is swallowed so the rest of the setup still
            // runs.
            try
            {
                dwh(Settings.LocalFolder);
            }
            catch
            {
            }

            // Both lists share handler dtc, subscribed only after the initial setup calls above
            // have run.
            Products.ListChanged += dtc;
            localProducts.ListChanged += dtc;
            cht.Checked = Settings.ResetFilterOnOfflineMode;
            chk.EditValue = Settings.LocalFolder;
            dsu.EditValue = Settings.UseAxisFileBlob;
            dst.EditValue = Settings.UseRedisCache;
            dss.EditValue = Settings.UseClassicApi;
            dsz.EditValue = Settings.OnlyLoadableFamilies;
            // When the classic API is on, the loadable-families editor is disabled.
            if (Settings.UseClassicApi)
            {
                dsz.Enabled = false;
            }
            dwv();
            // dvb and dun are invoked directly, with null sender and event arguments.
            dvb(null, null);
            dun(null, null);
            //view faq
            try
            {
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // A separator caption is appended to the assembly folder if missing, so the file
                // name caption can be concatenated onto it.
                if (!path.EndsWith(CaptionHelper.pr(1098897818)))
                {
                    path += CaptionHelper.pr(1098897818);
                }
                FileInfo doc = new FileInfo(path + CaptionHelper.pr(1098898016));
                if (doc.Exists)
                {
                    coy.LoadDocument(doc.FullName);
                }

            }
            catch
            {
                // Any failure while finding or loading the FAQ leaves coy with its text reset.
                coy.ResetText();
            }
            // The print control is enabled only when coy reports that printing is available.
            cpa.Enabled = coy.IsPrintingAvailable;

            if (OnlineConfig is not null)
            {
                // The FAQ URL is stored in dqc.Tag only when an online configuration exists.
                dqc.Tag = OnlineConfig.Urls.Faq;
            }
            ColorGroupHeaderButton();
            dxh();
        }
        private BindingList<ProductNew> fkk { get => cff; set => cff = value; }

        #region ImageComboBoxEdit
        /// <summary>
        /// Try to detect wether the file is accessible
        /// without modifying it.
        /// </summary>
        /// <param name="file">The file to check</param>
        /// <returns><c>true</c> if the file is locked (inaccesible), <c>false</c> otherwise</returns>
        protected static bool IsFileLocked(FileInfo file)
        {
            if (!file.Exists)
                return false;
            FileStream flStream = null;
            try
            {
                // Opening with FileShare.None fails if any other handle is open; only an
                // IOException counts as locked, other exceptions propagate to the caller.
                flStream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (flStream != null)
                    flStream.Close();
            }
            return false;
        }


        public static System.Data.DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            System.Data.DataTable dt = new();
            try
            {
                using (StreamReader sr = new(strFilePath))
                {
                    // The header line is split on every comma, with no quote handling.
                    string[] headers = sr.ReadLine().Split(',');
                    foreach (string header in headers)
                    {
                        _ = dt.Columns.Add(header);
                    }
                    while (!sr.EndOfStream)
                    {
                        // The lookahead splits only on commas followed by an even number of double
                        // quotes, i.e. commas outside quoted fields; a,"b,c",d gives a, "b,c" and
                        // d, with the quotes kept.
                        string[] rows = Regex.Split(sr.ReadLine(), ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
                        System.Data.DataRow dr = dt.NewRow();
                        // Fields are copied up to the header count; a row with fewer fields
                        // throws, and the catch below then ends reading.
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
            // Any exception, including a null first line on an empty file, stops parsing and
            // returns the rows read so far.
            return dt;
        }
        #endregion ImageComboBoxEdit

        /// <summary>
        /// These FilterDialogHelper handlers leave their event arguments unchanged.
        /// </summary>
        private void FilterDialogHelper_FieldRetrieving(object sender, FilteringUIFieldRetrievingEventArgs e)
        {
        }
        private void FilterDialogHelper_FieldRetrieved(object sender, FilteringUIFieldRetrievedEventArgs e)
        {
            // The value is read into a local and not used further.
            var test = e.IsLookupUIEditor;
        }
        private void FilterDialogHelper_CustomizeTemplate(object sender, FilteringUICustomizeTemplateEventArgs e)
        {
        }
        private void FilterDialogHelper_PrepareTemplate(object sender, FilteringUIPrepareTemplateEventArgs e)
        {

        }



        protected override void Dispose(bool disposing)
        {
            // Exceptions from disposing cfl or the base form are swallowed.
            try
            {
                // cfl is disposed only on explicit disposal, not during finalization.
                if (disposing && (cfl != null))
                {
                    cfl.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {

            }
        }
    }
}
