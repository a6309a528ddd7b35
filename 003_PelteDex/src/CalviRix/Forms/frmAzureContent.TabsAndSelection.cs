/*
 * Builds one tab per container, each holding a grid bound to that container's files, and sets up
 * the item combo and the image and installer grids. Every grid uses checkbox row selection stored
 * in the items' Selected property, and selection changes lead to RefreshStatus. The file, view and
 * control lists are filled in the same order, so one index refers to the same container in all
 * three. Checking combo entries writes the matching items to the JSON memo, and selecting a file
 * also selects its counterpart with the swapped extension marker.
 */
using PelteDex.PluginSettings;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void PopulateTabs(object sender, EventArgs e)
        {
            // Settings are reloaded before UseTxtVersion is read, so the menu check shows the
            // stored value.
            Settings.Load();
            useTxtVersionItem.Checked = Settings.UseTxtVersion;

            // ให้โหลดย้อนหลังมา เพราะตอน go to family จะใช้ family zone ก่อน
            foreach(string containername in containers.Reverse<string>())
            {
                LanvaBexItemCollection collection = new LanvaBexItemCollection(containername);
                collectionItems.Add(collection);

                // Each new page is added and then moved to the front. With the reversed loop this
                // puts the tabs back in the containers' own order, while the lists keep the
                // reversed order. For containers A, B, C the loop visits C, B, A, the tabs end up
                // as A, B, C, and collectionItems holds C, B, A.
                DevExpress.XtraTab.XtraTabPage page = ContentTabControl.TabPages.Add(collection.Container);
                ContentTabControl.TabPages.Move(0, page);

                GridControl c = new GridControl();
                c.Name = "l_[" + collection.Container; 

                GridView v = new GridView();
                // gridViews, gridControls and collectionItems are appended together, so a shared
                // index links a view, its control and its collection.
                gridViews.Add(v);
                gridControls.Add(c);

                v.Name = "l_[" + collection.Container;
                c.ViewCollection.Add(v);
                c.Location = new System.Drawing.Point(12, 12);
                c.MainView = v;
                c.MenuManager = ribbonControl;
                c.Size = new System.Drawing.Size(1789, 579);
                c.TabIndex = 0;
                c.ToolTipController = toolTipController;
                c.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { v });
                v.GridControl = c;

                // Cell colouring rules. The RevitFile text turns gray when the local file is
                // missing, and its background turns red when the file name without its extension
                // lacks an _rfa or -rfa ending. The checks ignore case.
                v.RowCellStyle += (ex, fi) => {
                    GridView view = ex as GridView; 
                    object row = view == null ? null : view.GetRow(fi.RowHandle);
                    LanvaBexFileItem item = row as LanvaBexFileItem; 

                    if (item != null)
                    {
                        if (fi.Column.FieldName == nameof(LanvaBexFileItem.RevitFile))
                        {
                            if (item.LocalFile.Exists == false)
                            {
                                fi.Appearance.ForeColor = System.Drawing.Color.LightGray;
                            }

                            string fileName = System.IO.Path.GetFileNameWithoutExtension(item.LocalFile.FullName);
                            if (!fileName.ToLower().EndsWith("_rfa") && !fileName.ToLower().EndsWith("-rfa"))
                            {
                                fi.Appearance.BackColor = System.Drawing.Color.Red;
                            }
                        }

                        if (fi.Column.FieldName == nameof(LanvaBexFileItem.FamilyName))
                        {
                            // A family name ending in _rfa or -rfa shows red, which takes priority
                            // over the light-blue marker for an overridden name.
                            if(item.FamilyName.ToLower().EndsWith("_rfa") || item.FamilyName.ToLower().EndsWith("-rfa"))
                            {
                                fi.Appearance.BackColor = System.Drawing.Color.Red;
                            }
                            else if(item.FamilyNameOverridden == true)
                            {
                                fi.Appearance.BackColor = System.Drawing.Color.LightBlue;
                            }
                        }

                        // The 2DImage cell turns salmon when no image item has a BlobName equal to
                        // the cell text. imageItems is scanned once for every cell painted.
                        if (fi.Column.FieldName == "2DImage" && imageItems.Any(img => img.BlobName == Convert.ToString(fi.CellValue)) == false)
                        {
                            fi.Appearance.BackColor = System.Drawing.Color.Salmon;
                        }

                        if (fi.Column.FieldName == nameof(LanvaBexFileItem.Installer))
                        {
                            if (item.LocalFile.Exists == false)
                            {
                                fi.Appearance.BackColor = System.Drawing.Color.LightYellow;
                            }

                            // This check runs after the missing-file check. A row matching both
                            // ends up salmon rather than light yellow.
                            if (item.TypeFileVersion == LanvaBexFileItem.AllowInstallerTypeText)
                            { 
                                fi.Appearance.BackColor = System.Drawing.Color.Salmon;
                            }
                        }
                    }
                };

                v.RowStyle += View_RowStyle;

                v.PopupMenuShowing += View_PopupMenuShowing;

                v.CustomRowFilter += V_CustomRowFilter;

                page.Controls.Add(c);
                c.Dock = System.Windows.Forms.DockStyle.Fill;
                v.OptionsSelection.MultiSelect = true;
                v.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
                // The data source must be set before PopulateColumns, because the columns are
                // built from the file item's properties. The Selected column exists only after
                // that call, so hiding it and binding it as the checkbox field must come
                // afterwards.
                c.DataSource = collection.Files;
                v.PopulateColumns(); 
                v.Columns[nameof(LanvaBexFileItem.Selected)].Visible = false;
                // The checkbox column writes into each item's Selected flag, which is what
                // OnFileSelectionChanged copies to the paired file.
                v.OptionsSelection.CheckBoxSelectorField = nameof(LanvaBexFileItem.Selected); 

                v.SelectionChanged += OnFileSelectionChanged;
            }

            imageGridView.SelectionChanged += OnImageSelectionChanged;
            installView.SelectionChanged += OnInstallerSelectionChanged;

            // A tab is selected only when one has this exact caption. Otherwise the tab control
            // keeps its current selection.
            DevExpress.XtraTab.XtraTabPage selectedPage = ContentTabControl.TabPages.Where(p => p.Text == "containerName").FirstOrDefault();
            if (selectedPage != null)
            {
                ContentTabControl.SelectedTabPage = selectedPage;
            }

            System.Collections.Generic.Dictionary<string, string> dict = new Dictionary<string, string>(); 
            try
            {
                // Items are grouped by id and only the first of each group is kept, so duplicate
                // ids from the API appear once in the combo.
                compactItems = PIAAPI.GetItems(ref dict).GroupBy(i => i.id).Select(g => g.First()).ToList();
            }
            catch (Exception lex_0x00)
            {
                // On failure the combo is still bound to an empty list, and the error message goes
                // to the status bar.
                compactItems = new List<ItemCompact>();
                statusItem.Caption = lex_0x00.Message;
            }
            itemCombo.Properties.DataSource = compactItems.OrderBy(x => x.id);
            // fileKey is the value member, and OnItemCheckChanged uses it to map checked entries
            // back to compactItems.
            itemCombo.Properties.ValueMember = nameof(ItemCompact.fileKey);
            itemCombo.Properties.DisplayMember = nameof(ItemCompact.objectName); 
            itemCombo.ItemCheck += OnItemCheckChanged;


            imageGridView.OptionsSelection.MultiSelect = true;
            imageGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect; 
            imageGrid.DataSource = imageItems; 
            imageGridView.Columns[nameof(LanvaBexImageItem.Selected)].Visible = false; 
            imageGridView.OptionsSelection.CheckBoxSelectorField = nameof(LanvaBexImageItem.Selected);

            installView.OptionsSelection.MultiSelect = true;
            installView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            installGrid.DataSource = installerItems;  
            installView.Columns[nameof(LanvaBexInstallerItem.Selected)].Visible = false;
            installView.OptionsSelection.CheckBoxSelectorField = nameof(LanvaBexInstallerItem.Selected); 
             

            ContentTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // The Azure content is refreshed only once every grid has its data source and
            // selection settings.
            RefreshAzureContent(true);
        }

        /// <summary>
        /// Both the installer and image selection handlers only recompute the status.
        /// </summary>
        private void OnInstallerSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            RefreshStatus(); 
        }

        private void OnImageSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            RefreshStatus(); 
        }

        private void OnItemCheckChanged(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            System.Collections.Generic.List<DevExpress.XtraEditors.Controls.CheckedListBoxItem> f = new List<DevExpress.XtraEditors.Controls.CheckedListBoxItem>();
            System.Collections.Generic.List<ItemCompact> g = new List<ItemCompact>(); 

            // Index 0 acts as select-all: checked takes every combo entry, unchecked takes none.
            if(e.Index == 0)
            {
                if(e.State == System.Windows.Forms.CheckState.Checked)
                    f = itemCombo.Properties.Items.ToList();
                else
                    f.Clear();
            }
            else
            {
                // For other indices the list starts with the entries already marked checked, then
                // adds or removes Items[e.Index - 1]. For example, e.Index 3 affects Items[2].
                f = itemCombo.Properties.Items.Where(x => x.CheckState == System.Windows.Forms.CheckState.Checked).ToList();
                if (e.State == System.Windows.Forms.CheckState.Checked) 
                    f.Add(itemCombo.Properties.Items[e.Index - 1]);
                else
                    f.Remove(itemCombo.Properties.Items[e.Index - 1]);
            }

            foreach(DevExpress.XtraEditors.Controls.CheckedListBoxItem check in f)
            { 
                // Matching compares string forms of fileKey. When no item matches, FirstOrDefault
                // gives null, and that null is added to g and serialized as null.
                ItemCompact fmly = compactItems.Where(x => Convert.ToString(x.fileKey) == check.Value.ToString()).FirstOrDefault();
                g.Add(fmly);
            }

            // The memo shows the chosen items as an indented JSON array, which is empty when
            // nothing is chosen.
            jsonMemo.Text = Newtonsoft.Json.JsonConvert.SerializeObject(g, Formatting.Indented);

        }

        private void OnFileSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
                return;

            // ControllerRow is the row whose selection just changed, and its Selected value is
            // copied to the partner rows.
            BindingList<LanvaBexFileItem> files = GetCurrentFiles();
            // Every return path below calls EndUpdate and then RefreshStatus, so the view is never
            // left locked.
            view.BeginUpdate();
            int rowHandle = e.ControllerRow;
            LanvaBexFileItem item = view.GetRow(rowHandle) as LanvaBexFileItem;

            if (item == null || item.LocalFile == null)
            {
                view.EndUpdate();
                RefreshStatus();
                return;
            }

            string convertedPath = string.Empty;
            // The extension is lowercased before the marker check. The partner path is the whole
            // full path lowercased with one marker swapped for the other. Files with neither
            // marker get no partner and only refresh the status.
            if (item.LocalFile.Extension.ToLower().Contains("EXTENSION_1"))
            {
                convertedPath = item.LocalFile.FullName.ToLower().Replace("EXTENSION_1", "EXTENSION_2");
            }
            else if (item.LocalFile.Extension.ToLower().Contains("EXTENSION_2"))
            {
                convertedPath = item.LocalFile.FullName.ToLower().Replace("EXTENSION_2", "EXTENSION_1");
            }
            else
            {
                view.EndUpdate();
                RefreshStatus();
                return;
            }

            // Partners are found by an exact match of the lowercased full path, so a difference in
            // case alone still pairs the files.
            foreach (LanvaBexFileItem pair in files.Where(x => x.LocalFile != null && x.LocalFile.FullName.ToLower() == convertedPath).ToList())
            {
                pair.Selected = item.Selected;
                // The partner's row handle comes from its index in the current file list, then
                // both rows are redrawn and the data source is refreshed.
                int pairHandle = view.GetRowHandle(files.IndexOf(pair));
                view.RefreshRow(pairHandle);
                view.RefreshRow(rowHandle);
                view.GridControl.RefreshDataSource();
            }

            view.EndUpdate();
            RefreshStatus();
        }

        private void OnFormShown(object sender, EventArgs e)
        {

        }
    }
}
