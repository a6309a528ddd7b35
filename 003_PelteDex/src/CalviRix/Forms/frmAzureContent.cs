/*
 * Sets up a ribbon form that keeps per-container file lists, image items and installer items in
 * binding lists, and ties their grids to the tabs of ContentTabControl. The constructor stores the
 * two SAS tokens in static fields, starts a folder watch for each container name, then creates
 * watchers for the images and installs folders and subscribes their events. Most helpers resolve
 * "the current" grid view, grid control or item collection by comparing names with the selected
 * tab page's text. When filterCheck is checked, the target helpers widen an operation from the
 * current tab to every registered grid or collection.
 */
using PelteDex.CalviRix.Forms.AzureContent;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Designer-built controls; the selected page of ContentTabControl is what the lookup
        /// helpers below key on.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraLayout.LayoutControl mainLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup mainLayoutGroup;
        private DevExpress.XtraTab.XtraTabControl ContentTabControl;
        private DevExpress.XtraTab.XtraTabPage azureContentTabPage;
        private DevExpress.XtraLayout.LayoutControl azureLayoutControl;
        private DevExpress.XtraGrid.GridControl imageGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView imageGridView;
        private DevExpress.XtraLayout.LayoutControlGroup azureLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem azureGridLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem azureEditorLayoutItem;
        private DevExpress.XtraBars.BarButtonItem BarItemOne;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup filePageGroup;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton01;
        private DevExpress.XtraBars.BarButtonItem BarItemTwo;
        private DevExpress.XtraBars.BarStaticItem statusItem;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton03;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton04;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton05;
        private DevExpress.XtraBars.BarButtonItem BarItemThree;
        private DevExpress.XtraBars.BarButtonItem BarItemFour;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton08;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton09;
        private DevExpress.XtraBars.BarButtonItem BarItemFive;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton07;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup viewPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup toolsPageGroup;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton02;
        private DevExpress.XtraBars.BarCheckItem HideMissingFilesItem;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton11;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton12;
        private DevExpress.XtraBars.BarButtonItem BarItemSix;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit containerLookUp;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton06;
        private DevExpress.XtraTab.XtraTabPage imagesTabPage;
        private DevExpress.XtraLayout.LayoutControl imagesLayoutControl;
        private DevExpress.XtraGrid.GridControl installGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView installView;
        private DevExpress.XtraLayout.LayoutControlGroup imagesLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem imagesGridLayoutItem;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton13;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup imagesPageGroup;
        private DevExpress.XtraBars.BarButtonItem BarItemSeven;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup imageToolsPageGroup;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton14;
        private DevExpress.XtraBars.BarCheckItem useTxtVersionItem;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton10;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraTab.XtraTabPage installerTabPage;
        private DevExpress.XtraLayout.LayoutControl installerLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup installerLayoutGroup;
        private DevExpress.XtraEditors.MemoEdit jsonMemo;
        private DevExpress.XtraLayout.LayoutControlItem installerNotesItem;
        private DevExpress.XtraEditors.CheckedComboBoxEdit itemCombo;
        private DevExpress.XtraLayout.LayoutControlItem installerContainerItem;
        private DevExpress.XtraBars.BarCheckItem filterCheck;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup allContainersPageGroup;
        private DevExpress.XtraBars.BarButtonItem BarItemEight;
        private DevExpress.XtraBars.BarButtonItem BarItemNine;
        private DevExpress.XtraBars.BarButtonItem ToolbarButton15;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup installerPageGroup;

        /// <summary>
        /// One collection per container; each entry's Container string is matched against tab text,
        /// and its Files list is what the file helpers return.
        /// </summary>
        private System.ComponentModel.BindingList<LanvaBexItemCollection> collectionItems = new System.ComponentModel.BindingList<LanvaBexItemCollection>();

        private System.ComponentModel.BindingList<LanvaBexImageItem> imageItems = new System.ComponentModel.BindingList<LanvaBexImageItem>();

        private System.ComponentModel.BindingList<LanvaBexInstallerItem> installerItems = new System.ComponentModel.BindingList<LanvaBexInstallerItem>();

        /// <summary>
        /// Container names resolved at construction. The constructor starts a folder watch for each
        /// of them, and GetTargetItemCollections uses this list to tell container tabs from other
        /// tabs.
        /// </summary>
        private System.ComponentModel.BindingList<string> containers = new System.ComponentModel.BindingList<string>
        {
            StringLookup.cob(995886627),
			StringLookup.cob(995886644),
			StringLookup.cob(995887044),
			StringLookup.cob(995887060),
			StringLookup.cob(995887065),
			StringLookup.cob(995887081),
			StringLookup.cob(995887097),
			StringLookup.cob(995886978),
			StringLookup.cob(995886994),
			StringLookup.cob(995936511),
			StringLookup.cob(995887010),
			StringLookup.cob(995887026),
			StringLookup.cob(996119045),
			StringLookup.cob(995886914),
			StringLookup.cob(995886930),
			StringLookup.cob(995886946),
			StringLookup.cob(995886967),
			StringLookup.cob(995886855),
			StringLookup.cob(995886871),
			StringLookup.cob(995886872),
			StringLookup.cob(995886888)
        };

        /// <summary>
        /// Registered grid views, looked up by exact name; grid controls in the next list are
        /// looked up by substring, so the two lists need not use identical names.
        /// </summary>
        private System.Collections.Generic.List<GridView> gridViews = new System.Collections.Generic.List<GridView>();
        private System.Collections.Generic.List<GridControl> gridControls = new System.Collections.Generic.List<GridControl>();
        private bool HideMissingFiles = false;

        /// <summary>
        /// Container names for the images and installer tabs, held apart from the per-container
        /// list above.
        /// </summary>
        private string imagesContainer = StringLookup.cob(996087070);

        private string installsContainer = StringLookup.cob(995886904);

        private System.Collections.Generic.List<CheckedListBoxItem> checkedContainerItems = new List<CheckedListBoxItem>();
        private IContainer components = null;
        /// <summary>
        /// The SAS tokens are written to static fields, so the last form constructed sets the
        /// tokens every instance sees.
        /// </summary>
        public frmAzureContent(string OverriddenSASTokenAEC, string OverriddenSASTokenAxis)
        {
            aecSasToken = OverriddenSASTokenAEC;
            InitializeComponent();
            // Images are set up right after the designer controls exist and before any watcher is
            // created.
            InitializeItemImages();
            aecSasToken = OverriddenSASTokenAEC;
            axisSasToken = OverriddenSASTokenAxis;
            // Each name in containers gets its own folder watch; the return value, if any, is not
            // kept here.
            foreach (string containerName in containers)
            {
                WatchLocalAzureContentFolder(containerName);
            }
            imagesWatcher = WatchLocalAzureImagesFolder();
            installsWatcher = WatchLocalAzureInstallsFolder();


            // Event wiring is nested, so the images watcher is subscribed only when contentWatcher
            // is non-null. The installs watcher is subscribed only when both of the others are. If
            // contentWatcher is null, neither the images nor the installs watcher gets any
            // handler.
            if (contentWatcher != null)
            {
                contentWatcher.Changed += new FileSystemEventHandler(delegate (object sender, FileSystemEventArgs e)
                {

                });
                contentWatcher.Created += new FileSystemEventHandler(delegate (object sender, FileSystemEventArgs e)
                {

                });
                // Only Deleted and Error on the content watcher are routed to named handlers.
                contentWatcher.Deleted += new FileSystemEventHandler(OnWatcherFileEvent);
                contentWatcher.Renamed += new RenamedEventHandler(delegate (object sender, RenamedEventArgs e)
                {

                });
                contentWatcher.Error += new ErrorEventHandler(OnSecondWatcherError);

                // The images and installs watchers share the same five handlers, so a handler
                // cannot tell which folder raised an event except through the event args.
                if (imagesWatcher != null)
                {
                    imagesWatcher.Changed += new FileSystemEventHandler(OnWatcherDeleted);
                    imagesWatcher.Created += new FileSystemEventHandler(OnWatcherCreated);
                    imagesWatcher.Deleted += new FileSystemEventHandler(OnWatcherChanged);
                    imagesWatcher.Renamed += new RenamedEventHandler(OnWatcherRenamed);
                    imagesWatcher.Error += new ErrorEventHandler(OnWatcherError);

                    if (installsWatcher != null)
                    {
                        installsWatcher.Changed += new FileSystemEventHandler(OnWatcherDeleted);
                        installsWatcher.Created += new FileSystemEventHandler(OnWatcherCreated);
                        installsWatcher.Deleted += new FileSystemEventHandler(OnWatcherChanged);
                        installsWatcher.Renamed += new RenamedEventHandler(OnWatcherRenamed);
                        installsWatcher.Error += new ErrorEventHandler(OnWatcherError);
                    }
                }

            }
        }

        /// <summary>
        /// Static, so these values outlive the form and are shared with any other instance.
        /// </summary>
        private static string aecSasToken = string.Empty;

        private static string axisSasToken = string.Empty;

        private static bool useRedisCache = false;

        /// <summary>
        /// Static watchers are shared across form instances; a later constructor reassigns
        /// imagesWatcher and installsWatcher.
        /// </summary>
        private static FileSystemWatcher contentWatcher = null;
        private static FileSystemWatcher imagesWatcher = null;
        private static FileSystemWatcher installsWatcher = null;

        private static frmAzureFindReplace findReplaceForm = null;

        /// <summary>
        /// Static list shared by every form instance.
        /// </summary>
        private static List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> compactItems = new List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact>();

        /// <summary>
        /// Exact, case-sensitive name match; returns null when no view has that name, and the first
        /// match when several do.
        /// </summary>
        private GridView FindGridViewByName(string name)
        {
            return gridViews.Where(gridView => gridView.Name.Equals(name)).FirstOrDefault();
        }

        /// <summary>
        /// Substring match, unlike the view lookup: "Box" would match a control named
        /// "ContentBoxGrid". The first control in list order wins.
        /// </summary>
        private GridControl FindGridControlByName(string name)
        {
            return gridControls.Where(gridControl => gridControl.Name.Contains(name)).FirstOrDefault();
        }

        /// <summary>
        /// Resolves the view whose name equals the selected tab's caption. This reads
        /// SelectedTabPage.Text directly, so it needs a selected page.
        /// </summary>
        public GridView GetCurrentGridView()
        {
            return gridViews.Where(gridView => gridView.Name.Equals(ContentTabControl.SelectedTabPage.Text)).FirstOrDefault();
        }

        /// <summary>
        /// Same substring rule as FindGridControlByName, applied to the selected tab caption.
        /// </summary>
        public GridControl GetCurrentGridControl()
        {
            return gridControls.Where(gridControl => gridControl.Name.Contains(ContentTabControl.SelectedTabPage.Text)).FirstOrDefault();
        }

        /// <summary>
        /// With filterCheck on, returns the gridControls field itself rather than a copy, so a
        /// caller that changes the result changes the registry. Otherwise returns a new list
        /// holding zero or one control.
        /// </summary>
        private List<GridControl> GetTargetGridControls()
        {
            List<GridControl> result = new List<GridControl>();

            if (filterCheck.Checked == true)
            {
                return gridControls;
            }
            else
            {
                // GetCurrentGridControl runs twice, once to test and once to add; both calls read
                // the same tab caption.
                if (GetCurrentGridControl() != null)
                {
                    result.Add(GetCurrentGridControl());
                }

                return result;
            }
        }

        /// <summary>
        /// Mirrors GetTargetGridControls: the live gridViews list when the filter is checked,
        /// otherwise a new list with at most the current view.
        /// </summary>
        private List<GridView> GetTargetGridViews()
        {
            List<GridView> result = new List<GridView>();

            if (filterCheck.Checked == true)
            {
                return gridViews;
            }
            else
            {
                if (GetCurrentGridView() != null)
                {
                    result.Add(GetCurrentGridView());
                }

                return result;
            }
        }
        /// <summary>
        /// Finds the first collection whose Container equals containerName and returns its Files.
        /// Returns null when no collection matches, so callers must check for null before binding.
        /// </summary>
        private System.ComponentModel.BindingList<LanvaBexFileItem> GetFilesByContainer(string containerName)
        {
            return collectionItems.Where(collection => collection.Container == containerName).FirstOrDefault() == null ? null : collectionItems.Where(collection => collection.Container == containerName).FirstOrDefault().Files;
        }
        /// <summary>
        /// Same as GetFilesByContainer, keyed on GetCurrentTabText(), which turns a missing tab
        /// page into an empty string instead of throwing.
        /// </summary>
        private System.ComponentModel.BindingList<LanvaBexFileItem> GetCurrentFiles()
        {
            return collectionItems.Where(collection => collection.Container == GetCurrentTabText()).FirstOrDefault() == null ? null : collectionItems.Where(collection => collection.Container == GetCurrentTabText()).FirstOrDefault().Files;
        }

        /// <summary>
        /// The null-conditional check inside the predicate makes this return null, not throw, when
        /// the tab control or its selected page is absent.
        /// </summary>
        private LanvaBexItemCollection GetCurrentItemCollection()
        {
            return collectionItems.Where(collection => ContentTabControl?.SelectedTabPage != null && collection.Container == ContentTabControl.SelectedTabPage.Text).FirstOrDefault();
        }

        /// <summary>
        /// With onlyContainerTabs true, a selected tab whose caption is not in containers (for
        /// example the images or installer tab) yields an empty list. In that case the filter is
        /// not consulted at all.
        /// </summary>
        private System.Collections.Generic.List<LanvaBexItemCollection> GetTargetItemCollections(bool onlyContainerTabs)
        {
            List<LanvaBexItemCollection> result = new List<LanvaBexItemCollection>();

            if ((onlyContainerTabs == true) && (!containers.Contains(ContentTabControl.SelectedTabPage.Text)))
            {
                return result;
            }
            else
            {
                if (filterCheck.Checked == true)
                {
                    // Unlike the grid helpers, this returns a snapshot copy, so adding to or
                    // removing from the result leaves collectionItems unchanged.
                    return collectionItems.ToList();

                }
                else
                {
                    // Without the filter, the result holds only the collection for the selected
                    // tab, or nothing when none matches.
                    if (GetCurrentItemCollection() != null)
                    {
                        result.Add(GetCurrentItemCollection());
                    }

                    return result;
                }
            }


        }

        /// <summary>
        /// Null-safe caption read: a missing control, page or text all produce an empty string, so
        /// string comparisons against the result never see null.
        /// </summary>
        private string GetCurrentTabText()
        {
            string result = ContentTabControl?.SelectedTabPage?.Text;
            return result == null ? string.Empty : result;
        }

    }
}
