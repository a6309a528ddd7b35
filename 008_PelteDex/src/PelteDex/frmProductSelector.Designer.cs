using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;

namespace PelteDex
{
    /// <summary>
    /// InitializeComponent of frmProductSelector: it creates the controls the code uses,
    /// places them (ribbon with the command buttons, a layout with the filter editors beside the
    /// product grid, a status bar) and wires each handler to the control its code acts on.
    /// </summary>
    public partial class frmProductSelector
    {
        private void InitializeComponent()
        {
            Components = new System.ComponentModel.Container();
            RibbonControl2 = new RibbonControl();
            HomePage = new RibbonPage();
            HomeGroup = new RibbonPageGroup();
            ViewGroup = new RibbonPageGroup();
            StatusBar = new RibbonStatusBar();
            StatusItem = new BarStaticItem();
            CheckItem = new BarCheckItem();
            ButtonItem = new BarButtonItem();
            ButtonItem2 = new BarButtonItem();
            ButtonItem3 = new BarButtonItem();
            ButtonItem4 = new BarButtonItem();
            ButtonItem5 = new BarButtonItem();
            ButtonItem6 = new BarButtonItem();
            ButtonItem7 = new BarButtonItem();
            ButtonItem8 = new BarButtonItem();
            ButtonItem9 = new BarButtonItem();
            ButtonItem10 = new BarButtonItem();
            ButtonItem11 = new BarButtonItem();
            ButtonItem12 = new BarButtonItem();
            ButtonItem13 = new BarButtonItem();
            ButtonItem14 = new BarButtonItem();
            ButtonItem15 = new BarButtonItem();
            ButtonItem16 = new BarButtonItem();
            ButtonItem17 = new BarButtonItem();
            ButtonItem265 = new BarButtonItem();
            ButtonItem271 = new BarButtonItem();
            MainLayout = new LayoutControl();
            ProductGrid = new GridControl();
            ProductGridView = new WinExplorerView(ProductGrid);
            NavigationLookUp = new LookUpEdit();
            LookUp4 = new LookUpEdit();
            LookUp7 = new LookUpEdit();
            LookUp8 = new LookUpEdit();
            LookUp9 = new LookUpEdit();
            LookUp10 = new LookUpEdit();
            LookUp11 = new LookUpEdit();
            LookUp13 = new LookUpEdit();
            AnalyticsEdit = new LookUpEdit();
            DefaultSystemEdit = new LookUpEdit();
            CheckEdit2 = new CheckEdit();
            CheckEdit3 = new CheckEdit();
            CheckEdit17 = new CheckEdit();
            CheckEdit18 = new CheckEdit();
            CheckEdit20 = new CheckEdit();
            BackstageCheckEdit = new CheckEdit();
            SpinEdit = new SpinEdit();
            SpinEdit2 = new SpinEdit();
            can = new ButtonEdit();
            HelpLinkLabel = new HyperlinkLabelControl();
            LabelControl = new LabelControl();
            RichTextEditor = new DevExpress.XtraRichEdit.RichEditControl();
            SimpleLabel3 = new SimpleLabelItem();
            FolderBrowser = new FolderBrowserDialog();
            SplashManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(PelteDex.RenraBex.WaitForm1), true, true);

            // Ribbon: the product commands and the view commands.
            ButtonItem.Caption = "Download";
            ButtonItem.ItemClick += OnDeleteLocalClick;
            ButtonItem7.Caption = "Load";
            ButtonItem7.ItemClick += OnLoadMethodClick;
            ButtonItem271.Caption = "Place";
            ButtonItem271.ItemClick += OnPlaceMethodClick;
            ButtonItem5.Caption = "Favorite";
            ButtonItem5.ItemClick += OnToggleFavoriteClick;
            ButtonItem2.Caption = "Select";
            ButtonItem2.ItemClick += OnSelectRowsClick;
            ButtonItem3.Caption = "Deselect";
            ButtonItem3.ItemClick += OnDeselectRowsClick;
            ButtonItem4.Caption = "Deselect all";
            ButtonItem4.ItemClick += OnDeselectAllProducts;
            ButtonItem6.Caption = "Save";
            ButtonItem6.ItemClick += OnSaveProductsClick;
            ButtonItem8.Caption = "Validate";
            ButtonItem8.ItemClick += OnValidateLocalClick;
            ButtonItem9.Caption = "Check local files";
            ButtonItem9.ItemClick += OnCheckLocalFilesClick;
            ButtonItem10.Caption = "Check for updates";
            ButtonItem10.ItemClick += OnRefreshClick;
            ButtonItem265.Caption = "Refresh configuration";
            ButtonItem265.Visibility = BarItemVisibility.Never;
            ButtonItem265.ItemClick += OnRefreshOnlineConfigClick;
            CheckItem.Caption = "Offline";
            CheckItem.ItemClick += OnLocalModeChanged;
            ButtonItem11.Caption = "Collapse";
            ButtonItem11.ItemClick += OnCollapseGroupsClick;
            ButtonItem12.Caption = "Expand";
            ButtonItem12.ItemClick += OnExpandGroupsClick;
            ButtonItem13.Caption = "Manual";
            ButtonItem13.ItemClick += OnManualClick;
            ButtonItem14.Caption = "Support";
            ButtonItem14.ItemClick += OnSupportClick;
            ButtonItem15.Caption = "Release notes";
            ButtonItem15.ItemClick += OnReleaseNotesClick;
            ButtonItem16.Caption = "Website";
            ButtonItem16.ItemClick += OnWebsiteClick;
            ButtonItem17.Caption = "Print";
            ButtonItem17.ItemClick += OnPrintClick;

            foreach (BarItem item in new BarItem[] { ButtonItem, ButtonItem7, ButtonItem271, ButtonItem5, ButtonItem2, ButtonItem3, ButtonItem4, ButtonItem6, ButtonItem8, ButtonItem9, ButtonItem10, ButtonItem265, CheckItem })
            {
                RibbonControl2.Items.Add(item);
                HomeGroup.ItemLinks.Add(item);
            }
            foreach (BarItem item in new BarItem[] { ButtonItem11, ButtonItem12, ButtonItem13, ButtonItem14, ButtonItem15, ButtonItem16, ButtonItem17 })
            {
                RibbonControl2.Items.Add(item);
                ViewGroup.ItemLinks.Add(item);
            }
            HomePage.Groups.Add(HomeGroup);
            HomePage.Groups.Add(ViewGroup);
            RibbonControl2.Pages.Add(HomePage);
            RibbonControl2.Items.Add(StatusItem);
            StatusBar.Ribbon = RibbonControl2;
            StatusBar.ItemLinks.Add(StatusItem);
            RibbonControl2.StatusBar = StatusBar;

            // Product grid.
            ProductGrid.MainView = ProductGridView;
            ProductGrid.ViewCollection.Add(ProductGridView);

            // Filter editors, each handled by the filter its code applies.
            NavigationLookUp.EditValueChanged += ApplySeriesFilter;
            LookUp4.EditValueChanged += ApplyUnitFilter;
            LookUp4.CustomDisplayText += OnCustomDisplayText;
            LookUp7.EditValueChanged += OnStatusChanged;
            LookUp8.EditValueChanged += OnCategoryChanged;
            LookUp9.EditValueChanged += OnTypeSelectionChanged;
            LookUp10.EditValueChanged += OnFilterOptionChanged;
            LookUp11.EditValueChanged += OnFilterOptionChanged;
            LookUp13.EditValueChanged += OnFilterOptionChanged;
            AnalyticsEdit.EditValueChanged += OnFilterOptionChanged;
            CheckEdit2.CheckedChanged += ApplyNameFilter;
            CheckEdit3.CheckedChanged += ApplyGroupFilter;
            CheckEdit17.CheckedChanged += OnWidthCheckChanged;
            CheckEdit18.CheckedChanged += OnHeightCheckChanged;
            SpinEdit.EditValueChanged += OnSpinValueChanged;
            SpinEdit2.EditValueChanged += OnSpinValueChanged;

            // Settings editors.
            DefaultSystemEdit.EditValueChanged += OnDefaultSystemChanged;
            DefaultSystemEdit.CustomDisplayText += OnCustomDisplayText2;
            CheckEdit20.CheckedChanged += OnOverwriteChanged;
            BackstageCheckEdit.CheckedChanged += OnResetFilterChanged;
            can.ButtonPressed += OnBrowseFolderClick;
            can.EditValueChanged += OnLocalFolderChanged;
            HelpLinkLabel.HyperlinkClick += OpenHyperlink;

            // Layout: the editors in a column beside the grid.
            MainLayout.Dock = DockStyle.Fill;
            MainLayout.Controls.Add(ProductGrid);
            var filterGroup = MainLayout.Root.AddGroup();
            foreach (Control editor in new Control[] { NavigationLookUp, LookUp10, LookUp13, AnalyticsEdit, LookUp11, LookUp4, LookUp7, LookUp8, LookUp9, CheckEdit2, CheckEdit3, CheckEdit17 })
            {
                filterGroup.AddItem(string.Empty, editor);
            }
            LayoutItem53 = filterGroup.AddItem(string.Empty, SpinEdit);
            filterGroup.AddItem(string.Empty, CheckEdit18);
            LayoutItem52 = filterGroup.AddItem(string.Empty, SpinEdit2);
            var settingsGroup = MainLayout.Root.AddGroup();
            foreach (Control editor in new Control[] { DefaultSystemEdit, can, CheckEdit20, BackstageCheckEdit, HelpLinkLabel })
            {
                settingsGroup.AddItem(string.Empty, editor);
            }
            LayoutItem15 = settingsGroup.AddItem(string.Empty, LabelControl);
            settingsGroup.AddItem(SimpleLabel3);
            MainLayout.Root.AddItem(string.Empty, ProductGrid);

            Controls.Add(MainLayout);
            Ribbon = RibbonControl2;
            base.StatusBar = StatusBar;
            Load += SetDefaultEditValues;
            Shown += OnFormShown;
            FormClosing += OnFormClosing;
        }
    }
}
