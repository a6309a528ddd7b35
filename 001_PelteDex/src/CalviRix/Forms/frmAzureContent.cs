/*
 * Builds the content window's grids at load time. For each container name it creates a collection,
 * a tab and a grid bound to that collection's files, and wires the grid's row styling, filtering,
 * popup menu and selection handlers. It then loads the item list into the checked combo box.
 * Selecting a model or text file row also sets the selection of its paired file, and each
 * selection handler ends by calling ValidateSelection. Checking combo entries rewrites the JSON
 * memo with the matching items.
 */
using PelteDex;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;
using System.Windows.Forms;
using AzureBlobRestAPI.DataTypes.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using TelnoBex.PIAAPI;
using Newtonsoft.Json;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

namespace CalviRix.Forms
{
    public partial class frmAzureContent
    {
        #region Event Simulations

        private void OnFormLoad(object sender, EventArgs e)
        {
            // Settings must be loaded before UseTxtVersion is read on the next line, or the menu
            // check reflects values that were never loaded.
            PluginSettings.Settings.Load();

            useTxtVersionItem.Checked = PluginSettings.Settings.UseTxtVersion;

            // Names are walked in reverse and each new tab is moved to index 0, so the tabs end up
            // in the original order of collectionNames. With names A and B, B is added and moved
            // to the front, then A is added and moved before it, giving A, B.
            foreach (string container in collectionNames.Reverse())
            {
                LanvaBexItemCollection _coll = new LanvaBexItemCollection(container);
                itemCollections.Add( _coll );

                var _tab = mainTabControl.TabPages.Add(_coll.Container);
                mainTabControl.TabPages.Move(0, _tab);

                var _grid = new GridControl();
                _grid.Name = StringTable.zs(-511061903) + _coll.Container;
                var _view = new GridView();
                // gridViews, gridControls and itemCollections are appended together, so the same
                // index refers to one container in all three lists.
                gridViews.Add(_view);
                gridControls.Add(_grid);

                _view.Name = $"View_{_coll.Container}";
                _grid.ViewCollection.Add(_view);
                _grid.Location = new System.Drawing.Point(12, 12);
                _grid.MainView = _view;
                _grid.MenuManager = ribbon;
                _grid.Size = new System.Drawing.Size(1789, 579);
                _grid.TabIndex = 0;
                _grid.ToolTipController = tipController;
                _grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {_view});

                // GridViewColsProperties
                _view.GridControl = _grid;
                _view.RowCellStyle += This_RowCellStyle;
                // The base style is applied first. Rows that have a local file are then tinted
                // light yellow when the bound list has no item name containing the file's base
                // name, or no item name containing "model". Both checks ignore case.
                _view.RowStyle += (rowSender, rowArgs) =>
                {
                    var _gv = rowSender as GridView;
                    var _item = (_gv?.GetRow(rowArgs.RowHandle)) as LanvaBexFileItem;

                    if (_item == null)
                        return;

                    ApplyFileRowStyle(rowArgs, _item);

                    if (_item.LocalFile == null)
                        return;

                    // For a local file "C:\x\Door.rvt" this yields "Door", which is compared
                    // lower-cased as "door".
                    var _folderName = System.IO.Path.GetFileNameWithoutExtension(_item.LocalFile.FullName);

                    // The cast gives null for any data source other than a BindingList of file
                    // items, and then no tint is applied.
                    var clc = _gv.GridControl?.DataSource as BindingList<LanvaBexFileItem>;

                    if (clc != null && (!clc.Any(g => g.Name.ToLower().Contains(_folderName.ToLower()))
                                    || !clc.Any(g => g.Name.ToLower().Contains("model"))))
                        rowArgs.Appearance.BackColor = System.Drawing.Color.LightYellow;
                };
                _view.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(GridViewPopupMenu);

                _view.CustomRowFilter += (s, args) =>
                {
                    GridViewRowFilter(s, args);
                };
                _tab.Controls.Add(_grid);
                _grid.Dock = DockStyle.Fill;
                _view.OptionsSelection.MultiSelect = true;
                _view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
                // The data source is set before PopulateColumns so that columns are generated from
                // the file item's properties.
                _grid.DataSource = _coll.Files;
                _view.PopulateColumns();
                _view.Columns[StringTable.zs(-511047160)].Visible = false;
                // The hidden column doubles as the check box selector field, so row selection is
                // stored in that bound field of each item rather than only in the view.
                _view.OptionsSelection.CheckBoxSelectorField = StringTable.zs(-511047160);

                _view.SelectionChanged += OnFileSelectionChanged;
            }

            ContentGrid.SelectionChanged += (s, args) =>
            {
                ValidateSelection();
            };
            installerView.SelectionChanged += OnTabSelectionChanged;

            // Takes the first tab, in tab order, whose caption matches a collection name while
            // ignoring case.
            XtraTabPage _selectedTabPage = mainTabControl.TabPages.Where(a => collectionNames.Select(asv => asv.ToLower()).Contains(a.Text.ToLower())).FirstOrDefault();

            if (_selectedTabPage != null)
            {
                mainTabControl.SelectedTabPage = _selectedTabPage;
            }


            //ItemExchange

            Dictionary<string, string> _dict = new Dictionary<string, string>();
            try
            {
                // GetItems also fills _dict through the ref parameter. Duplicates are then removed
                // by id, keeping the first occurrence, so ids 5, 5, 7 become 5, 7.
                compactItems = PIAAPI.GetItems(ref _dict);
                compactItems = compactItems
                                    .GroupBy(app => app.id)
                                    .Select(col => col.First()).ToList();
            }
            catch (Exception ex)
            {
                // On any failure the list is empty rather than null, so the combo binding below
                // still works and the error text appears in the status bar.
                compactItems = new List<ItemCompact>();
                statusItem.Caption = ex.Message;
            }

            // Items are shown sorted by id, with id as the value and name as the display text.
            itemComboBox.Properties.DataSource = compactItems.OrderBy(eye => eye.id);
            itemComboBox.Properties.ValueMember = "id";
            itemComboBox.Properties.DisplayMember = "name";
            itemComboBox.ItemCheck += OnItemCheck;

            ContentGrid.OptionsSelection.MultiSelect = true;
            ContentGrid.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            imageGrid.DataSource = imageItems;
            ContentGrid.Columns[StringTable.zs(-511047160)].Visible = false;
            ContentGrid.OptionsSelection.CheckBoxSelectorField = StringTable.zs(-511047160);
            installerView.OptionsSelection.MultiSelect = true;
            installerView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            installerGrid.DataSource = installerItems;
            installerView.Columns[StringTable.zs(-511047160)].Visible = false;
            installerView.OptionsSelection.CheckBoxSelectorField = StringTable.zs(-511047160);

            // Properties
            mainTabControl.Dock = DockStyle.Fill;


            // Runs an initial validation, passing true, after all grids are bound.
            ValidateSelection(true);
        }

        #endregion

        #region Item Exchange

        private void OnTabSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            ValidateSelection();
        }

        private void OnItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            List<DevExpress.XtraEditors.Controls.CheckedListBoxItem> _curr;
            List<ItemCompact> _items = new List<ItemCompact>();
            _curr = new List<DevExpress.XtraEditors.Controls.CheckedListBoxItem>();
            // Index 0 is handled as the "Select All" entry. Checking it takes every entry, and
            // unchecking it leaves the list empty.
            if (e.Index == 0)
            {
                if (e.State == System.Windows.Forms.CheckState.Checked)
                {
                    _curr = itemComboBox.Properties.Items.ToList();
                }
                else
                {
                    _curr.Clear();
                }
            }
            else
            {
                // For other entries, the list starts from the entries already checked, excluding
                // "Select All". Items[e.Index - 1] is then added or removed according to the new
                // state.
                _curr = itemComboBox.Properties.Items.Where(i => i.CheckState == System.Windows.Forms.CheckState.Checked && !i.Description.Equals("Select All")).ToList();
                if (e.State == System.Windows.Forms.CheckState.Checked)
                {
                    _curr.Add(itemComboBox.Properties.Items[e.Index - 1]);
                }
                else
                {
                    _curr.Remove(itemComboBox.Properties.Items[e.Index - 1]);
                }
            }

            foreach (var _current in _curr)
            {
                // Each entry's description is matched against item names with case-sensitive
                // Equals, taking the first match. An unmatched entry adds null to the list.
                var _item = compactItems.Where(cm => cm.name.Equals(_current.Description)).FirstOrDefault();
                _items.Add(_item);
            }

            // The memo always shows the whole current selection as indented JSON, not just the
            // entry that changed.
            jsonMemo.Text = JsonConvert.SerializeObject(_items, Formatting.Indented);
        }

        #endregion

        #region Grid View

        private void OnFileSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            var _view = sender as GridView;

            if (_view == null)
                return;

            var _set = CollectionList();

            // BeginUpdate is balanced by EndUpdate on each of the three exit paths below, and each
            // path ends with ValidateSelection.
            _view.BeginUpdate();

            var _controller = e.ControllerRow;

            // A row that is not a file item, or has no local file, gets no pairing.
            var _row = _view.GetRow(_controller) as LanvaBexFileItem;
            if (_row == null || _row.LocalFile == null)
            {
                _view.EndUpdate();
                ValidateSelection();
                return;
            }

            string _word = String.Empty;
            // A model file is paired with its text file by changing the extension of the full
            // path, lower-cased. For example, "c:\a\door.rvt" becomes "c:\a\door.txt".
            if (_row.LocalFile.Extension.ToLower().Contains("rvt"))
            {
                _word = System.IO.Path.ChangeExtension(_row.LocalFile.FullName, ".txt").ToLower();
            }
            else if (_row.LocalFile.Extension.ToLower().Contains("txt"))
            {
                _word = System.IO.Path.ChangeExtension(_row.LocalFile.FullName, ".rvt").ToLower();
            }
            else
            {
                _view.EndUpdate();
                ValidateSelection();
                return;
            }
            // Matching uses Contains on lower-cased full paths, so every entry whose path includes
            // the paired path takes the clicked row's Selected value.
            foreach (var _line in _set.Where(cm => cm.FullName.ToLower().Contains(_word)).ToList())
            {
                _line.Selected = _row.Selected;
                // The entry's index in _set is used as the data source index to find its row
                // handle, so both rows can be redrawn with their new check state.
                var _rwindx = _view.GetRowHandle(_set.IndexOf(_line));
                _view.RefreshRow(_rwindx);
                _view.RefreshRow(_controller);
                _view.GridControl.RefreshDataSource();
            }

            _view.EndUpdate();
            ValidateSelection();
        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
