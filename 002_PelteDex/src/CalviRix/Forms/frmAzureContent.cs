/*
 * Builds a tabbed browser with one checkbox-select grid for each Azure blob container name, plus
 * separate images and installers grids. The constructor stores the two SAS tokens in static fields
 * and starts file-system watchers on the matching local folders. The load handler creates the tabs
 * and grids, binds each grid to its container's file collection, fills a search dropdown from a
 * deduplicated PIA item list, selects the "content" tab and calls RefreshContent. The accessors
 * find grids and collections by container name or by the selected tab. When ShowFirstLastCheck is
 * checked, they return every container instead of just the current one. Tokens, watchers, the
 * find/replace form and PIA items are static, so all instances of this form share them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using PelteDex.CalviRix.Forms.AzureContent;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;

using TelnoBex.PIAAPI.Classes.DataSource;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        #region Controls

        private RibbonPageGroup ribbonPageGroup;
        private LayoutControl mainLayoutControl;
        private LayoutControlGroup mainLayoutGroup;
        private XtraTabPage contentTabPage;
        private LayoutControl contentPageLayout;
        private LayoutControlGroup blobImageLayoutGroup;
        private LayoutControlItem blobImageLayoutItem;
        private LayoutControlItem blobImageGridItem;
        private RibbonPageGroup fileOperationsPageGroup;
        private BarButtonItem ImageButton1;
        private BarButtonItem ImageButton2;
        private BarButtonItem ImageButton4;
        private BarButtonItem ImageButton5;
        private RibbonPageGroup imagesPageGroup;
        private RibbonPageGroup installsPageGroup;
        private BarButtonItem ImageButton6;
        private BarButtonItem ImageButton7;
        private RepositoryItemLookUpEdit versionLookUpEdit;
        private XtraTabPage installsTabPage;
        private LayoutControl installsLayoutControl;
        private LayoutControlGroup installsLayoutGroup;
        private LayoutControlItem installsLayoutItem;
        private RibbonPageGroup installsPageGroup2;
        private BarButtonItem ImageButton8;
        private RibbonPageGroup installsActionsPageGroup;
        private BarButtonItem ImageButton9;
        private BarButtonItem ImageButton10;
        private ToolTipController toolTipController;
        private XtraTabPage notesTabPage;
        private LayoutControl notesLayoutControl;
        private LayoutControlGroup notesLayoutGroup;
        private LayoutControlItem notesMemoItem;
        private LayoutControlItem itemCheckedComboItem;
        /// <summary>
        /// When checked, the accessors below return every content grid and collection rather than
        /// only the focused or selected one, so an action applies across all containers.
        /// </summary>
        private BarCheckItem ShowFirstLastCheck = new BarCheckItem();
        private RibbonPageGroup filterPageGroup;
        private BarButtonItem ImageButton11;
        private BarButtonItem ImageButton12;
        private RibbonPageGroup viewPageGroup;

        #endregion
        #region Table Initializations

        /// <summary>
        /// Holds one collection per container, created in LoadAzureBlobTabs and found by its
        /// Container value, which is also the tab text. Each content grid binds to the Files list
        /// of one of these collections.
        /// </summary>
        BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection> containerItems = new BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection>();
        BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem> imageItems = new BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem>();
        BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem> installerItems = new BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem>();

        /// <summary>
        /// Each name becomes a tab caption, a grid name suffix and a collection key. The list order
        /// is also the final left-to-right tab order, because LoadAzureBlobTabs builds the tabs in
        /// reverse and moves each new tab to the front.
        /// </summary>
        BindingList<string> containerNames = new BindingList<string>
        {
            "content-2018",
            "content-2019",
            "content-2020",
            "content-2021",
            "content-2022",
            "content-2023",
            "content-2015",
            "content-2016",
            "content-2017",
            "content",
            "axiscontent-p21-down",
            "axiscontent",
            "2023 Installers",
            "2022 Installers",
            "2021 Installers",
            "2020 Installers",
            "2019 Installers",
            "2018 Installers",
            "2017 Installers",
            "2016 Installers",
            "2015 Installers",
        };

        /// <summary>
        /// These lists only hold the generated content grids, not imagesView or filesGridView. A
        /// view and its control are added in the same loop pass, so the entries at the same index
        /// belong together.
        /// </summary>
        List<GridView> gridViews = new List<GridView>();
        List<GridControl> gridControls = new List<GridControl>();

        private bool hideMissingFiles = false;
        private string imageContainer = "Images";
        private string installerContainer = "AxisInstallers";
        private List<CheckedListBoxItem> checkedFolderItems = new List<CheckedListBoxItem>();

        /// <summary>
        /// These fields are static, so constructing another instance of the form overwrites the
        /// tokens for every open instance.
        /// </summary>
        private static string DefaultSasToken = string.Empty;
        private static string FileBlobSasToken = string.Empty;
        private static bool useCache = false;

        #endregion
        #region File Watcher

        /// <summary>
        /// Shared across instances; each constructor call replaces the images and installs watchers
        /// with new ones.
        /// </summary>
        private static FileSystemWatcher contentWatcher = null;
        private static FileSystemWatcher imagesWatcher = null;
        private static FileSystemWatcher installsWatcher = null;

        #endregion File Watcher
        #region Find Replace

        private static frmAzureFindReplace FindReplaceForm = null;

        #endregion
        #region PIA

        /// <summary>
        /// Replaced on each load with the PIA items, keeping one item per id; it becomes an empty
        /// list if the query throws.
        /// </summary>
        private static List<ItemCompact> PiaItems = new List<ItemCompact>();

        #endregion

        /// <summary>
        /// The AEC token goes to DefaultSasToken and the Axis token to FileBlobSasToken. Watcher
        /// handlers are attached in a nested way: images handlers only when contentWatcher exists,
        /// and installs handlers only when both contentWatcher and imagesWatcher exist.
        /// </summary>
        public frmAzureContent(string OverriddenSASTokenAEC, string OverriddenSASTokenAxis)
        {
            DefaultSasToken = OverriddenSASTokenAEC;
            InitializeComponent();
            SetBarItemImages();
            DefaultSasToken = OverriddenSASTokenAEC;
            FileBlobSasToken = OverriddenSASTokenAxis;

            // The return value of WatchLocalAzureContentFolder is not kept here; only
            // contentWatcher is checked below.
            foreach (string container in containerNames)
            {
                WatchLocalAzureContentFolder(container);
            }

            imagesWatcher = WatchLocalAzureImagesFolder();
            installsWatcher = WatchLocalAzureInstallsFolder();

            if (contentWatcher != null)
            {
                contentWatcher.Created += OnFolderChanged;
                contentWatcher.Renamed += OnFolderRenamed;

                if (imagesWatcher != null)
                {
                    imagesWatcher.Changed += OnFileChanged;
                    imagesWatcher.Created += OnFileCreated;
                    imagesWatcher.Deleted += OnFileDeleted;
                    imagesWatcher.Renamed += OnFileRenamed;
                    imagesWatcher.Error += OnWatcherError;

                    if (installsWatcher != null)
                    {
                        installsWatcher.Changed += OnFileChanged;
                        installsWatcher.Created += OnFileCreated;
                        installsWatcher.Deleted += OnFileDeleted;
                        installsWatcher.Renamed += OnFileRenamed;
                        installsWatcher.Error += OnWatcherError;
                    }
                }
            }
        }

        #region Accessors

        private GridView FindGridViewByName(string containerName)
        {
            // An exact container name is matched first. Otherwise this matches by suffix, so a
            // name that is the tail of another returns whichever view was added first. Views are
            // added in reversed containerNames order.
            return gridViews.Where(gv => gv.Name == "GridView" + containerName).FirstOrDefault()
                ?? gridViews.Where(gv => gv.Name.EndsWith(containerName)).FirstOrDefault();
        }

        /// <summary>
        /// Works like FindGridViewByName but with the lowercase "gridControl" prefix. For example,
        /// "Installers" has no exact match, so it returns the "2015 Installers" control, the first
        /// one added.
        /// </summary>
        private GridControl FindGridControlByName(string containerName)
        {
            return gridControls.Where(gc => gc.Name == "gridControl" + containerName).FirstOrDefault()
                ?? gridControls.Where(gc => gc.Name.EndsWith(containerName)).FirstOrDefault();
        }

        /// <summary>
        /// Returns null on the images and installs tabs, because those views are not in gridViews.
        /// It also returns null when the focused view's grid is not placed directly on the selected
        /// page.
        /// </summary>
        public GridView GetCurrentGridView()
        {
            return gridViews.Where(gv => gv.IsFocusedView && gv.GridControl.Parent == tabControl.SelectedTabPage).FirstOrDefault();
        }

        /// <summary>
        /// Matches any content grid that holds keyboard focus, without checking which tab is
        /// selected, so its result can differ from GetCurrentGridView.
        /// </summary>
        public GridControl GetCurrentGridControl()
        {
            return gridControls.Where(gc => gc.ContainsFocus).FirstOrDefault();
        }

        private List<GridControl> GetGridControls()
        {
            List<GridControl> result = new List<GridControl>();

            // Returns the gridControls field itself rather than a copy, so a caller that changes
            // the returned list changes the form's list. Otherwise the result has zero or one
            // element.
            if (ShowFirstLastCheck.Checked)
            {
                return gridControls;
            }
            else
            {
                if (GetCurrentGridControl() != null)
                {
                    result.Add(GetCurrentGridControl());
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors GetGridControls: it returns the gridViews field itself when ShowFirstLastCheck
        /// is checked, and otherwise a new list holding the current view if there is one.
        /// </summary>
        private List<GridView> GetGridViews()
        {
            List<GridView> result = new List<GridView>();

            if (ShowFirstLastCheck.Checked)
            {
                return gridViews;
            }
            else
            {
                if (GetCurrentGridView() != null)
                {
                    result.Add(GetCurrentGridView());
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when no collection has that container name, for example for "Images".
        /// </summary>
        private BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem> GetFilesForCollection(string containerName)
        {
            return containerItems.Where(x => x.Container == containerName)?.FirstOrDefault()?.Files;
        }

        /// <summary>
        /// Returns null when the selected tab's text is not a container name, or when no tab is
        /// selected.
        /// </summary>
        private BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem> GetSelectedFiles()
        {
            return containerItems.Where(x => x.Container == tabControl.SelectedTabPage?.Text)?.FirstOrDefault()?.Files;
        }

        private AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection GetSelectedItemCollection()
        {
            return containerItems.Where(x => x.Container == tabControl.SelectedTabPage?.Text)?.FirstOrDefault();
        }

        /// <summary>
        /// With enforceSelected false and ShowFirstLastCheck checked, this returns all collections
        /// even while the images or installers tab is selected.
        /// </summary>
        private List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection> GetItemCollections(Boolean enforceSelected)
        {
            List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection> result = new List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection>();

            if (enforceSelected && !containerNames.Contains(tabControl.SelectedTabPage.Text))
            {
                return result;
            }

            if (ShowFirstLastCheck.Checked)
            {
                // Unlike GetGridControls, this branch returns a new list, so callers may change it
                // freely.
                result = containerItems.ToList();
            }
            else
            {
                if (GetSelectedItemCollection() != null)
                {
                    result.Add(GetSelectedItemCollection());
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string instead of null when there is no tab control or no selected
        /// page.
        /// </summary>
        private String GetSelectedTabName()
        {
            return tabControl?.SelectedTabPage?.Text ?? string.Empty;
        }


        #endregion
        #region Control Events

        /// <summary>
        /// Settings are loaded first because the file-version checkbox reads from them. Every
        /// content grid must exist before RefreshContent runs at the end.
        /// </summary>
        private void LoadAzureBlobTabs(object sender, EventArgs e)
        {
            PelteDex.PluginSettings.Settings.Load();

            useFileVersion.Checked = PelteDex.RenraBex.Settings.UseTxtVersion;

            // Iterating in reverse while moving each page to index 0 leaves the tabs in list
            // order. For example, "2015 Installers" is placed first, then each later page pushes
            // it right, and "content-2018" ends up leftmost. Tab pages that already existed are
            // pushed to the right of them.
            foreach (string container_name in containerNames.Reverse())
            {
                AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection sasResponseObject = new AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection(container_name);
                containerItems.Add(sasResponseObject);

                XtraTabPage page = tabControl.TabPages.Add(sasResponseObject.Container);
                tabControl.TabPages.Move(0, page);

                GridControl gridControl = new GridControl();
                // The "gridControl" and "GridView" prefixes plus the container name are what
                // FindGridControlByName and FindGridViewByName match against.
                gridControl.Name = "gridControl" + sasResponseObject.Container;

                GridView gridView = new GridView();
                gridViews.Add(gridView);
                gridControls.Add(gridControl);
                gridView.Name = "GridView" + sasResponseObject.Container;

                gridControl.ViewCollection.Add(gridView);
                gridControl.Location = new System.Drawing.Point(12, 12);
                gridControl.MainView = gridView;
                gridControl.MenuManager = this.ribbonControl;
                gridControl.Size = new System.Drawing.Size(1789, 579);
                gridControl.TabIndex = 0;
                gridControl.ToolTipController = this.toolTipController;

                gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });

                gridView.GridControl = gridControl;
                gridView.RowCellStyle += new RowCellStyleEventHandler(StyleFileCell);
                gridView.RowStyle += new RowStyleEventHandler(HighlightDuplicateRows);
                gridView.PopupMenuShowing += new PopupMenuShowingEventHandler(OnPopupMenuShowing);
                gridView.CustomRowFilter += (sender, e) =>
                {
                    FilterHiddenRows(sender, e);
                };


                page.Controls.Add(gridControl);
                gridControl.Dock = System.Windows.Forms.DockStyle.Fill;

                gridView.OptionsSelection.MultiSelect = true;
                gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;

                // The grid is bound to the collection's own BindingList, so items added to Files
                // later appear in the grid without rebinding.
                gridControl.DataSource = sasResponseObject.Files;

                // Columns exist only after PopulateColumns runs against the bound Files list, so
                // this must follow the DataSource assignment or the Selected lookup below finds
                // no column.
                gridView.PopulateColumns();
                gridView.Columns["Selected"].Visible = false;
                // The row checkbox reads and writes the Selected field, which is why that column
                // is hidden rather than shown twice.
                gridView.OptionsSelection.CheckBoxSelectorField = "Selected";

                // Content grids report selection changes through OnGridSelectionChanged, while the
                // images and installers grids refresh the status caption directly.
                gridView.SelectionChanged += OnGridSelectionChanged;
            }

            imagesView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler((sender, e) => RefreshStatusCaption());
            filesGridView.SelectionChanged += OnInstallerSelectionChanged;


            // locate default contentType tab page
            XtraTabPage defaultTab = tabControl.TabPages.Where(xtp => xtp.Text == "content")?.FirstOrDefault();

            // "content" is one of containerNames, so this normally selects that tab. Otherwise the
            // selection stays where the loop left it.
            if (defaultTab != null)
            {
                tabControl.SelectedTabPage = defaultTab;
            }

            Dictionary<string, string> messages = new Dictionary<string, string>();

            try
            {
                // Query current PIA data source ItemCompacts
                PiaItems = TelnoBex.PIAAPI.PIAAPI.GetItems(ref messages);

                // GroupBy keeps groups in order of first appearance, and First takes the earliest
                // item in each group. For example, ids 5, 5, 7 give two items, with the first 5
                // kept.
                PiaItems = PiaItems
                    .GroupBy(x => x.id)
                    .Select(g => g.First())
                    .ToList();
            }
            catch (Exception ex)
            {
                // A failed query does not stop loading: the dropdown ends up empty and the
                // exception message is shown in the status bar.
                PiaItems = new List<ItemCompact>();
                statusItem.Caption = ex.Message;
            }

            // Load search dropdown
            containerCombo.Properties.DataSource = PiaItems.OrderBy(x => x.id);
            // The dropdown's source was set just above from the deduplicated items sorted by id.
            // It stores each item's id as the value and shows its label.
            containerCombo.Properties.ValueMember = "id";
            containerCombo.Properties.DisplayMember = "label";
            containerCombo.ItemCheck += OnItemCheckChanged;

            imagesView.OptionsSelection.MultiSelect = true;
            imagesView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;

            imagesGrid.DataSource = imageItems;

            // PopulateColumns is not called for imagesView, so the Selected column must already
            // be defined on it.
            imagesView.Columns["Selected"].Visible = false;
            imagesView.OptionsSelection.CheckBoxSelectorField = "Selected";

            filesGridView.OptionsSelection.MultiSelect = true;
            filesGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;

            // Binding to installerItems means later changes to that list reach the installers grid
            // without rebinding.
            installersGrid.DataSource = installerItems;

            // As with imagesView, no PopulateColumns call comes before this, so the Selected
            // column must already exist on filesGridView.
            filesGridView.Columns["Selected"].Visible = false;
            filesGridView.OptionsSelection.CheckBoxSelectorField = "Selected";

            // dock to fill parent
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;

            // Runs last so that all grids, bindings and the selected tab are in place before
            // content is refreshed.
            RefreshContent(true);
        }

        /// <summary>
        /// Keeps the status caption in step with the installers grid's checkbox selection, the same
        /// way the images grid does through its inline handler.
        /// </summary>
        private void OnInstallerSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            RefreshStatusCaption();
        }
        #endregion

    }
}
