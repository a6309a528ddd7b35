/*
 * Builds the form's content tabs at load: one tab and grid for each container name, bound to that
 * collection's files, plus the fixed image and installer grids. In a container grid, selecting a
 * .txt or .jpg row copies its Selected flag to the file with the same path and the other
 * extension. Load also fetches items through PIAAPI.GetItems, keeps the first per familyId, and
 * binds them to the container selector. Checking selector entries writes the matching items as
 * indented JSON into the memo. Settings.Load runs before UseTxtVersion is read, and
 * LoadContent(true) runs last, after every grid is bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AzureBlobRestAPI.DataTypes.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;

        private DevExpress.XtraTab.XtraTabControl ContentTabs;

        private DevExpress.XtraGrid.GridControl imageGrid;

        private GridView imageGridView;

        private DevExpress.XtraBars.BarStaticItem statusItem;

        private DevExpress.XtraGrid.GridControl installerGrid;

        private DevExpress.XtraGrid.Views.Grid.GridView InstallsView;

        private DevExpress.XtraBars.BarCheckItem txtVersionCheck;

        private ToolTipController toolTipController;


        /// <summary>
        /// Filled in HandleFormLoad with one collection per container name, added in reverse name
        /// order.
        /// </summary>
        private System.ComponentModel.BindingList<LanvaBexItemCollection> Collections;

        private System.ComponentModel.BindingList<LanvaBexImageItem> imageItems;

        private System.ComponentModel.BindingList<LanvaBexInstallerItem> installerItems;

        private DevExpress.XtraEditors.MemoEdit selectionJsonMemo;

        private DevExpress.XtraEditors.CheckedComboBoxEdit ContainerSelector;


        /// <summary>
        /// Filled alongside GridControls, with one view and one grid for each container tab created
        /// at load.
        /// </summary>
        private System.Collections.Generic.List<GridView> GridViews;

        private System.Collections.Generic.List<DevExpress.XtraGrid.GridControl> GridControls;

        /// <summary>
        /// Static, so it is shared by every instance of the form and replaced on each load. It
        /// becomes an empty list if fetching fails.
        /// </summary>
        private static System.Collections.Generic.List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> PiaItems;

        /// <summary>
        /// Read in reverse at load, so it must hold the container names before HandleFormLoad runs.
        /// </summary>
        private System.ComponentModel.BindingList<string> ContainerNames;

        private void HandleFormLoad(object sender, System.EventArgs e)
		{
			PelteDex.RenraBex.Settings.Load();
			this.txtVersionCheck.Checked = PelteDex.RenraBex.Settings.UseTxtVersion;
			// Walking the names backwards and moving each new page to index 0 leaves the tabs in
			// the list's order, ahead of the existing pages. For names A, B, C: C goes to 0, then
			// B, then A, giving A, B, C.
			foreach (string containerName in this.ContainerNames.Reverse<string>())
			{
				LanvaBexItemCollection collection = new LanvaBexItemCollection(containerName);
				this.Collections.Add(collection);
				DevExpress.XtraTab.XtraTabPage tabPage = this.ContentTabs.TabPages.Add(collection.Container);
				this.ContentTabs.TabPages.Move(0, tabPage);
				DevExpress.XtraGrid.GridControl grid = new DevExpress.XtraGrid.GridControl();
				grid.Name = "grc_" + collection.Container;
				GridView view = new GridView();
				view.Name = "grv_" + collection.Container;
				this.GridViews.Add(view);
				this.GridControls.Add(grid);
				grid.ViewCollection.Add(view);
				grid.Location = new System.Drawing.Point(12, 12);
				grid.MainView = view;
				grid.MenuManager = this.ribbonControl;
				grid.Size = new System.Drawing.Size(1789, 579);
				grid.TabIndex = 0;
				grid.ToolTipController = this.toolTipController;
				grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { view });
				view.GridControl = grid;
				view.RowCellStyle += this.ApplyCellStyle;
				view.RowStyle += this.ApplyFileRowStyle;
				view.PopupMenuShowing += this.OnPopupMenuShowing;
				view.CustomRowFilter += this.OnImageRowFilter;
				tabPage.Controls.Add(grid);
				grid.Dock = DockStyle.Fill;
				view.OptionsSelection.MultiSelect = true;
				view.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
				// The data source is set before PopulateColumns, so the infoGroup column exists
				// when it is looked up by name below.
				grid.DataSource = collection.Files;
				view.PopulateColumns();
				view.Columns["infoGroup"].Visible = false;
				// The hidden infoGroup field backs the grid's checkbox selector column.
				view.OptionsSelection.CheckBoxSelectorField = "infoGroup";
				// Keeps a .txt file and its .jpg partner selected together. The handler is
				// attached once for each container grid.
				view.SelectionChanged += delegate (object viewSender, DevExpress.Data.SelectionChangedEventArgs args)
				{
					DevExpress.XtraGrid.Views.Grid.GridView fileView = viewSender as DevExpress.XtraGrid.Views.Grid.GridView;
					if (fileView != null)
					{
						BindingList<LanvaBexFileItem> files = this.GetCurrentFiles();
						fileView.BeginUpdate();
						int controllerRow = args.ControllerRow;
						LanvaBexFileItem fileItem = fileView.GetRow(controllerRow) as LanvaBexFileItem;
						// Rows with no local file only close the update and refresh the status
						// caption.
						if (fileItem == null || fileItem.LocalFile == null)
						{
							fileView.EndUpdate();
							this.UpdateStatusCaption();
						}
						else
						{
							string pairedPath = String.Empty;
							// Paths are lower-cased on both sides, so pairing ignores case.
							bool isText = fileItem.LocalFile.Extension.ToLower().Contains(".txt");
							if (isText)
							{
								pairedPath = System.IO.Path.ChangeExtension(fileItem.LocalFile.FullName, ".jpg").ToLower();
							}
							else
							{
								bool isImage = fileItem.LocalFile.Extension.ToLower().Contains(".jpg");
								if (isImage)
								{
									pairedPath = System.IO.Path.ChangeExtension(fileItem.LocalFile.FullName, ".txt").ToLower();
								}
								else
								{
									// Files that are neither .txt nor .jpg have no partner, so the
									// update is closed here before returning.
									fileView.EndUpdate();
									this.UpdateStatusCaption();
									return;
								}
							}
							// Uses a substring match on lower-cased full paths, so any file whose
							// path contains the paired path counts, not only an exact match.
							System.Collections.Generic.List<LanvaBexFileItem> pairedItems = files.Where((candidate) => candidate.LocalFile != null && candidate.LocalFile.FullName.ToLower().Contains(pairedPath)).ToList();
							foreach (LanvaBexFileItem paired in pairedItems)
							{
								// The partner takes the state of the clicked row, whether that is
								// checked or unchecked.
								paired.Selected = fileItem.Selected;
								// The list index is turned into a grid row handle so the partner
								// row can be redrawn.
								int rowHandle = fileView.GetRowHandle(files.IndexOf(paired));
								fileView.RefreshRow(rowHandle);
								fileView.RefreshRow(controllerRow);
								fileView.GridControl.RefreshDataSource();
							}
							// EndUpdate is reached on every path that called BeginUpdate above.
							fileView.EndUpdate();
							this.UpdateStatusCaption();
						}
					}
				};
			}
			this.imageGridView.SelectionChanged += this.HandleImageSelectionChanged;
			this.InstallsView.SelectionChanged += this.HandleInstallerSelectionChanged;
			// Opens on the Installers tab when a page with that exact caption exists. Otherwise
			// the selected page is left as it is.
			DevExpress.XtraTab.XtraTabPage installersPage = this.ContentTabs.TabPages.Where((page) => page.Text == "Installers").FirstOrDefault();
			if (installersPage != null)
			{
				this.ContentTabs.SelectedTabPage = installersPage;
			}
			System.Collections.Generic.Dictionary<string, string> errors = new System.Collections.Generic.Dictionary<string, string>();
			try
			{
				// GetItems gets the errors dictionary by reference.
				frmAzureContent.PiaItems = TelnoBex.PIAAPI.PIAAPI.GetItems(ref errors);
				// Keeps only the first item of each familyId, in the order GetItems returned them.
				frmAzureContent.PiaItems = frmAzureContent.PiaItems.GroupBy((item) => item.familyId).Select((group) => group.First()).ToList();
			}
			catch (System.Exception ex)
			{
				// On failure the selector still binds to an empty list, and the exception message
				// is shown in the status bar.
				frmAzureContent.PiaItems = new System.Collections.Generic.List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact>();
				this.statusItem.Caption = ex.Message;
			}
			// The selector lists items sorted by id, shows name and uses id as each entry's value.
			this.ContainerSelector.Properties.DataSource = frmAzureContent.PiaItems.OrderBy((item) => item.id);
			this.ContainerSelector.Properties.ValueMember = "id";
			this.ContainerSelector.Properties.DisplayMember = "name";
			this.ContainerSelector.ItemCheck += this.HandleItemCheck;
			this.imageGridView.OptionsSelection.MultiSelect = true;
			this.imageGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
			this.imageGrid.DataSource = this.imageItems;
			this.imageGridView.Columns["infoGroup"].Visible = false;
			this.imageGridView.OptionsSelection.CheckBoxSelectorField = "infoGroup";
			this.InstallsView.OptionsSelection.MultiSelect = true;
			this.InstallsView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
			this.installerGrid.DataSource = this.installerItems;
			this.InstallsView.Columns["infoGroup"].Visible = false;
			this.InstallsView.OptionsSelection.CheckBoxSelectorField = "infoGroup";
			this.ContentTabs.Dock = DockStyle.Fill;
			this.LoadContent(true);
		}

		/// <summary>
		/// In the installer grid, a selection change only refreshes the status caption.
		/// </summary>
		private void HandleInstallerSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			this.UpdateStatusCaption();
		}

		/// <summary>
		/// In the image grid, a selection change only refreshes the status caption.
		/// </summary>
		private void HandleImageSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			this.UpdateStatusCaption();
		}

		/// <summary>
		/// Rebuilds the JSON for every checked entry each time an entry is toggled.
		/// </summary>
		private void HandleItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			System.Collections.Generic.List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> selectedItems = new System.Collections.Generic.List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact>();
			List<CheckedListBoxItem> checkedItems = new List<CheckedListBoxItem>();
			// Index 0 is treated as "Select All". For other indices the code reads Items[e.Index -
			// 1], so e.Index 3 reads Items[2].
			if (e.Index == 0)
			{
				// Checking index 0 takes every entry in Items, and unchecking it leaves the list
				// empty.
				bool selectAll = e.State == (CheckState.Checked);
				if (selectAll)
				{
					checkedItems = this.ContainerSelector.Properties.Items.ToList();
				}
				else
				{
					checkedItems.Clear();
				}
			}
			else
			{
				// Starts from the checked items except "Select All", then adds or removes the
				// toggled item.
				checkedItems = this.ContainerSelector.Properties.Items.Where((item) => item.CheckState == CheckState.Checked && !item.ToString().Contains("Select All")).ToList();
				// Contains guards against adding an entry twice when it was already counted as
				// checked.
				bool isChecked = e.State == (CheckState.Checked);
				if (isChecked)
				{
					if (!checkedItems.Contains(this.ContainerSelector.Properties.Items[e.Index - 1]))
					{
						checkedItems.Add(this.ContainerSelector.Properties.Items[e.Index - 1]);
					}
				}
				else
				{
					checkedItems.Remove(this.ContainerSelector.Properties.Items[e.Index - 1]);
				}
			}
			foreach (var checkedItem in checkedItems)
			{
				// Items are matched by id against the checkbox value, as ValueMember is "id".
				// When nothing matches, FirstOrDefault adds null, which serialises as a null
				// entry.
				var match = frmAzureContent.PiaItems.Where((item) => Convert.ToString(item.id) == Convert.ToString(checkedItem.Value)).FirstOrDefault();
				selectedItems.Add(match);
			}
			// Replaces the memo text, so the JSON always shows the current selection, and an empty
			// selection shows an empty array.
			this.selectionJsonMemo.Text = JsonConvert.SerializeObject(selectedItems, Formatting.Indented);
			return;
		}

		private void HandlePlaceholder(object sender, System.EventArgs e)
		{
		}
	}
}
