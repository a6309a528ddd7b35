/*
 * A ribbon form keeps one grid view and grid control per tab, together with bindable lists of item
 * collections, image items and installer items. Its constructor stores two token strings in static
 * fields, starts a folder watcher for each name in the local-sync list plus image and installer
 * watchers, and attaches change handlers to them. The helper methods resolve the selected tab, by
 * its caption, to the matching grid or collection. When the download-all check item is on, they
 * return every grid or collection instead.
 */
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars;
using System.IO;
using DevExpress.XtraBars.Ribbon;
using System;
using System.Linq;
using System.Collections.Generic;
using AzureBlobRestAPI.DataTypes.Classes;
using static AzureBlobRestAPI.AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Functions;
using Log4NetClassLibrary;
using System.Runtime.CompilerServices;
using TelnoBex.PIAAPI;
using PelteDex.CalviRix.Forms.AzureContent;
using PelteDex.AZUREBLOBFUNCTIONS;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using Microsoft.VisualBasic.FileIO;
namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private RibbonControl ribbonControl1;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonStatusBar ribbonStatusBar1;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private LayoutControl layoutControl2;
        private GridControl gridControl1;
        private GridView gridView1;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private BarButtonItem barButtonItem1;
        private RibbonPageGroup ribbonPageGroup2;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem3;
        private BarStaticItem barStaticItem1;
        private BarButtonItem barButtonItem4;
        private BarButtonItem barButtonItem5;
        private BarButtonItem barButtonItem6;
        private BarButtonItem barButtonItem7;
        private BarButtonItem barButtonItem8;
        private BarButtonItem barButtonItem9;
        private BarButtonItem barButtonItem10;
        private BarButtonItem barButtonItem11;
        private BarButtonItem barButtonItem12;
        private RibbonPageGroup ribbonPageGroup3;
        private RibbonPageGroup ribbonPageGroup4;
        private BarButtonItem barButtonItem13;
        private BarCheckItem barCheckItem1;
        private BarButtonItem barButtonItem14;
        private BarButtonItem barButtonItem15;
        private BarButtonItem barButtonItem16;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private BarButtonItem barButtonItem17;
        private XtraTabPage xtraTabPage2;
        private LayoutControl layoutControl3;
        private GridControl gridControl2;
        private GridView gridView2;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem3;
        private BarButtonItem barButtonItem18;
        private RibbonPageGroup ribbonPageGroup5;
        private BarButtonItem barButtonItem19;
        private RibbonPageGroup ribbonPageGroup6;
        private BarButtonItem barButtonItem20;
        private BarCheckItem barCheckItem2;
        private BarButtonItem barButtonItem21;
        private ToolTipController toolTipController1;
        private XtraTabPage xtraTabPage3;
        private LayoutControl layoutControl4;
        private LayoutControlGroup layoutControlGroup4;
        private MemoEdit memoEdit1;
        private LayoutControlItem layoutControlItem4;
        private CheckedComboBoxEdit checkedComboBoxEdit1;
        private LayoutControlItem layoutControlItem5;
        private BarCheckItem barCheckItemDownloadAll;
        private RibbonPageGroup ribbonPageGroup7;
        private BarButtonItem barButtonItem22;
        private BarButtonItem barButtonItem23;
        private BarButtonItem barButtonItem24;
        private RibbonPageGroup ribbonPageGroup8;

        /// <summary>
        /// Static, so one value is shared by every instance of this form, and each new instance
        /// overwrites the values set by the last one.
        /// </summary>
        private static string OverriddenSASTokenAEC = string.Empty;
        private static string OverriddenSASTokenAxis = string.Empty;

        /// <summary>
        /// Static state shared across all form instances. Each watcher below lives beyond any
        /// single form instance.
        /// </summary>
        private static bool isFilteredImageDownload = false;
        /// <summary>
        /// The constructor attaches the secondary handlers to this watcher only when it is
        /// non-null. It also acts as the gate for wiring the image and installer watchers.
        /// </summary>
        private static FileSystemWatcher fsw = null;
        private static FileSystemWatcher fswimage = null;
        private static FileSystemWatcher fswinstaller = null;
        /// <summary>
        /// Static, so at most one find/replace form reference is held for all instances of this
        /// form.
        /// </summary>
        private static frmAzureFindReplace AzureFindfrm = null;
        /// <summary>
        /// Each entry pairs a container name with its file list. The lookups below match the
        /// Container property against the selected tab's caption.
        /// </summary>
        private BindingList<LanvaBexItemCollection> AzureContainers = new BindingList<LanvaBexItemCollection>();
        private BindingList<LanvaBexImageItem> Images = new BindingList<LanvaBexImageItem>();
        private BindingList<LanvaBexInstallerItem> Installers = new BindingList<LanvaBexInstallerItem>();
        /// <summary>
        /// Tab captions listed here are the ones the constructor watches locally.
        /// GetAzureContainers(true) also checks the selected tab against this list.
        /// </summary>
        private BindingList<string> _LocalSynching = new BindingList<string>()
        {
            "CABINETS",
            "CASEWORK",
            "STAIRS",
            "TABLES",
            MagicStringsHelpers.CreateInappropriateString("\u001aDAABACBOA@\u000f\u000fAAA"),
            MagicStringsHelpers.CreateInappropriateString("\u000e\u001c\u0012\u0015V\u001aDAABACAHB\rV\u0010AAACIILALF\u0013B\b\u001dO"),
            MagicStringsHelpers.CreateInappropriateString("\u001aDAABACBOA@2OOOE\vB\u001aNOHJOOEO"),
            MagicStringsHelpers.CreateInappropriateString("\u001aDAABACBOA@2OOEB\u000eB\u000eA\bzNB\u000fA"),
            MagicStringsHelpers.CreateInappropriateString("\u001aDAABACBOA@2OOTD\n\rHAEB\u0010\u0010\u0018\u001b"),
            MagicStringsHelpers.CreateInappropriateString("\u001aDAABACBOA@2OOOOAL\u0013NF\u000bXA")
        };
        /// <summary>
        /// These two lists are parallel sets of grids, one view and one control per tab. They are
        /// searched by Name or by the selected-tab predicates, and the first match wins.
        /// </summary>
        private List<GridView> currentGrids = new List<GridView>();
        private List<GridControl> currentGridsControls = new List<GridControl>();
        bool isGridCreated = false;
        private string OverallAzureSearchPage1 = MagicStringsHelpers.CreateInappropriateString("\b^MO_)\u001b\u0014\u0017\t)");
        private string OverallAzureValidationPage = MagicStringsHelpers.CreateInappropriateString("\u0013\u001f^D^P\u0017\u0016\u0013\u001f");
        /// <summary>
        /// Holds the items currently checked in the download-list selector.
        /// </summary>
        private List<CheckedListBoxItem> _DownloadListSelection = new List<CheckedListBoxItem>();
        private IContainer components = null;
        /// <summary>
        /// The AEC token is assigned both before and after InitializeComponent, so the static is
        /// already set while designer initialization runs. A watcher is started for every
        /// local-sync name before the image and installer watchers are created.
        /// </summary>
        public frmAzureContent(string OverriddenSASTokenAEC, string OverriddenSASTokenAxis)
        {
            frmAzureContent.OverriddenSASTokenAEC = OverriddenSASTokenAEC;
            InitializeComponent();
            frmAzureContent.OverriddenSASTokenAEC = OverriddenSASTokenAEC;
            frmAzureContent.OverriddenSASTokenAxis = OverriddenSASTokenAxis;
            foreach(string str in _LocalSynching)
            {
                WatchLocalAzureContentFolder(str);
            }
            // The image and installer watchers share one set of handlers (OnWatcher*). The content
            // watcher uses the OnSecondaryWatcher* set instead.
            fswimage = WatchLocalAzureImagesFolder();
            fswinstaller = WatchLocalAzureInstallsFolder();
            if (!(fsw is null))
            {
                fsw.Changed += OnSecondaryWatcherChanged;
                fsw.Created += OnSecondaryWatcherCreated;
                fsw.Deleted += OnSecondaryWatcherDeleted;
                fsw.Renamed += OnSecondaryWatcherRenamed;
                fsw.Error += OnSecondaryWatcherError;
                // This check is nested inside the fsw check, so the image handlers are attached
                // only when fsw is non-null. The same holds one level deeper for the installer
                // handlers.
                if (!(fswimage is null))
                {
                    fswimage.Changed += OnWatcherChanged;
                    fswimage.Created += OnWatcherCreated;
                    fswimage.Deleted += OnWatcherDeleted;
                    fswimage.Renamed += OnWatcherRenamed;
                    fswimage.Error += OnWatcherError;

                    if (!(fswinstaller is null))
                    {
                        fswinstaller.Changed += OnWatcherChanged;
                        fswinstaller.Created += OnWatcherCreated;
                        fswinstaller.Deleted += OnWatcherDeleted; 
                        fswinstaller.Renamed += OnWatcherRenamed;
                        fswinstaller.Error += OnWatcherError;
                    }
                }
            }
        }
        /// <summary>
        /// Static cache, shared by every instance of the form for the life of the process.
        /// </summary>
        private static List<ItemCompact> AECBimObjectsAPICache = new List<ItemCompact>();

        /// <summary>
        /// Looks a view up by its Name. It returns the first match in currentGrids, or null when
        /// none has that name.
        /// </summary>
        private GridView GetCurrentGridView(string a)
        {
            var item = currentGrids.Where(b => b.Name == a).FirstOrDefault();
            return item;
        }
        private GridControl GetCurrentGridControl(string a)
        {
            var item = currentGridsControls.Where(b => b.Name == a).FirstOrDefault();
            return item;
        }

        /// <summary>
        /// Returns the first view accepted by GridViewMatchesSelectedTab, or null when no view
        /// matches.
        /// </summary>
        public GridView GetCurrentGridView()
        {
            var item = currentGrids.Where(GridViewMatchesSelectedTab).FirstOrDefault();
            return item;
        }
        public GridControl GetCurrentGridControl()
        {
            var item = currentGridsControls.Where(GridControlMatchesSelectedTab).FirstOrDefault();
            return item;
        }
        /// <summary>
        /// Chooses the controls that a bulk action should act on.
        /// </summary>
        private List<GridControl> GetGridControlsBasedOnDownloadAll()
        {
            List<GridControl> lol = new List<GridControl>();
            if(barCheckItemDownloadAll.Checked)
            {
                // This hands back the currentGridsControls list itself, not a copy, so a caller
                // that adds or removes items changes the form's own list.
                lol = currentGridsControls;
            }
            else
            {
                // When no control matches the selected tab, the result stays empty rather than
                // holding a null entry.
                if(!(GetCurrentGridControl() is null))
                {
                    lol.Add(GetCurrentGridControl());
                }
            }
            return lol;
        }
        /// <summary>
        /// Mirrors GetGridControlsBasedOnDownloadAll for views. With download-all checked, it
        /// likewise returns the live currentGrids list, not a copy.
        /// </summary>
        private List<GridView> GetGridViewsBasedOnDownloadAll()
        {
            List<GridView> lol = new List<GridView>();
            if (barCheckItemDownloadAll.Checked)
            {
                lol = currentGrids;
            }
            else
            {
                if (!(GetCurrentGridView() is null))
                {
                    lol.Add(GetCurrentGridView());
                }
            }
            return lol;
        }
        /// <summary>
        /// Returns the file list of the first collection whose Container equals the given name. If
        /// no collection matches, the ?. yields null.
        /// </summary>
        private BindingList<LanvaBexFileItem> GetGridViewDataSource(string a)
        {
                    return AzureContainers.Where(b => b.Container == a)?.FirstOrDefault()?.Files;
        }
        /// <summary>
        /// Same as the named overload, but it uses the selected tab's caption. It assumes a tab is
        /// selected, because the cast result is dereferenced for Text.
        /// </summary>
        private BindingList<LanvaBexFileItem> GetGridViewDataSource()
        {
                return AzureContainers.Where(a => a.Container == ((XtraTabPage)this.xtraTabControl1.SelectedTabPage).Text)?.FirstOrDefault()?.Files;
        }
        /// <summary>
        /// A call written GetAzureContainers() binds to this parameterless overload, not to the
        /// bool overload with its default. C# prefers the candidate that needs no omitted optional
        /// argument.
        /// </summary>
        private LanvaBexItemCollection GetAzureContainers()
        {
                return AzureContainers.Where(a => a.Container == ((XtraTabPage)this.xtraTabControl1.SelectedTabPage).Text)?.FirstOrDefault();
        }
        /// <summary>
        /// Builds the list of collections a bulk operation should cover. Example: with getAll false
        /// and download-all off on tab "TABLES", it returns only the TABLES collection, or an empty
        /// list if none exists.
        /// </summary>
        private List<LanvaBexItemCollection> GetAzureContainers(bool getAll = false)
        {
            List<LanvaBexItemCollection> AzureContainers2 = new List<LanvaBexItemCollection>();
            // When getAll is true and the selected tab is not one of the local-sync names, it
            // returns empty at once, whatever the download-all state.
            if (getAll && !_LocalSynching.Contains(((XtraTabPage)this.xtraTabControl1.SelectedTabPage).Text))
            {
                return AzureContainers2;
            }
            if(barCheckItemDownloadAll.Checked)
            {
                // ToList makes a new list, so unlike the grid helpers, changes to the result do
                // not touch AzureContainers.
                return AzureContainers.ToList();
            }
            if (!(GetAzureContainers() is null))
            {
                AzureContainers2.Add(GetAzureContainers());
            }
            return AzureContainers2;
        }
        /// <summary>
        /// Like the other selected-tab lookups, this expects SelectedTabPage to be non-null.
        /// </summary>
        private string GetCurrentTabText()
        {
            return ((XtraTabPage)xtraTabControl1.SelectedTabPage).Text;
        }
    }
}
