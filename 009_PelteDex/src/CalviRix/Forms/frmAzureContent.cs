/*
 * A form that shows content in one tabbed grid per query type, watches three local folders for
 * file changes, and previews the item categories picked by the user as JSON. The constructor
 * creates the folder watchers and attaches their handlers. Load then builds the per-type tabs and
 * grids, fetches and deduplicates item categories, binds the designer grids and loads content.
 * After that, checking a row mirrors its selection onto its paired .rfa/.dwg file, checking
 * categories rewrites the JSON preview, and picking a known query type reloads content. The
 * watchers and the category list are static, so every instance of the form shares them.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraEditors;
using System.ComponentModel;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.XtraEditors.Controls;
using Newtonsoft.Json;

namespace CalviRix.Forms
{
  public partial class frmAzureContent : RibbonForm
  {
    private DevExpress.XtraBars.Ribbon.RibbonControl AzureImageGallery_Ribbon;
    private DevExpress.XtraBars.Ribbon.RibbonPage AzureImageGallery_Ribbon_Files;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup Save;
    private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
    private DevExpress.XtraLayout.LayoutControl frmAzureContent_Fill_LayoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraTab.XtraTabControl AzureContent_Tabs;
    private DevExpress.XtraTab.XtraTabPage FilesTab;
    private DevExpress.XtraLayout.LayoutControl BIMContentTabs_FileGallery_LayoutControl;
    private DevExpress.XtraGrid.GridControl grdFiles;
    private DevExpress.XtraGrid.Views.Grid.GridView gvFiles;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraTab.XtraTabPage PicturesTab;
    private DevExpress.XtraLayout.LayoutControl BIMContentTabs_PictureGallery_LayoutControl;
    private DevExpress.XtraGrid.GridControl grdImages;
    private DevExpress.XtraGrid.Views.Grid.GridView gvImages;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraBars.BarButtonItem barButtonItem1;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup Publish;
    private DevExpress.XtraBars.BarButtonItem barButtonItem2;
    private DevExpress.XtraBars.BarButtonItem barButtonItem3;
    private DevExpress.XtraBars.BarStaticItem barStaticItem1;
    private DevExpress.XtraBars.BarButtonItem barButtonItem4;
    private DevExpress.XtraBars.BarButtonItem barButtonItem5;
    private DevExpress.XtraBars.BarButtonItem barButtonItem6;
    private DevExpress.XtraBars.BarButtonItem barButtonItem7;
    private DevExpress.XtraBars.BarButtonItem barButtonItem8;
    private DevExpress.XtraBars.BarButtonItem barButtonItem9;
    private DevExpress.XtraBars.BarButtonItem barButtonItem10;
    private DevExpress.XtraBars.BarButtonItem barButtonItem11;
    private DevExpress.XtraBars.BarButtonItem barButtonItem12;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup Share;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
    private DevExpress.XtraBars.BarButtonItem barButtonItem13;
    private DevExpress.XtraBars.BarCheckItem barCheckItem1;
    private DevExpress.XtraBars.BarButtonItem barButtonItem14;
    private DevExpress.XtraBars.BarButtonItem barButtonItem15;
    private DevExpress.XtraBars.BarButtonItem barButtonItem16;
    private DevExpress.XtraBars.BarEditItem lookUpEdit1;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
    private DevExpress.XtraBars.BarStaticItem barStaticItem2;
    private DevExpress.XtraBars.BarButtonItem barButtonItem17;
    private DevExpress.XtraTab.XtraTabPage AxisInstallerContent;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraGrid.GridControl grdDynamoRepo;
    private DevExpress.XtraGrid.Views.Grid.GridView gvDyanmoRepo;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraBars.BarButtonItem barButtonItem18;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
    private DevExpress.XtraBars.BarButtonItem barButtonItem19;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
    private DevExpress.XtraBars.BarButtonItem barButtonItem20;
    private DevExpress.XtraBars.BarCheckItem toggleSwitch;
    private DevExpress.XtraBars.BarButtonItem barButtonItem21;
    private DevExpress.Utils.ToolTipController toolTipController1;
    private DevExpress.XtraTab.XtraTabPage ImageTags;
    private DevExpress.XtraLayout.LayoutControl layoutControl2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
    private DevExpress.XtraEditors.MemoEdit AzureImageGallery_Selected_JSON;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraEditors.CheckedComboBoxEdit AzureImageGallery_ItemCategories;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

    /// <summary>
    /// Filled with one collection per entry of QueryType in Load, in the same order as the tabs
    /// created there.
    /// </summary>
    BindingList<LanvaBexItemCollection> DocumentTypeCollections = new BindingList<LanvaBexItemCollection>();
    BindingList<LanvaBexFileItem> DataSourceDWG = new BindingList<LanvaBexFileItem>();
    BindingList<LanvaBexImageItem> DataSourceImage = new BindingList<LanvaBexImageItem>();
    BindingList<LanvaBexInstallerItem> DataSourceInstaller = new BindingList<LanvaBexInstallerItem>();
    /// <summary>
    /// These eight strings are both the choices in the ribbon lookup and the names from which each
    /// collection, and so each tab, is built.
    /// </summary>
    BindingList<string> QueryType = new BindingList<string>() { "Local Content", "Blob Storage", "Current Model", "Offline", "Axis All Favorites", "Favorites Current Model", "Offline Favorites", "Axis Images" };
    bool sync = false;
    /// <summary>
    /// Read by the constructor when it creates the content watcher; field initializers run first,
    /// so the watcher always starts with this default. A valid lookup choice replaces it.
    /// </summary>
    string querytype = "Current Model";
    string userguid = "COEJ2F8K";
    string selectedcontainer = "";
    List<CheckedListBoxItem> categoryselected = new List<CheckedListBoxItem>();
    private System.ComponentModel.IContainer components = null;

    public frmAzureContent()
    {
      InitializeComponent();
      // The three watchers are created before any handler is attached, so a null from any of them
      // only limits which handlers get wired below.
      WatchFolder = WatchLocalAzureContentFolder(querytype);
      WatchImagesFolder = WatchLocalAzureImagesFolder();
      WatchInstallerFolder = WatchLocalAzureInstallsFolder();

      // Returning here skips all later wiring: if the content watcher is null, none of the three
      // watchers gets handlers; if the images watcher is null, the installer watcher gets none.
      if (WatchFolder == null) return;

      WatchFolder.Changed += Wt_FileChanged;
      WatchFolder.Created += new FileSystemEventHandler((a, b) => { });
      WatchFolder.Deleted += Wt_FileDeleted;
      WatchFolder.Renamed += Wt_FileRenamed;
      WatchFolder.Error += Wt_OnError;


      if (WatchImagesFolder == null) return;
      WatchImagesFolder.Changed += Wt_ImagesFolder_FileChanged;
      WatchImagesFolder.Created += Wt_ImagesFolder_FileCreated;
      WatchImagesFolder.Deleted += Wt_ImagesFolder_FileDeleted;
      WatchImagesFolder.Renamed += Wt_ImagesFolder_FileRenamed;
      WatchImagesFolder.Error += Wt_OnErrorImagesFolder;

      if (WatchInstallerFolder == null) return;
      // The installer folder reuses the image-folder handlers, so changes in either folder take
      // the same path.
      WatchInstallerFolder.Changed += Wt_ImagesFolder_FileChanged;
      WatchInstallerFolder.Created += Wt_ImagesFolder_FileCreated;
      WatchInstallerFolder.Deleted += Wt_ImagesFolder_FileDeleted;
      WatchInstallerFolder.Renamed += Wt_ImagesFolder_FileRenamed;
      WatchInstallerFolder.Error += Wt_OnErrorImagesFolder;
    }

    /// <summary>
    /// Static, so each new form replaces these shared watchers and adds its own handlers to the new
    /// instances.
    /// </summary>
    static FileSystemWatcher WatchFolder = null;
    static FileSystemWatcher WatchImagesFolder = null;
    static FileSystemWatcher WatchInstallerFolder = null;
    static List<ItemCompact> lazyItems = new List<ItemCompact>();

    private void AzureBIMContent_Load(object sender, System.EventArgs e)
    {
      // Subscribed before the data source is set, so the assignment on the next line already
      // reaches the handler, which returns early while no query type has been chosen.
      repositoryItemLookUpEdit1.DataSourceChanged += new System.EventHandler(this.lookUpEdit1DataSourceChanged);
      repositoryItemLookUpEdit1.DataSource = QueryType;
      // Settings must be loaded before UseTxtVersion is read for the toggle.
      PelteDex.RenraBex.Settings.Load();
      toggleSwitch.Checked = PelteDex.RenraBex.Settings.UseTxtVersion;

      // Each query type gets its own collection, tab page (captioned from the collection's
      // Container) and grid whose rows are that collection's Files.
      foreach(var item in QueryType)
      {
        var NewCollection = new AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection(item);
        DocumentTypeCollections.Add(NewCollection);
        var xtraTabPage = AzureContent_Tabs.TabPages.Add( NewCollection.Container);
        var NewGrid = new GridControl();
        NewGrid.Name = "FilesGrid_" + NewCollection.Container;
        var NewGridView = new GridView();
        NewGridView.Name = "FilesGridView_" + NewCollection.Container;
        NewGrid.ViewCollection.Add(NewGridView);
        NewGrid.Location = new System.Drawing.Point(12, 12);
        NewGrid.MainView = NewGridView;
        NewGrid.MenuManager = AzureImageGallery_Ribbon;
        NewGrid.Name = "FilesGrid";
        NewGrid.Size = new System.Drawing.Size(1789, 579);
        NewGrid.TabIndex = 4;
        NewGrid.ToolTipController = toolTipController1;
        NewGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { NewGridView });
        NewGridView.GridControl = NewGrid;
        NewGridView.Name = "FilesGridView";
        // These handlers are shared by every generated view, so they must find the view to work on
        // from the sender.
        NewGridView.RowCellStyle += FilesGridView_RowCellStyle;
        NewGridView.RowStyle += FilesGridView_RowStyle;
        NewGridView.PopupMenuShowing += FilesGridView_PopupMenuShowing;
        NewGridView.CustomRowFilter += FilesGridView_CustomRowFilter;
        xtraTabPage.Controls.Add(NewGrid);
        NewGridView.OptionsSelection.MultiSelect = true;
        NewGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
        NewGrid.DataSource = NewCollection.Files;
        // Columns must be populated before "Selected" is hidden and used as the checkbox field,
        // because the indexer returns nothing for a column that does not exist yet.
        NewGridView.PopulateColumns();
        NewGridView.Columns["Selected"].Visible = false;
        // The checkbox column is bound to "Selected", so row selection is read and written
        // through that field of each item.
        NewGridView.OptionsSelection.CheckBoxSelectorField = "Selected";
        NewGridView.SelectionChanged += FilesGridView_SelectionChanged;
      }

      Dictionary<string, string> Properties = new Dictionary<string, string>();

      try
      {
        // Any exception from the fetch or from the grouping is caught below, so the form still
        // opens with an empty category list.
        var fileResult = TelnoBex.PIAAPI.PIAAPI.GetItems(ref Properties);
        lazyItems = fileResult;
        // Keeps only the first item for each category number, with a missing number counted as 0.
        // For example, items numbered 5, 5, none and 0 reduce to the first 5 and the none item.
        lazyItems = lazyItems.GroupBy(item => item.CollatedItemCategoryNo.GetValueOrDefault())
                  .Select(group => group.First())
                  .ToList();
      }
      catch (Exception ex)
      {
        lazyItems = new List<ItemCompact>(); // Fallback: use an empty list.
        // The error text is shown in the status bar rather than stopping the load.
        barStaticItem1.Caption = ex.Message;
      }

      // Sorted with the same key used for deduplication, so categories appear in ascending number
      // order.
      AzureImageGallery_ItemCategories.Properties.DataSource = lazyItems.OrderBy(i => i.CollatedItemCategoryNo.GetValueOrDefault());
      AzureImageGallery_ItemCategories.Properties.ValueMember = "CategoryNumber";
      AzureImageGallery_ItemCategories.Properties.DisplayMember = "CategoryName";
      // Category check changes rebuild the JSON preview below.
      AzureImageGallery_ItemCategories.ItemCheck += Wt_EditValueChanged;

      gvDyanmoRepo.OptionsSelection.MultiSelect = true;
      gvDyanmoRepo.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
      grdDynamoRepo.DataSource = DataSourceInstaller;
      // Indexing "Selected" needs the designer grid to already hold that column, just as the
      // generated grids need PopulateColumns first.
      gvDyanmoRepo.Columns["Selected"].Visible = false;
      gvDyanmoRepo.OptionsSelection.CheckBoxSelectorField = "Selected";

      gvFiles.OptionsSelection.MultiSelect = true;
      gvFiles.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
      grdFiles.DataSource = DataSourceDWG;
      gvFiles.Columns["Selected"].Visible = false;
      gvFiles.OptionsSelection.CheckBoxSelectorField = "Selected";
      // Of the three designer grids, only the files grid mirrors selection onto paired files; the
      // images and installer grids do not.
      gvFiles.SelectionChanged += FilesGridView_SelectionChanged;

      gvImages.OptionsSelection.MultiSelect = true;
      gvImages.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
      grdImages.DataSource = DataSourceImage;
      gvImages.Columns["Selected"].Visible = false;
      gvImages.OptionsSelection.CheckBoxSelectorField = "Selected";

      // Runs last, once every grid has its data source.
      LoadContent(true);
    }

    /// <summary>
    /// Rebuilds the list of checked categories, maps each to the stored item whose CategoryName
    /// equals the entry's Description, and writes the list to the memo as indented JSON. A category
    /// with no matching item adds null, which serializes as null.
    /// </summary>
    private void Wt_EditValueChanged(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
    {
      List<ItemCompact> ItemCategories = new List<ItemCompact>();
      List<CheckedListBoxItem> ItemCategoriesSelected = new List<CheckedListBoxItem>();
      // Get selected categories
      if (e.Index == 0)
      {
        // Entry 0 acts as select-all: checking it takes every entry, unchecking it leaves the list
        // empty.
        if (e.State == CheckState.Checked)
        {
          ItemCategoriesSelected = AzureImageGallery_ItemCategories.Properties.Items.ToList();
        }
        else
        {
          ItemCategoriesSelected.Clear();
        }
      }
      else
      {
        // Starts from the entries already checked, then applies the change from this event.
        ItemCategoriesSelected = AzureImageGallery_ItemCategories.Properties.Items
    .Where(item => item.CheckState == CheckState.Checked)
    .ToList();

        if (e.State == CheckState.Checked)
        {
          // The event index is one higher than the matching Items position, so index 3 maps to
          // Items[2].
          ItemCategoriesSelected.Add(AzureImageGallery_ItemCategories.Properties.Items[e.Index - 1]);
        }
        else
        {
          ItemCategoriesSelected.Remove(AzureImageGallery_ItemCategories.Properties.Items[e.Index - 1]);
        }
      }
      foreach(var cat in ItemCategoriesSelected)
      {
        var compact = lazyItems.Where(i=>i.CategoryName == cat.Description).FirstOrDefault();
        ItemCategories.Add(compact);
      }
      // Replaces the whole preview each time, so it always shows just the latest selection.
      AzureImageGallery_Selected_JSON.Text = Newtonsoft.Json.JsonConvert.SerializeObject(ItemCategories, Formatting.Indented);
    }

    /// <summary>
    /// When an .rfa or .dwg row is checked or unchecked, gives every row whose path names the same
    /// file with the other extension the same Selected value.
    /// </summary>
    private void FilesGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      var view = (GridView)sender;
      // The cast needs each grid bound to a BindingList of LanvaBexFileItem: DataSourceDWG for the
      // files grid, and the collection's Files for generated grids.
      var files = (BindingList<LanvaBexFileItem>)view.GridControl.DataSource;
      // Each exit below, including the two early returns, calls EndUpdate to match this call;
      // without it the view would stay locked.
      view.BeginUpdate();
      var row = e.ControllerRow;
      var file = view.GetRow(row) as LanvaBexFileItem;
      if (file == null || file.LocalFile == null)
      {
        view.EndUpdate();
        return;
      }
      var similarpath = string.Empty;

      // The partner file is found by changing the extension of the lowercased full path, so
      // "a.rfa" pairs with "a.dwg".
      if (file.LocalFile.Extension.ToLower().Contains("rfa"))
        similarpath = Path.ChangeExtension(file.LocalFile.FullName, ".dwg").ToLower();

      else if (file.LocalFile.Extension.ToLower().Contains("dwg"))
        similarpath = Path.ChangeExtension(file.LocalFile.FullName, ".rfa").ToLower();

      else
      {
        view.EndUpdate();
        return;
      }

      // Paths are compared lowercased, so "C:\X\Door.RFA" is paired with a row whose path is
      // "c:\x\door.dwg" in any case. The loop works on a copy of the list.
      foreach (var FileItem in files.ToList().Where(r => r.Path.ToLower() == similarpath))
      {
        // The partner takes the checked state of the row that raised the event, whether that is
        // checked or unchecked.
        FileItem.Selected = file.Selected;
        // The position in the bound list is turned into a row handle, since handles can differ
        // from list positions once the view sorts or filters.
        var rowindex = view.GetRowHandle(files.IndexOf(FileItem));
        view.RefreshRow(rowindex);
        view.RefreshRow(row);
        view.GridControl.RefreshDataSource();
      }

      view.EndUpdate();

    }
    private void lookUpEdit1DataSourceChanged(object sender, System.EventArgs e)
    {
      // The sender is the repository item, which holds no value; the ribbon item that shows it
      // holds the chosen query type, and is empty until one is picked.
      var value = barEditItem1.EditValue;
      // Nothing is reloaded until a query type has been picked.
      if (value == null)
        return;
      string type = value.ToString();
      // Only one of the eight known query types replaces the current type and reloads content; any
      // other value is ignored.
      if (QueryType.Contains(type) == true)
      {
        querytype = type;
        LoadContent(false);
      }

    }
  }
}
