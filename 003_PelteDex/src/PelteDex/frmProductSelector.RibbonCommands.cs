/*
 * Ribbon and control event handlers for the product selector form. They switch the grid between
 * the local product list and the online one, set the placement mode, mark products as selected or
 * favorite, hand the grid rows to the import routine, and build a list of ids from a site designer
 * file for filtering. Grid changes are usually wrapped in ExplorerView.BeginUpdate/EndUpdate, and
 * many handlers only rerun ApplyFilters. The handlers share the form's method, Products,
 * errorMessages and siteDesignerIds fields, along with PluginSettings.Settings.LocalFolder and
 * OfflineMode.
 */
using System.Collections.Generic;
using System.Linq;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using TelnoBex.Classes;

namespace PelteDex
{
	public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Asks a yes/no question first and does nothing on No. On Yes it passes every product row
		/// in the view (not only checked ones) to ImportProductsWithProgress for the local folder.
		/// It then reloads that folder and rebinds the grid.
		/// </summary>
		private void SaveSelectedProducts(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			int d;

			System.ComponentModel.BindingList<ProductNew> e;

			System.Collections.Generic.List<string> h;

			ProductNew i;

			System.Windows.Forms.DialogResult p;

			string message = StringLookup.cob(995948327)
				+ System.Environment.NewLine
				+ System.Environment.NewLine
				+ StringLookup.cob(995948345)
				+ PelteDex.PluginSettings.Settings.LocalFolder
				+ StringLookup.cob(995947714);

			p = DevExpress.XtraEditors.XtraMessageBox.Show(this, message,
				 StringLookup.cob(995947735), System.Windows.Forms.MessageBoxButtons.YesNo,
					 System.Windows.Forms.MessageBoxIcon.Question,
					 System.Windows.Forms.MessageBoxDefaultButton.Button1,
					 DevExpress.Utils.DefaultBoolean.True);

			if (p == System.Windows.Forms.DialogResult.No)
				return;

			d = 0;
			e = new System.ComponentModel.BindingList<ProductNew>();

			// Row handles are read from 0 upward until the first invalid one. With three rows,
			// handles 0, 1 and 2 are read and handle 3 ends the loop. Rows whose object is not a
			// ProductNew are skipped.
			while (ExplorerView.IsValidRowHandle(d))
			{
				i = ExplorerView.GetRow(d) as ProductNew;

				if (i != null)
					e.Add(i);

				d++;
			}

			// The import fills this list through ref, and its lines are shown joined by newlines
			// only when at least one was added.
			h = new List<string>();

			ImportProductsWithProgress(PelteDex.PluginSettings.Settings.LocalFolder,
				e, ref h);

			LoadProductsFromFolder(PelteDex.PluginSettings.Settings.LocalFolder);

			// Called with null arguments so the grid is rebound to the data source of the current
			// online or offline mode after the reload.
			ApplyConnectionMode(null, null);

			if (h.Count > 0)
				DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(
					System.Environment.NewLine, h));
		}

		private void OpenHelpUrl(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			// UseShellExecute lets the system's default handler open ThumbnailUrl.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ThumbnailUrl) { UseShellExecute = true });
		}

		private void OpenWebsite(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			System.Diagnostics.Process e =
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(
					StringLookup.cob(995947744)
) { UseShellExecute = true});
		}

		private void DeselectAllProducts(object a, System.EventArgs b)
		{
			ExplorerView.BeginUpdate();

			System.ComponentModel.BindingList<ProductNew>
				d = GetFilteredGridProducts();

			System.ComponentModel
				.BindingList<ProductNew> e = d;

			// Enumerable.All is used only for its side effect. Because the lambda always returns
			// true, every product is visited; returning false would stop the loop early.
			System.Linq.Enumerable
				.All(e, p =>
				{
					p.Selected = false;
					return true;
				});

			ExplorerView.EndUpdate();
		}

		/// <summary>
		/// Shows any messages from CollectSelectedProducts first. It then clears Selected on every
		/// item of the grid's data source and refreshes the product list.
		/// </summary>
		private void ClearSelection(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{

			List<string> e;


			bool i;


			e = new List<string>();

			CollectSelectedProducts(PelteDex.PluginSettings.Settings.LocalFolder,
				ref e);

			i = e.Count > 0;

			if (i)
				DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(
					System.Environment.NewLine, e));

			ExplorerView.BeginUpdate();


			System.ComponentModel
				.BindingList<ProductNew> h;

			h = productGrid
				.DataSource as System.ComponentModel
					.BindingList<ProductNew>;


			// If the data source is null or not a BindingList of ProductNew, no flags are cleared,
			// but the view is still refreshed.
			bool
				p = h != null;

			if (p)
				foreach (ProductNew v in h)
					v.Selected = false;


			ExplorerView.EndUpdate();

			RefreshProductList();
		}

		/// <summary>
		/// Each mode handler sets method, clears errorMessages and replaces Products with the
		/// filtered grid products, all inside one BeginUpdate/EndUpdate pair.
		/// </summary>
		private void SetLoadMode(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			ExplorerView.BeginUpdate();

			method = Method.Load;

			errorMessages.Clear();

			Products = GetFilteredGridProducts();

			ExplorerView.EndUpdate();
		}

		private void ShowLoadMessages(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			List<string> d;

			bool e;


			d = new List<string>();

			CollectSelectedProducts(PelteDex.PluginSettings.Settings.LocalFolder,
				ref d);

			e = d.Count > 0;

			if (e)
				DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(
					System.Environment.NewLine,
					d));
		}

		private void SetPlaceMode(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			ExplorerView.BeginUpdate();

			method = Method.Place;

			errorMessages.Clear();

			Products = GetFilteredGridProducts();

			ExplorerView.EndUpdate();
		}

		private void SetPlaceSelectedMode(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			ExplorerView.BeginUpdate();

			method = Method.PlaceSelected;

			errorMessages.Clear();

			Products = GetFilteredGridProducts();

			ExplorerView.EndUpdate();
		}

		/// <summary>
		/// Unlike the other three mode handlers, this one leaves errorMessages as they are.
		/// </summary>
		private void SetPlaceAllTypesMode(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			ExplorerView.BeginUpdate();

			method = Method.PlaceSelectedAllTypes;


			Products = GetFilteredGridProducts();


			ExplorerView.EndUpdate();
		}

		private void ResetViewState(object a, System.EventArgs b)
		{
			ResetFilters();
		}

		/// <summary>
		/// Sets Selected on the rows highlighted in the view, skipping any that are not ProductNew.
		/// RefreshData then redraws the changed flags.
		/// </summary>
		private void SelectGridRows(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			foreach (int h in ExplorerView.GetSelectedRows())
			{
				ProductNew
					i = ExplorerView.GetRow(h) as ProductNew;

				bool
					p = i != null;

				if (p)
					i.Selected = true;
			}

			ExplorerView.RefreshData();
		}

		private void ToggleFavorite(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			ProductNew d;
			bool e;


			d = SelectedProduct;
			e = d != null;

			if (e)
			{
				// The flag is flipped first, so its new value decides whether the product is added
				// to or removed from the favorites.
				d.IsFavorite = !d.IsFavorite;

				bool
					h = d.IsFavorite;


				if (h)
					AddFavorite(d);
				else
					RemoveFavorite(d);


				ExplorerView.RefreshData();
			}
		}

		/// <summary>
		/// Mirror of SelectGridRows: it clears Selected on the highlighted rows.
		/// </summary>
		private void DeselectGridRows(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			foreach (int h in ExplorerView.GetSelectedRows())
			{
				ProductNew
					i = ExplorerView.GetRow(h) as ProductNew;

				bool
					p = i != null;

				if (p)
					i.Selected = false;
			}

			ExplorerView.RefreshData();
		}

		/// <summary>
		/// Sets UpdateAvailable on both products only when a is newer than d. It never resets the
		/// flag, and a null in either does nothing.
		/// </summary>
		private static void MarkUpdateAvailable(ProductNew a, string b,
			ProductNew d)
		{
			bool
				e = d != null &&
					a != null;

			if (e)
			{
				bool
					h = a.IsNewerThan(d);

				if (h)
				{
					a.UpdateAvailable = true;
					d.UpdateAvailable = true;
				}
			}
		}

		/// <summary>
		/// Like the other handlers that only call ApplyFilters, it ignores its sender and
		/// arguments.
		/// </summary>
		private void OnViewStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}

		private void OnFilterStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}

		private void OnSelectionStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}

		private void ApplyConnectionMode(object a, DevExpress.XtraBars.ItemClickEventArgs b)
		{
			// The checkbox state is written to the settings first, and everything below reads
			// OfflineMode from there.
			PelteDex.PluginSettings.Settings.OfflineMode = offlineModeItem.Checked;

			bool
				d = PelteDex.PluginSettings.Settings.OfflineMode;

			if (d)
			{
				// Offline, the grid shows localProducts, and the refresh and sync buttons are
				// disabled.
				productGrid.DataSource = localProducts;
				productGrid.ForceInitialize();

				refreshButton.Enabled = !PelteDex.PluginSettings.Settings.OfflineMode;

				syncButton.Enabled = !PelteDex.PluginSettings.Settings.OfflineMode;

				Text = StringLookup.cob(995947679);

				Telemetry.Show2(
					StringLookup.cob(996121800),
					StringLookup.cob(
						996121827),
					null, null
				);
			}
			else
			{
				bool
					e = TelnoBex.API.IsInternetConnected();

				if (e)
				{
					// Online with a connection, products are initialized only when Products is
					// null or empty. Without a connection, Products becomes an empty list, so the
					// grid shows no rows.
					bool
						h = Products == null ||
							Products.Count == 0;

					if (h)
						InitializeProducts();

					Telemetry.Show2(
						StringLookup.cob(996121800),
						StringLookup.cob(996102804),
						null, null
					);
				}
				else
				{
					Products =
						new System.ComponentModel .BindingList<ProductNew>();
				}

				productGrid.DataSource = Products;
				productGrid.ForceInitialize();

				refreshButton.Enabled = !PelteDex.PluginSettings.Settings.OfflineMode;

				syncButton.Enabled = !PelteDex.PluginSettings.Settings.OfflineMode;

				Text = StringLookup.cob(996102896)
;
			}

			// Any exception from loading the local folder is discarded, so the count and list
			// refresh still run.
			try
			{
				LoadProductsFromFolder(PelteDex.PluginSettings.Settings.LocalFolder);
			}
			catch
			{
			}

			UpdateProductCount();

			RefreshProductList();
		}

		private void OnDataStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}

		private void OnOptionStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}

		/// <summary>
		/// Only acts when the looked-up column exists. A checked filterCheck sets an empty
		/// ColumnFilterInfo, which removes the column filter; an unchecked one applies the
		/// looked-up filter string.
		/// </summary>
		private void ApplyColumnFilter(object a, System.EventArgs b)
		{
			object _ = systemEdit.EditValue;

			bool d =
				ExplorerView.Columns[
					
					StringLookup.cob(
						996117611)] !=
					null;

			if (d)
			{
				bool
					e = filterCheck.Checked;

				if (e)
					ExplorerView.Columns[
						StringLookup.cob(
							996117611)]
						.FilterInfo =
						new DevExpress.XtraGrid.Columns
							.ColumnFilterInfo();

				else
					ExplorerView.Columns[
						StringLookup.cob(
							996117611)]
						.FilterInfo =
						new DevExpress.XtraGrid.Columns
							.ColumnFilterInfo(
								StringLookup.cob(
									996117545));
			}
		}

		private void OnListStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}

		private void ImportSiteDesignerFile(object a, System.EventArgs b)
		{
			// The id list is reset on every call, even when filterCheck13 is already checked and
			// no file dialog opens.
			siteDesignerIds = new List<long?>();

			if (!filterCheck13.Checked)
			{
				System.Windows.Forms.OpenFileDialog
					e = new System.Windows.Forms.OpenFileDialog();

				e.Filter = StringLookup.cob(996054349);

				e.Title = StringLookup.cob(996054272);

				System.Windows.Forms.DialogResult
					x = e.ShowDialog();

				bool
					y = x == System.Windows.Forms.DialogResult.OK;

				if (y)
				{
					bool
						@as = !System.IO.File.Exists(e.FileName);

					if (@as)
						return;

					// The file name is lowercased before the suffix test, so the match ignores
					// case. The suffix decides between the settings format and the data format.
					bool
						bb = e.FileName.ToLower().EndsWith(StringLookup.cob(996054309));


					if (bb)
					{
						SiteDesignerSettings d = SiteDesignerSettings.Load(e.FileName);

						bool
							by = d?.Settings?.items?.All != null &&
							(d?.Settings?.items?.All.Count ?? 0) > 0;

						bool
							bm = by;

						if (bm)
						{
							// Collects the ids of all items, then the ids of their related props,
							// then the reader ids from the A and B sides of each controller's
							// doors.
							siteDesignerIds = d?.Settings?.items?.All.Select(p => (long?)p.id)
								.ToList();

							siteDesignerIds?.AddRange(
								d?.Settings?.items?.All
									.Where(p => p.relatedProps != null)
									.SelectMany(v => v.relatedProps.Select(p => (long?)p.id))
									.ToList()
							);

							List<SettingsItem> i = new List<SettingsItem>();

							i.AddRange(d?.Settings?.items?.physicalAccessControllers?
								.Where(p => p.doors != null)
								.SelectMany(p => p.doors.Where(v => v.sideA != null).Select(v => v.sideA)
									.SelectMany(v => v.readers)).ToList() ?? new List<SettingsItem>());


							// This adds the side-B readers. The Distinct
							// call at the end removes any repeated ids.
							i.AddRange(d?.Settings?.items?.physicalAccessControllers?
								.Where(p => p.doors != null)
								.SelectMany(p => p.doors.Where(v => v.sideB?.readers != null).Select(v => v.sideB)
									.SelectMany(v => v.readers)).ToList() ?? new List<SettingsItem>());

							siteDesignerIds.AddRange(i.Select(p => (long?)p.id));
						}
					}
					else
					{
						SiteDesignerData
							h = SiteDesignerData.Load(e.FileName);

						bool
							i = (h?.Children != null &&
							(h?.Children
								.Count ??
							0) >
							0);

						// For the data format, the list is replaced with the ids of the root's
						// children.
						if (i)
							siteDesignerIds =
								h?.Children
									.Select(p => (long?)p
										.id)
									.ToList();
					}
				}

				bool
					je = siteDesignerIds?.Count > 0;

				if (je)
				{
					// Duplicates are removed, for example [5, 7, 5] becomes [5, 7]. filterCheck13
					// is checked only when at least one id was found.
					siteDesignerIds = siteDesignerIds.Distinct().ToList();

					filterCheck13.Checked = true;
				}
			}
		}

		private void OnSearchStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}

		private void OnPrimaryCheckChanged(object a, System.EventArgs b)
		{
			// The enabled state of the layout item and the spin editor follows filterCheck10
			// before the filters are reapplied; filterCheck11 does the same in the handler below.
			primaryLayoutItem.Enabled = filterCheck10.Checked;
			maxSpin.Enabled = filterCheck10.Checked;

			ApplyFilters();
		}

		private void OnSecondaryCheckChanged(object a, System.EventArgs b)
		{
			secondaryLayoutItem.Enabled = filterCheck11.Checked;
			minSpin.Enabled = filterCheck11.Checked;


			ApplyFilters();
		}

		private void OnSettingsStateChanged(object a, System.EventArgs b)
		{
			ApplyFilters();
		}
	}
}
