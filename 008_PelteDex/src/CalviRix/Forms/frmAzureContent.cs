/*
 * Shows three Azure blob sets in three checkbox grids: content from a folder picked from a fixed
 * list, images, and installers. Each blob is matched with a file in a local mirror folder. The
 * constructor builds the layout and starts file-system watchers on the local folders. BindControls
 * sets up the source lookup and the grids, loads the PIA item list, and calls
 * RefreshContent(true), which sets the Azure environment from Settings, lists blobs, gives each
 * one its local path, and adds local-only files as rows. CommitActiveEditor writes each checkbox
 * click straight into the bound item.
 */
using PelteDex.RenraBex;
using CalviRix.Forms;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private bool fileFilterEnabled;
        private IContainer components;
        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private RibbonPageGroup ribbonPageGroup;
        private RibbonStatusBar statusBar;
        private LayoutControl mainLayoutControl;
        private LayoutControlGroup mainLayoutGroup;
        private XtraTabControl contentTabs;
        private XtraTabPage blobTabPage;
        private LayoutControl blobLayoutControl;
        private GridControl ItemGrid;
        private GridView blobGridView;
        private LayoutControlGroup blobLayoutGroup;
        private LayoutControlItem blobGridItem;
        private XtraTabPage imagesTabPage;
        private LayoutControl imagesLayoutControl;
        private GridControl imagesGrid;
        private GridView imagesGridView;
        private LayoutControlGroup imagesLayoutGroup;
        private LayoutControlItem imagesGridItem;
        private LayoutControlItem contentInfoItem;
        private BarButtonItem syncButton;
        private RibbonPageGroup actionsPageGroup;
        private BarButtonItem openFolderButton;
        private BarButtonItem uploadButton;
        private BarStaticItem statusItem;
        private BarButtonItem deleteButton;
        private BarButtonItem renameButton;
        private BarButtonItem copyButton;
        private BarButtonItem FirstActionItem;
        private BarButtonItem SecondActionItem;
        private BarButtonItem saveButton;
        private BarButtonItem settingsButton;
        private BarButtonItem helpButton;
        private BarButtonItem closeButton;
        private RibbonPageGroup viewPageGroup;
        private RibbonPageGroup sourcePageGroup;
        private BarButtonItem reloadButton;
        private BarCheckItem showHiddenItem;
        private BarButtonItem exportButton;
        private BarButtonItem importButton;
        private BarButtonItem refreshListButton;
        private BarEditItem sourceEditItem;
        private RepositoryItemLookUpEdit sourceLookUp;
        private BarStaticItem sourceStatusItem;
        private BarButtonItem lookupButton;
        private XtraTabPage installsTabPage;
        private LayoutControl installsLayoutControl;
        private GridControl installsGrid;
        private GridView InstallersView;
        private LayoutControlGroup installsLayoutGroup;
        private LayoutControlItem installsGridItem;
        private BarButtonItem installButton;
        private RibbonPageGroup installPageGroup;
        private BarButtonItem uninstallButton;
        private RibbonPageGroup toolsPageGroup;
        private BarButtonItem checkUpdatesButton;
        private BarCheckItem useTxtVersionItem;
        private BarButtonItem aboutButton;
        private ToolTipController toolTipController;

        /// <summary>
        /// Bound to ItemGrid; RefreshContent replaces this list with a new one instead of clearing
        /// it, so the grid's DataSource has to be assigned again afterwards.
        /// </summary>
        private BindingList<LanvaBexItem> blobItems = new BindingList<LanvaBexItem>();
        private BindingList<LanvaBexImageItem> imageItems = new BindingList<LanvaBexImageItem>();

        private BindingList<LanvaBexInstallerItem> installerItems = new BindingList<LanvaBexInstallerItem>();
        /// <summary>
        /// Content folder names offered in the source lookup; a looked-up value switches the
        /// content folder only if it is one of these.
        /// </summary>
        private BindingList<string> folderNames = new BindingList<string>
        {
            "Axis.Family",
            "Axis.Families",
            "Axis.BatchSet",
            "Axis.Drawings",
            "Axis.CassettesBatch",
            "Axis.Cassettefamilies",
            "Axis.FormFabFamilies",
            "Axis.BatchTool"
        };
        /// <summary>
        /// Current content folder: passed to HelperFunctions.ListAllBlobs, used as the subfolder
        /// under Settings.LocalAzureContentFolder, and shown in the window title.
        /// </summary>
        private string ItemVersion = "Axis.Families";
        /// <summary>
        /// Passed to ListAllBlobs for the images tab; the local images folder comes from Settings,
        /// not from this name.
        /// </summary>
        private string ImageVersion = "UploadImages";
        /// <summary>
        /// Passed to ListAllBlobs for the installers tab; the local folder comes from
        /// Settings.LocalAzureInstallsFolder.
        /// </summary>
        private string InstallerVersion = "Installers";

        public frmAzureContent()
        {
            this.InitializeLayout();
            // The content watcher is created for the initial ItemVersion; choosing another source
            // in the lookup does not recreate it in this code.
            contentWatcher = WatchLocalAzureContentFolder(ItemVersion);
            imagesWatcher = WatchLocalAzureImagesFolder();
            installsWatcher = WatchLocalAzureInstallsFolder();

            // Each null check returns from the constructor, so a missing content watcher also
            // leaves the images and installers watchers without handlers, even if they were
            // created.
            if (contentWatcher == null)
            {
                return;
            }
            contentWatcher.Changed += OnFileEventRaised;
            contentWatcher.Created += OnFileChangeDetected;
            // Deleted and Renamed on the content folder get empty handlers, so those events do
            // nothing; Changed and Created use handlers separate from the other two watchers.
            contentWatcher.Deleted += (s, args) => { };
            contentWatcher.Renamed += (s, args) => { };
            contentWatcher.Error += OnSecondaryWatcherError;

            if (imagesWatcher == null)
            {
                return;
            }
            // The images and installers watchers share one set of handlers.
            imagesWatcher.Changed += OnFileChanged;
            imagesWatcher.Created += OnFileCreated;
            imagesWatcher.Deleted += OnFileDeleted;
            imagesWatcher.Renamed += OnFileRenamed;
            imagesWatcher.Error += OnWatcherError;

            if (installsWatcher == null)
            {
                return;
            }
            installsWatcher.Changed += OnFileChanged;
            installsWatcher.Created += OnFileCreated;
            installsWatcher.Deleted += OnFileDeleted;
            installsWatcher.Renamed += OnFileRenamed;
            installsWatcher.Error += OnWatcherError;
        }

        /// <summary>
        /// Static, so all instances of the form share these watchers and each new form overwrites
        /// them.
        /// </summary>
        private static FileSystemWatcher contentWatcher = null;
        private static FileSystemWatcher imagesWatcher = null;
        private static FileSystemWatcher installsWatcher = null;
        /// <summary>
        /// Filled by BindControls from PIAAPI.GetItems and set to an empty list if that call
        /// throws; static like the watchers.
        /// </summary>
        private static List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> CompactItems = new List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact>();

        /// <summary>
        /// Order matters: the lookup handler is attached, settings are read, all three grids get
        /// their checkbox selection and bound lists, and only then does RefreshContent(true) fill
        /// every tab.
        /// </summary>
        private void BindControls(object sender, EventArgs e)
        {
            // The handler is attached before DataSource is assigned below, so that assignment can
            // raise it; while nothing is chosen EditValue is null and it returns at once.
            this.sourceLookUp.DataSourceChanged += (lookUp, changed) =>
            {
                // The sender is the repository item, which holds no value; the ribbon item holds it.
                var value = this.sourceEditItem.EditValue;
                if (value == null) return;

                var txt = value.ToString();

                // Only names in folderNames are applied; RefreshContent(false) then reloads just
                // the selected tab, although content blobs are always listed.
                if (folderNames.Contains(txt))
                {
                    this.ItemVersion = txt;
                    RefreshContent(false);
                }
            };

            this.sourceLookUp.DataSource = folderNames;
            // Settings must be loaded before UseTxtVersion is read; RefreshContent loads them
            // again on every call.
            Settings.Load();
            this.useTxtVersionItem.Checked = Settings.UseTxtVersion;

            this.blobGridView.OptionsSelection.MultiSelect = true;
            // With CheckBoxSelectorField set to "Selected", the row checkbox reads and writes each
            // item's Selected property, and the plain Selected column is hidden so it is not shown
            // twice.
            this.blobGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            ItemGrid.DataSource = blobItems;
            this.blobGridView.Columns["Selected"].Visible = false;
            blobGridView.OptionsSelection.CheckBoxSelectorField = "Selected";
            // Keeps a PDF and its same-named TXT selected together. For example, ticking
            // C:\x\A.pdf gives pair "c:\x\a.txt", and every row whose lowercased LocalFile path
            // equals that copies A.pdf's Selected value.
            this.blobGridView.SelectionChanged += (o, a) =>
            {

                // Every early return below calls EndUpdate, so BeginUpdate and EndUpdate stay
                // balanced.
                this.blobGridView.BeginUpdate();
                int controllerRow = a.ControllerRow;
                LanvaBexItem selected = this.blobGridView.GetRow(controllerRow) as LanvaBexItem;
                if (selected == null || selected.LocalFile == null)
                {
                    this.blobGridView.EndUpdate();
                    return;
                }
                var pair = string.Empty;
                // Contains("pdf") tests the lowercased extension, so the pdf branch is tried first
                // and any extension containing "pdf" takes it.
                if (selected.LocalFile.Extension.ToLower().Contains("pdf"))
                {
                    // The path is lowercased because the match below compares lowercased full
                    // names.
                    pair = Path.ChangeExtension(selected.LocalFile.FullName, ".txt").ToLower();
                }
                else if (selected.LocalFile.Extension.ToLower().Contains("txt"))
                {
                    pair = Path.ChangeExtension(selected.LocalFile.FullName, ".pdf").ToLower();
                }
                else
                {
                    this.blobGridView.EndUpdate();
                    return;

                }

                // ToList takes a snapshot before changing items; the loop can match more than one
                // row if paths differ only by case.
                foreach (LanvaBexItem item in this.blobItems.Where(x => x.LocalFile.FullName.ToLower() == pair).ToList())
                {

                    item.Selected = selected.Selected;
                    // IndexOf gives the list position, and GetRowHandle turns it into the grid's
                    // row handle, which can differ once the view is sorted or filtered.
                    var v = this.blobGridView.GetRowHandle(this.blobItems.IndexOf(item));
                    this.blobGridView.RefreshRow(v);
                    this.blobGridView.RefreshRow(controllerRow);
                    ItemGrid.RefreshDataSource();
                }
                this.blobGridView.EndUpdate();
            };
            imagesGridView.OptionsSelection.MultiSelect = true;
            this.imagesGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            imagesGrid.DataSource = imageItems;
            this.imagesGridView.Columns["Selected"].Visible = false;
            imagesGridView.OptionsSelection.CheckBoxSelectorField = "Selected";
            InstallersView.OptionsSelection.MultiSelect = true;
            this.InstallersView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            installsGrid.DataSource = installerItems;
            this.InstallersView.Columns["Selected"].Visible = false;
            InstallersView.OptionsSelection.CheckBoxSelectorField = "Selected";
            var msg = new Dictionary<string, string>();

            // If loading fails, CompactItems stays an empty list and the message goes to the
            // status bar, so startup still goes on to RefreshContent.
            try
            {
                var allItems = TelnoBex.PIAAPI.PIAAPI.GetItems(ref msg);
                CompactItems = allItems;
            }
            catch(Exception ex)
            {
                CompactItems = new List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact>();
                this.statusItem.Caption = ex.Message;
            }

            // true loads all three tabs whichever tab is selected.
            RefreshContent(true);


        }

        /// <summary>
        /// Lists the blobs of the selected tab (or of all tabs) and matches them with the local Azure folders.
        /// </summary>
        /// <param name="withFiles"></param>
        private void RefreshContent(bool withFiles)
        {

            this.statusItem.Caption = "Please Wait";

            // The executing assembly's version is only shown in the window title.
            var environment = Assembly.GetExecutingAssembly().GetName().Version;

            Settings.Load();

            // UseAxisFileBlob picks the BlobBD environment, marked UAT in the title, otherwise
            // Live; the environment is set before any ListAllBlobs call below.
            if (Settings.UseAxisFileBlob)
            {
                Global.SetEnvironment(AzureEnvironment.BlobBD);
                this.Text = "CalviRix UAT [" + ItemVersion + " - " + environment.ToString();
            }
            else
            {
                Global.SetEnvironment(AzureEnvironment.Live);
                this.Text = "CalviRix [" + ItemVersion + " - " + environment.ToString();
            }

            // Content blobs are listed on every call, even when the content tab is not refreshed.
            var blobListItems = HelperFunctions.ListAllBlobs(ItemVersion);
            // Tab index 0 is content; withFiles forces every section to run.
            if (contentTabs.SelectedTabPageIndex == 0 || withFiles)
            {
                // On a null or failed listing the grid shows only local files. The exception text
                // set here is later replaced by the final count caption.
                if (blobListItems == null || blobListItems.Exception != null)
                {
                    blobItems = new BindingList<LanvaBexItem>();

                    if(blobListItems != null && blobListItems.Exception != null)
                    { this.statusItem.Caption = blobListItems.Exception.Message; }
                }
                else
                {
                    blobItems = HelperFunctions.LanvaBexItemsfromBlobItems(blobListItems.Blobs);
                }

                // Local mirror path is LocalAzureContentFolder\ItemVersion; Create does nothing if
                // it already exists, so the Exists check normally passes.
                var azureLocalFolder = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, ItemVersion));
                azureLocalFolder.Create();
                int i = 0;
                if (azureLocalFolder.Exists)
                {
                    foreach (LanvaBexItem item in blobItems)
                    {
                        i++;
                        this.statusItem.Caption = string.Format("Checking Azure File ({0} of {1})", i, blobItems.Count); ;
                        // DoEvents lets the status caption repaint during long loops; the same
                        // pattern repeats in the image and installer sections.
                        System.Windows.Forms.Application.DoEvents();
                        // Each blob gets the local path its BlobName points to, whether or not
                        // that file exists yet.
                        var azCompleteFile = new FileInfo(System.IO.Path.Combine(azureLocalFolder.FullName, item.BlobName));
                        item.LocalFile = azCompleteFile;
                    }
                }

                {
                    // Second pass: a file must match the "*." + Global.TextExtension pattern, in
                    // any subfolder, and also end in one of these two suffixes.
                    var extensions = new string[] { ".pdf.txt", ".pdf.axis" };
                    i = 0;
                    var files = azureLocalFolder.GetFiles("*." + Global.TextExtension, SearchOption.AllDirectories).Where(x => extensions.Any(ext => x.Name.ToLower().EndsWith(ext))).ToList();
                    foreach (FileInfo file in files)
                    {
                        DevExpress.XtraBars.BarStaticItem barStaticItem21 = this.statusItem;
                        i++;
                        string str1 = string.Format("Checking Azure File ({0} of {1})", i, files.Count);
                        barStaticItem21.Caption = str1;
                        System.Windows.Forms.Application.DoEvents();
                        // Files already bound to a blob by exact full path, compared
                        // case-sensitively, are skipped.
                        if (!blobItems.Any(x => x.LocalFile.FullName == file.FullName))
                        {
                            // The result of GetProperBlobName is used as a prefix; candidates are
                            // then narrowed to items whose local extension equals this file's,
                            // ignoring case.
                            var s = GetProperBlobName(file);
                            var expectedItemMatch = blobItems.Where(x => x.BlobName.StartsWith(s)).ToList();
                            if (expectedItemMatch.Count() > 0)
                            {
                                expectedItemMatch = expectedItemMatch.Where(x => x.LocalFile.Extension.ToLower() == file.Extension.ToLower()).ToList();
                                if (expectedItemMatch.Count() > 0)
                                {
                                    LanvaBexItem existingitem = null;

                                    // Both tests run, so a name containing "pdf" and "txt" ends
                                    // with the txt pick. For "a.pdf.txt" the pdf branch sets
                                    // existingitem and the txt branch then replaces it.
                                    if (file.Name.ToLower().Contains("pdf"))
                                    {
                                        existingitem = expectedItemMatch.FirstOrDefault(x => x.LocalFile.Name.ToLower().Contains("pdf"));
                                    }

                                    if (file.Name.ToLower().Contains("txt"))
                                    {
                                        existingitem = expectedItemMatch.FirstOrDefault(x => x.LocalFile.Name.ToLower().Contains("txt"));
                                    }

                                    // The matched item takes this real file as its LocalFile
                                    // instead of the path built from its BlobName, and continue
                                    // skips adding a new row.
                                    if (existingitem != null)
                                    {
                                        //Reset the localfile
                                        existingitem.LocalFile = file;
                                        continue;
                                    }
                                }
                            }


                            // Unmatched local files become rows wrapping an empty BlobItem, so
                            // they show up as local-only content.
                            LanvaBexItem container = new LanvaBexItem(new BlobItem());
                            container.LocalFile = file;
                            blobItems.Add(container);
                        }
                    }
                    // Assigned again because blobItems may now be a different list object.
                    this.ItemGrid.DataSource = blobItems;

                }
            }


            // Tab index 1 is images; same flow as content but without the name-based matching.
            if (contentTabs.SelectedTabPageIndex == 1 || withFiles)
            {
                var blobimageListItems = HelperFunctions.ListAllBlobs(ImageVersion);
                if (blobimageListItems == null || blobimageListItems.Exception != null)
                {
                    imageItems = new BindingList<LanvaBexImageItem>();
                    if (blobimageListItems != null && blobimageListItems.Exception != null)
                    { this.statusItem.Caption = blobimageListItems.Exception.Message; }
                }
                else
                {
                    imageItems = HelperFunctions.LanvaBexImageItemsfromBlobItems(blobimageListItems.Blobs);
                }

                // Path.Combine with one argument returns it unchanged, so this is
                // Settings.LocalAzureImagesFolder itself.
                var azureLocalFolder = new DirectoryInfo(Path.Combine(Settings.LocalAzureImagesFolder));
                azureLocalFolder.Create();
                int i = 0;
                if (azureLocalFolder.Exists)
                {
                    foreach (LanvaBexImageItem item in imageItems)
                    {
                        i++;
                        this.statusItem.Caption = string.Format("Checking Azure Image File ({0} of {1})", i, imageItems.Count); ;
                        System.Windows.Forms.Application.DoEvents();
                        var azCompleteFile = new FileInfo(System.IO.Path.Combine(azureLocalFolder.FullName, item.BlobName));
                        item.LocalFile = azCompleteFile;
                    }

                }
                {
                    // get files from directories
                    i = 0;
                    // Only top-level files are read, with no extension filter; each one not
                    // matched by full path is added as a local-only image row.
                    var imagefiles = azureLocalFolder.GetFiles().ToList();

                    var actualfiles = azureLocalFolder.GetFiles().ToList();

                    foreach (FileInfo file in actualfiles)
                    {

                        i++;
                        this.statusItem.Caption = string.Format("Checking Azure File ({0} of {1})", i, imagefiles.Count);
                        System.Windows.Forms.Application.DoEvents();

                        if (!imageItems.Any(x => x.LocalFile.FullName == file.FullName))
                        {
                            LanvaBexImageItem container = new LanvaBexImageItem(new BlobItem());
                            container.LocalFile = file;
                            imageItems.Add(container);
                        }
                    }

                    this.imagesGrid.DataSource = imageItems;

                }


            }

            // Tab index 2 is installers; the local folder is Settings.LocalAzureInstallsFolder.
            if (contentTabs.SelectedTabPageIndex == 2 || withFiles)
            {
                //Get Blob List Items.
                var blobimageListItems = HelperFunctions.ListAllBlobs(InstallerVersion);
                if (blobimageListItems == null || blobimageListItems.Exception != null)
                {
                    installerItems = new BindingList<LanvaBexInstallerItem>();
                    if (blobimageListItems != null && blobimageListItems.Exception != null)
                    { this.statusItem.Caption = blobimageListItems.Exception.Message; }
                }
                else
                {
                    installerItems = HelperFunctions.LanvaBexInstallerItemsfromBlobItems(blobimageListItems.Blobs);
                }

                //Build Azure Local List Items.
                var azureLocalFolder = new DirectoryInfo(Path.Combine(Settings.LocalAzureInstallsFolder));
                azureLocalFolder.Create();
                int i = 0;
                if (azureLocalFolder.Exists)
                {
                    foreach (LanvaBexInstallerItem item in installerItems)
                    {
                        i++;
                        this.statusItem.Caption = string.Format("Checking Azure Install File ({0} of {1})", i, installerItems.Count);
                        System.Windows.Forms.Application.DoEvents();
                        var azCompleteFile = new FileInfo(System.IO.Path.Combine(azureLocalFolder.FullName, item.BlobName));
                        item.LocalFile = azCompleteFile;
                    }

                }
                i = 0;
                var installerFiles = azureLocalFolder.GetFiles().ToList();

                // actualFiles refers to the same list as installerFiles, so the loop and the
                // caption count use the same set.
                var actualFiles = installerFiles;

                foreach (FileInfo file in actualFiles)
                {

                    i++;
                    this.statusItem.Caption = string.Format("Checking Installer File ({0} of {1})", i, installerFiles.Count);

                    // A file is added only if no installer row already points to its exact full
                    // path.
                    if (!installerItems.Any(x => x.LocalFile.FullName == file.FullName))
                    {
                        LanvaBexInstallerItem container = new LanvaBexInstallerItem(new BlobItem());
                        container.LocalFile = file;
                        installerItems.Add(container);
                    }
                }

                this.installsGrid.DataSource = installerItems;


            }

            LoadProducts();

            // A new check editor is made on each call and shared by the Selected column of all
            // three grids; its EditValueChanged calls CommitActiveEditor so a click is written at
            // once.
            RepositoryItemCheckEdit chk = new RepositoryItemCheckEdit();

            chk.EditValueChanged += CommitActiveEditor;

            this.ItemGrid.RepositoryItems.Add(chk);
            this.imagesGrid.RepositoryItems.Add(chk);
            this.installsGrid.RepositoryItems.Add(chk);
            blobGridView.Columns["Selected"].ColumnEdit = chk;
            imagesGridView.Columns["Selected"].ColumnEdit = chk;
            InstallersView.Columns["Selected"].ColumnEdit = chk;

            this.blobGridView.RefreshData();
            this.imagesGridView.RefreshData();
            this.InstallersView.RefreshData();
            // Replaces any earlier error caption; the counts include local-only rows as well as
            // blobs.
            this.statusItem.Caption = string.Format("Content {0} Items, Images {1} Items, Installers {2} Items", blobItems.Count, imageItems.Count, installerItems.Count);

        }

        /// <summary>
        /// This pushes a checkbox change into the bound item as soon as it is clicked, rather than
        /// when the cell loses focus, so Selected is current before an upload starts. It assumes
        /// tab indexes 0, 1 and 2 are content, images and installers.
        /// </summary>
        private void CommitActiveEditor(object sender, EventArgs e)
        {
            // Only the grid on the selected tab is posted; any index other than 0, 1 or 2 does
            // nothing.
            if (contentTabs.SelectedTabPageIndex == 0)
            {


                // PostEditor returns true when the editor value was saved to the cell; only then
                // is the row committed into its bound item.
                if (this.blobGridView.PostEditor())
                {
                    this.blobGridView.UpdateCurrentRow();
                }

            }
            else if (contentTabs.SelectedTabPageIndex == 1)
            {
                if (this.imagesGridView.PostEditor())
                {
                    this.imagesGridView.UpdateCurrentRow();
                }
            }
            else if (contentTabs.SelectedTabPageIndex == 2)
            {
                if (this.InstallersView.PostEditor())
                {
                    this.InstallersView.UpdateCurrentRow();
                }
            }
        }
    }
}
