/*
 * Keeps the product explorer's filter editors, count captions and compare buttons in step with the
 * product grid. When products load, FillFilterLists builds distinct choice lists from the grid's
 * bound products, each led by an "All" entry, and any editor with no value takes its list's first
 * entry. ResetFilter later restores those defaults and the price slider, then calls
 * FilterGridProducts. Most filter editor events go to ApplyFilter, while the series editor sets a
 * column filter itself. Changes to product selection recount the products marked Selected and
 * refresh the compare caption, list and buttons; totals come from localProducts in offline mode
 * and from _Products otherwise.
 */
using Autodesk.Revit.DB;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace PelteDex;
public partial class xtraExporerView : RibbonForm
{
	private void OnCompareListChanged(object sender, ListChangedEventArgs e)
	{
		try
		{
			// The sender is expected to be the product BindingList whose items carry the Selected
			// flag.
			BindingList<ProductNew> value = sender as BindingList<ProductNew>;
			// Only products marked Selected count. For example, three of ten selected gives
			// "Products to compare (3)", and that count also sets which buttons are enabled.
			int num = (from bm in value
				where bm.Selected
				select bm).ToList().Count;
			barItemCompareTotal.Caption = $"Products to compare ({num})";
			UpdateCompareList();
			UpdateCompareButtons(num);
		}
		catch
		{
		}
	}

	/// <summary>
	/// In offline mode btnCallCompareData is always disabled, and online it is always enabled,
	/// whatever the count. The count only sets the two take-compare buttons.
	/// </summary>
	private void UpdateCompareButtons(int selectedCount)
	{
		// With nothing selected there is nothing to take, so both take buttons are disabled.
		if (selectedCount == 0)
		{
			btnTakeCompare.Enabled = false;
			btnTakeCompareSpecific.Enabled = false;
			if (offlineMode)
			{
				btnCallCompareData.Enabled = false;
			}
			else
			{
				btnCallCompareData.Enabled = true;
			}
		}
		else if (selectedCount <= 1)
		{
			btnTakeCompare.Enabled = true;
			btnTakeCompareSpecific.Enabled = true;
			if (offlineMode)
			{
				btnCallCompareData.Enabled = false;
			}
			else
			{
				btnCallCompareData.Enabled = true;
			}
		}
		else
		{
			// With two or more selected, only btnTakeCompare is set here, and
			// btnTakeCompareSpecific keeps whatever state it had.
			btnTakeCompare.Enabled = true;
			if (offlineMode)
			{
				btnCallCompareData.Enabled = false;
			}
			else
			{
				btnCallCompareData.Enabled = true;
			}
		}
	}

	private void OnViewStyleChanged(object sender, EventArgs e)
	{
		// Each combo item's Value holds a WinExplorerViewStyle, which the cast relies on.
		WinExplorerViewStyle style = (WinExplorerViewStyle)((sender as ImageComboBoxEdit).SelectedItem as ComboBoxItem).Value;
		winExplorerView.OptionsView.Style = style;
	}

	private void OnRefreshListsClick(object sender, EventArgs e)
	{
		FillFilterLists();
	}

	private void FillFilterLists()
	{
		List<string> list = null;
		List<string> list2 = null;
		List<string> list3 = null;
		List<string> list4 = null;
		// Choices come from the products bound to the grid, so every list reflects the data that
		// is loaded now.
		BindingList<ProductNew> products = GetGridProducts();
		// The lists are cleared first, so a refresh replaces the old choices and does not add to
		// them.
		typeList.Clear();
		seriesList.Clear();
		environmentsList.Clear();
		panoramicsList.Clear();
		analyticsComputeCapabilitiesList.Clear();
		resolutionsList.Clear();
		officialTypeList.Clear();
		list2 = (from y in products
			select y.Series).Distinct().ToList();
		list2.Sort();
		// Each list is sorted before "All" is inserted, so "All" stays at index 0 and First()
		// later returns it.
		list3 = (from y in products
			select y.TypeCategory).Distinct().ToList();
		list3.Sort();
		list4 = (from y in products
			select y.Panoramic).Distinct().ToList();
		list4.Sort();
		// Products with no Types are skipped, and the categories of all their type entries are
		// merged into one distinct list.
		list = (from y in products
			where y.Types != null
			select y).SelectMany((ProductNew y) => from k in y.Types
			select k?.TypeCategory).Distinct().ToList();
		list.Sort();
		// FeatureColumns holds comma-separated values that are split into single choices. For
		// example, "A,B" and "B,C" give A, B, C.
		List<string> list5 = (from y in products
			where !string.IsNullOrEmpty(y.FeatureColumns)
			select y).SelectMany((ProductNew y) => y.FeatureColumns.Split(',')).Distinct().ToList();
		list5.Sort();
		// Resolutions are ordered by string length rather than alphabetically, so shorter labels
		// come first, and a null resolution sorts ahead of the rest.
		List<string> list6 = (from y in products
			orderby y.Resolution?.Length
			select y.Resolution).Distinct().ToList();
		list2.Insert(0, "All");
		list3.Insert(0, "All");
		list.Insert(0, "All");
		list4.Insert(0, "All");
		// The panoramic list gets a second fixed entry, "All with no Features", just after "All".
		list4.Insert(1, "All with no Features");
		list5.Insert(0, "All");
		list6.Insert(0, "All");
		// Official types, panoramics, features and resolutions drop null or empty entries, while
		// types and series keep them. Because "All" is non-empty, every list bound below has at
		// least one item.
		foreach (string item in list)
		{
			if (!string.IsNullOrEmpty(item))
			{
				officialTypeList.Add(new Types
				{
					value = item
				});
			}
		}
		foreach (string item2 in list3)
		{
			typeList.Add(new Types
			{
				value = item2
			});
		}
		foreach (string item3 in list2)
		{
			seriesList.Add(new Series
			{
				value = item3
			});
		}
		foreach (string item4 in list4)
		{
			if (!string.IsNullOrEmpty(item4))
			{
				panoramicsList.Add(new Panoramics
				{
					value = item4
				});
			}
		}
		foreach (string item5 in list5)
		{
			if (!string.IsNullOrEmpty(item5))
			{
				analyticsComputeCapabilitiesList.Add(new GenericItem
				{
					value = item5
				});
			}
		}
		// Suffixes are appended before the resolutions are copied into resolutionsList, so the
		// editor shows the extended labels.
		AppendResolutionRanges(ref list6);
		foreach (string item6 in list6)
		{
			if (!string.IsNullOrEmpty(item6))
			{
				resolutionsList.Add(new GenericItem
				{
					value = item6
				});
			}
		}
		cbeOfficialTypes.Properties.DataSource = officialTypeList;
		cbeSeries.Properties.DataSource = seriesList;
		cbePanorams.Properties.DataSource = panoramicsList;
		cbeAnalytics.Properties.DataSource = analyticsComputeCapabilitiesList;
		cbeResolutions.Properties.DataSource = resolutionsList;
	}

	private static void AppendResolutionRanges(ref List<string> values)
	{
		// Only labels that match a case exactly get a suffix; any other value is left as it is.
		for (int num = 0; num < values.Count; num++)
		{
			switch (values[num])
			{
			case "10k":
				values[num] += "-10'680";
				break;
			case "20k":
				values[num] += "-20'319";
				break;
			case "30k":
				values[num] += "-30'000";
				break;
			case "40k":
				values[num] += "39'937";
				break;
			case "50k":
				values[num] += "49'920";
				break;
			}
		}
	}

	private BindingList<ProductNew> GetGridProducts()
	{
		// Returns null when the grid is not bound to a BindingList<ProductNew>.
		return gridControl.DataSource as BindingList<ProductNew>;
	}

	private BindingList<ProductNew> GetSelectedGridProducts()
	{
		BindingList<ProductNew> bindingList = gridControl.DataSource as BindingList<ProductNew>;
		// Returns a new list, so adding or removing items in it does not change the grid's data
		// source.
		return new BindingList<ProductNew>((from bm in bindingList
			where bm.Selected
			select bm).ToList());
	}

	private BindingList<ProductNew> GetVisibleProducts()
	{
		BindingList<ProductNew> bindingList = new BindingList<ProductNew>();
		int firstVisibleRow = 0;
		// The walk starts at visible index 0 and moves row by row. It stops when the handle is
		// int.MinValue, which the loop treats as past the last visible row, and skips rows that
		// are not ProductNew.
		int num = winExplorerView.GetVisibleRowHandle(firstVisibleRow);
		while (num != int.MinValue)
		{
			ProductNew row = winExplorerView.GetRow(num) as ProductNew;
			if (row != null)
			{
				bindingList.Add(row);
			}
			firstVisibleRow = winExplorerView.GetNextVisibleRow(firstVisibleRow);
			num = winExplorerView.GetVisibleRowHandle(firstVisibleRow);
		}
		return bindingList;
	}

	private void OnFilterEditEnter(object sender, EventArgs e)
	{
	}

	private void OnProductsLoaded(object sender, EventArgs e)
	{
		// The lists are filled first, so First() returns each list's "All" entry and does not fail
		// on an empty list.
		FillFilterLists();
		if (cbeSeries.EditValue == null)
		{
			cbeSeries.EditValue = seriesList.First();
		}
		if (cbeOfficialTypes.EditValue == null)
		{
			cbeOfficialTypes.EditValue = officialTypeList.First();
		}
		if (cbePanorams.EditValue == null)
		{
			cbePanorams.EditValue = panoramicsList.First();
		}
		if (cbeAnalytics.EditValue == null)
		{
			cbeAnalytics.EditValue = analyticsComputeCapabilitiesList.First();
		}
		if (cbeResolutions.EditValue == null)
		{
			cbeResolutions.EditValue = resolutionsList.First();
		}
		// A setting can override those defaults by resetting every filter after loading.
		if (Settings.ResetFilterOnOfflineMode)
		{
			ResetFilter();
		}
		UpdateProductCount();
	}

	private void OnSeriesChanged(object sender, EventArgs e)
	{
		string index = (cbeSeries.EditValue as Series)?.value;
		// An empty or "All" series removes the column filter, so every series is shown.
		if (string.IsNullOrEmpty(index) || index == "All")
		{
			winExplorerView.Columns["Series"].FilterInfo = new ColumnFilterInfo();
			return;
		}
		// The filter compares display text. For example, series "S1" gives the criteria [Series] =
		// 'S1'.
		winExplorerView.Columns["Series"].FilterMode = ColumnFilterMode.DisplayText;
		winExplorerView.Columns["Series"].FilterInfo = new ColumnFilterInfo($"[Series] = '{index}'");
	}

	private void OnFilterEditLeave(object sender, EventArgs e)
	{
	}

	private void OnFilterEditValueChanged(object sender, EventArgs e)
	{
		ApplyFilter();
	}

	private void OnFilterCheckedChanged(object sender, EventArgs e)
	{
		ApplyFilter();
	}

	private void OnFilterToggled(object sender, EventArgs e)
	{
		ApplyFilter();
	}

	private void OnFilterRangeChanged(object sender, EventArgs e)
	{
		ApplyFilter();
	}

	private void OnFilterOptionChanged(object sender, EventArgs e)
	{
		ApplyFilter();
	}

	private void OnFilterSelectionChanged(object sender, EventArgs e)
	{
		ApplyFilter();
	}

	private void OnFilterStateChanged(object sender, EventArgs e)
	{
		ApplyFilter();
	}

	private void UpdateProductCount()
	{
		// The caption reads "View (shown/total)". The shown count is the view's current rows, and
		// the total is counted from the whole product list.
		BindingList<ProductNew> bindingList = new BindingList<ProductNew>();
		int num = 0;
		string text = cbeBrand.EditValue as string;
		if (text == "Axis")
		{
			if (offlineMode)
			{
				bindingList = localProducts;
			}
			else
			{
				bindingList = _Products;
			}
			// Checking chkFiltereds counts every product; otherwise only products marked Salable
			// count.
			if (chkFiltereds.Checked)
			{
				num = bindingList.Count();
			}
			else
			{
				num = bindingList.Where((ProductNew bm) => bm.Salable).Count();
			}
		}
		else
		{
			string system = string.Empty;
			// For the combined brand choice, the active Revit document's display unit system picks
			// which brand to count. Imperial and metric each map to one brand.
			if (text == "Axis; Hanwha")
			{
				Document document = CommandData.Application.ActiveUIDocument?.Document;
				if (document == null)
				{
					// With no open document the method returns before setting the caption, so the
					// old count stays on screen.
					return;
				}
				switch (document.DisplayUnitSystem)
				{
				case DisplayUnit.IMPERIAL:
					system = "Axis";
					break;
				case DisplayUnit.METRIC:
					system = "Hanwha";
					break;
				}
			}
			if (offlineMode)
			{
				bindingList = localProducts;
			}
			else
			{
				bindingList = _Products;
			}
			if (chkFiltereds.Checked)
			{
				// An empty system, because the brand is not combined or the unit system is neither
				// of the two, applies no brand filter.
				num = bindingList.Where((ProductNew bm) => string.IsNullOrEmpty(system) || bm.Brand == system).Count();
			}
			else
			{
				num = bindingList.Where((ProductNew bm) => (string.IsNullOrEmpty(system) || bm.Brand == system) && bm.Salable).Count();
			}
		}
		int dataRowCount = winExplorerView.DataRowCount;
		barItemViewCount.Caption = $"View ({dataRowCount}/{num})";
	}

	private void UpdateCompareCount()
	{
		BindingList<ProductNew> bindingList = new BindingList<ProductNew>();
		if (offlineMode)
		{
			bindingList = localProducts;
		}
		else
		{
			bindingList = _Products;
		}
		// Unlike OnCompareListChanged, this counts the whole product set for the current mode, not
		// the list that raised an event.
		int num = (from bm in bindingList
			where bm.Selected
			select bm).ToList().Count;
		barItemCompareTotal.Caption = $"Products to compare ({num})";
		UpdateCompareList();
		UpdateCompareButtons(num);
		// The view is refreshed only when no products remain selected.
		if (num == 0)
		{
			winExplorerView.RefreshData();
		}
	}

	private void OnResetFilterClick(object sender, EventArgs e)
	{
		ResetFilter();
	}

	private void ResetFilter()
	{
		// The default filter group is cleared first, and the editors are then set back one by one.
		bgmDefaultFilters.ClearFilter();
		if (PreselectedProduct != null)
		{
			// When a preselected product exists, the series and official type editors start on its
			// values. If no list entry matches, they fall back to the first entry, "All".
			Series series = seriesList.Where((Series f) => f.value == PreselectedProduct.Series).FirstOrDefault();
			cbeSeries.EditValue = ((series == null) ? seriesList.First() : series);
		}
		else
		{
			cbeSeries.EditValue = seriesList.First();
		}
		if (PreselectedProduct != null)
		{
			Types types = officialTypeList.Where((Types f) => f.value == PreselectedProduct.OfficialType).FirstOrDefault();
			cbeOfficialTypes.EditValue = ((types == null) ? officialTypeList.First() : types);
		}
		else
		{
			cbeOfficialTypes.EditValue = officialTypeList.First();
		}
		cbePanorams.EditValue = panoramicsList.First();
		cbeAnalytics.EditValue = analyticsComputeCapabilitiesList.First();
		cbeResolutions.EditValue = resolutionsList.First();
		cbeAsepctRatio.EditValue = aspectRatioItems.First();
		cbeOrientation.EditValue = orientationItems.First();
		cbeTypes.EditValue = typeItems.First();
		chkWarrantyAvailable.Checked = false;
		chkBatteries.Checked = false;
		chkSSD.Checked = false;
		swLookAround.Checked = false;
		swRemote.Checked = false;
		chkSystems.Checked = false;
		chkSaleable.Checked = false;
		// The brand editor goes back to the configured default system, not to a list entry.
		cbeBrand.EditValue = Settings.DefaultSystem;
		chkFiltereds.Checked = false;
		chkProductos.Checked = false;
		chkRemoteControlCompatible.Checked = false;
		chkHasWarranty.Checked = false;
		checkBox8.Checked = false;
		// The slider spans whole numbers around the prices, floor of the minimum to ceiling of the
		// maximum. For example, 99.5 and 420.2 give 99..421. With no products it is 0..0.
		// In offline mode the local products are used, as they are the ones shown.
		BindingList<ProductNew> products = (offlineMode ? localProducts : _Products);
		int price = 0;
		int num = 0;
		if (products.Count > 0)
		{
			num = products.Max((ProductNew f) => (int)Math.Ceiling(f.NetPrice));
			price = products.Min((ProductNew f) => (int)Math.Floor(f.NetPrice));
		}
		trackBarRange.Value = new TrackBarRange(price, num);
		// The grid is filtered once, after all editors and the slider have been reset.
		FilterGridProducts();
	}
}
