/*
 * Manages the product selector's filter and favorites state. Favorite product names are kept as a
 * string array in a current-user registry value, which LoadFavorites reads, AddFavorite and
 * RemoveFavorite rewrite whole, and MarkFavorites copies onto each product's IsFavorite flag.
 * PopulateFilterLists rebuilds the lookup lists from the grid's products and binds them to their
 * editors, and ResetFilters then selects the first entry of each list, so the lists must be filled
 * first. LoadProductsFromFolder reads an offline config and product catalog and pairs each local
 * product with the online product of the same Name for update checks. The remaining handlers relay
 * settings, unit and temperature-range events to refresh and filter methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Services;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.Controls;
using TelnoBex.Services;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraLayout;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace PelteDex
{
	public partial class frmProductSelector : RibbonForm
	{
		private void OnGroupBoxButtonClick2(object a, BaseButtonEventArgs b)
		{
			GroupBoxButton groupBoxButton = b.Button as GroupBoxButton;
			// Only the "feet" tag is handled, as in OnGroupBoxButtonClick; the caption then offers the other unit.
			if (groupBoxButton.Tag.ToString() == "feet")
			{
				metricDisplay = true;
				groupBoxButton.Caption = "Imperial";
				LayoutControlGroup layoutControlGroup = a as LayoutControlGroup;
				((LayoutControl)((BaseLayoutItem)layoutControlGroup).Owner).LayoutChanged();
				UpdateTemperatureRange();
			}
		}

		private void OnIdleUpdate(object a, EventArgs b)
		{
		}

		private void OnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			SetUnitDisplayText(e);
			// SetUnitDisplayText runs first, so for a "°F" cell the formatted text already exists
			// and is copied into the temperature entry of the system lookup. Only the first
			// TEMPERATURE_MEASUREMENT entry changes, and nothing happens unless the data source is
			// a BindingList<DisplayUnits>.
			if ((object)CommandData != null && (object)e.Value != null && e.Value.ToString() == "°F")
			{
				DisplayUnits displayUnits = (((RepositoryItemLookUpEditBase)systemEdit.Properties).DataSource as BindingList<DisplayUnits>)?.Where((DisplayUnits a) => a.DisbpayUnitType == DisplayUnits.DisplayUnitType.TEMPERATURE_MEASUREMENT).FirstOrDefault();
				if (displayUnits != null)
				{
					displayUnits.DisplayName = e.DisplayText.ToString();
				}
			}
		}

		private void LoadProductsFromFolder(string pathToStorage)
		{
			if (!pathToStorage.EndsWith("\\"))
			{
				pathToStorage += "\\";
			}
			// The product file is read and paired only when the config file loads; otherwise
			// localProducts keeps whatever value it already had for the grid binding and the event
			// hookup below.
			if (API.LoadConfigJSON(out var Offline_Config, pathToStorage + "\\" + Properties.Settings.Default.ConfigFile))
			{
				OfflineConfig = Offline_Config;
				localProducts = API.LoadJson(OfflineConfig, pathToStorage + "\\" + Properties.Settings.Default.ProductsFile, pathToStorage);
				// First pass: each local product gets the config and an image path under the
				// shared images folder. It is matched by Name to an online product, or null when
				// Products is null or has no match. Its family file is expected at
				// <folder>\<ProductSystem>\<Filename>\<Filename>.rfa.
				foreach (ProductNew item2 in localProducts)
				{
					item2.Config = OfflineConfig;
					string familyPath = $"{pathToStorage}\\{item2.ProductSystem}\\{item2.Files.Filename}\\{item2.Files.Filename}.rfa";
					item2.ImageToShow = Path.Combine(Settings.SharedImagesFolder, item2.Image);
					BindingList<ProductNew> products = Products;
					ProductNew item = ((products != null) ? products.Where((ProductNew x) => x.Name == item2.Name).FirstOrDefault() : null);
					MarkUpdateAvailable(item, familyPath, item2);
				}
				// Second pass goes the other way: the online product comes first and the local
				// match second. Files may be null here, and ImageToShow is left alone when Image
				// is empty.
				foreach (ProductNew product in Products)
				{
					product.Config = OfflineConfig;
					string familyPath = $"{pathToStorage}\\{product.ProductSystem}\\{product.Files?.Filename}\\{product.Files?.Filename}.rfa";
					if (!string.IsNullOrEmpty(product.Image))
					{
						product.ImageToShow = Path.Combine(Settings.SharedImagesFolder, product.Image);
					}
					ProductNew item3 = localProducts.Where((ProductNew x) => x.Name == product.Name).FirstOrDefault();
					MarkUpdateAvailable(product, familyPath, item3);
				}
			}
			if (Settings.OfflineMode)
			{
				// In offline mode the grid binds straight to the local list, and ForceInitialize
				// builds its views at once so the count and refresh below see the new data.
				productGrid.DataSource = localProducts;
				productGrid.ForceInitialize();
			}
			localProducts.ListChanged += OfflineProducts_ListChanged;
			UpdateProductCount();
			RefreshProductList();
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// The cast assumes the thrown object is an Exception. Only the message is written to
			// the console and the log, with no stack trace.
			Exception obj = (Exception)e.ExceptionObject;
			Console.WriteLine("MyHandler caught : " + obj.Message);
			ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			logger.Error(obj.Message ?? string.Empty);
		}

		private void OnSettingsLoadRequested(object a, EventArgs b)
		{
			// Settings events are only relayed: a load request triggers a toolbar refresh, a
			// finished load a system refresh, and a project save a settings refresh.
			OnToolbarRefresh(a, b);
		}

		private void OnSettingsLoaded(object a, EventArgs b)
		{
			OnSystemRefresh(a, b);
		}

		private void OnProjectSettingsSaved(object a, ProjectSettingsSavedEventArgs b)
		{
			OnSettingsRefresh(a, b);
		}

		private void OnSettingsChanged2(object a, SettingsChangedEventArgs b)
		{
			try
			{
				// Only the metric-temperature switch is acted on. Its NewValue is cast to bool,
				// and any exception, including a failed cast, is swallowed.
				switch (b.PropertyName)
				{
				case "EnableMetricForTemperatureUnits":
					SetControlsVisible((bool)b.NewValue);
					break;
				}
			}
			catch (Exception)
			{
			}
		}

		private void OnTemperatureRangeChanged(object a, EventArgs b)
		{
			// The spin editors follow the track bar before filtering, so the filter and both
			// editors show the same bounds.
			minSpin.Value = (decimal)temperatureRange.Value.Minimum;
			maxSpin.Value = (decimal)temperatureRange.Value.Maximum;
			ApplyTemperatureFilter();
		}

		private List<string> LoadFavorites()
		{
			List<string> list = new List<string>();
			using RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(Global.registryPath);
			if (registryKey != null)
			{
				// Returns an empty list when the key is missing or the value is absent or not a
				// string array.
				if (registryKey.GetValue("favoriteProducts") is string[] collection)
				{
					list.AddRange(collection);
				}
			}
			return list;
		}

		private void MarkFavorites(BindingList<ProductNew> products)
		{
			List<string> favs = LoadFavorites();
			// Names containing "(family only)", in any case, are skipped and keep their current
			// flag. A null list marks nothing, and matching is by exact name.
			foreach (ProductNew item in products?.Where((ProductNew a) => !a.Name.ToLower().Contains("(family only)")).ToList() ?? new List<ProductNew>())
			{
				item.IsFavorite = favs.Contains(item.Name);
			}
		}

		private void PopulateFilterLists()
		{
			BindingList<ProductNew> bindingList = GetGridProducts();
			if (bindingList != null)
			{
				typeList.Clear();
				seriesList.Clear();
				environmentsList.Clear();
				panoramicsList.Clear();
				analyticsComputeCapabilitiesList.Clear();
				resolutionsList.Clear();
				officialTypeList.Clear();
				// Each list is sorted before "All" is put at index 0, so "All" always comes first.
				// ResetFilters relies on this through First().
				List<string> list2 = bindingList.Select((ProductNew a) => a.Series).Distinct().ToList();
				list2.Sort();
				List<string> list4 = bindingList.Select((ProductNew a) => a.Category).Distinct().ToList();
				list4.Sort();
				List<string> list5 = bindingList.Select((ProductNew a) => a.PanCameraType).Distinct().ToList();
				list5.Sort();
				List<string> list6 = bindingList.Where((ProductNew a) => a.OfficialCategories != null).SelectMany((ProductNew a) => a.OfficialCategories).Distinct()
					.ToList();
				list6.Sort();
				List<string> list3 = bindingList.Where((ProductNew a) => a.AnalyticsComputeCapabilities != null).SelectMany((ProductNew a) => a.AnalyticsComputeCapabilities).Distinct()
					.ToList();
				list3.Sort();
				// Resolutions are not sorted alphabetically. They are ordered by each product's
				// first MaxVideoResolutions entry and then reduced to distinct MaxResolution
				// strings.
				List<string> list8 = bindingList.OrderBy((ProductNew a) => a.MaxVideoResolutions?.FirstOrDefault()).Select((ProductNew a) => a.MaxResolution).Distinct()
					.ToList();
				list2.Insert(0, "All");
				list4.Insert(0, "All");
				list6.Insert(0, "All");
				list5.Insert(0, "All");
				// "FAMILY ONLY" is pinned at index 1, just after "All", ahead of the sorted camera
				// types.
				list5.Insert(1, "FAMILY ONLY");
				list3.Insert(0, "All");
				list8.Insert(0, "All");
				foreach (string item2 in list6)
				{
					if (!string.IsNullOrEmpty(item2))
					{
						officialTypeList.Add(new Types
						{
							value = item2
						});
					}
				}
				// Categories and series are added even when empty, unlike the other lists.
				// typeList is filled, but typeEdit is bound to officialTypeList.
				foreach (string item3 in list4)
				{
					typeList.Add(new Types
					{
						value = item3
					});
				}
				foreach (string item4 in list2)
				{
					seriesList.Add(new Series
					{
						value = item4
					});
				}
				foreach (string item6 in list5)
				{
					if (!string.IsNullOrEmpty(item6))
					{
						panoramicsList.Add(new Panoramics
						{
							value = item6
						});
					}
				}
				foreach (string item7 in list3)
				{
					if (!string.IsNullOrEmpty(item7))
					{
						analyticsComputeCapabilitiesList.Add(new GenericItem
						{
							value = item7
						});
					}
				}
				RemoveUnusedResolutions(ref list8);
				foreach (string item8 in list8)
				{
					if (!string.IsNullOrEmpty(item8))
					{
						resolutionsList.Add(new GenericItem
						{
							value = item8
						});
					}
				}
				((RepositoryItemLookUpEditBase)typeEdit.Properties).DataSource = officialTypeList;
				((RepositoryItemLookUpEditBase)seriesEdit.Properties).DataSource = seriesList;
				((RepositoryItemLookUpEditBase)panoramicsEdit.Properties).DataSource = panoramicsList;
				((RepositoryItemLookUpEditBase)analyticsEdit.Properties).DataSource = analyticsComputeCapabilitiesList;
				((RepositoryItemLookUpEditBase)resolutionEdit.Properties).DataSource = resolutionsList;
			}
		}

		private bool UrlExists(string url)
		{
			try
			{
				// A HEAD request fetches only the headers. GetResponse throws on error statuses,
				// bad URLs and network failures, and all of these return false, so true means
				// exactly status 200.
				HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
				httpWebRequest.Method = "HEAD";
				HttpWebResponse obj = httpWebRequest.GetResponse() as HttpWebResponse;
				bool isOk = obj.StatusCode == HttpStatusCode.OK;
				obj.Close();
				return isOk;
			}
			catch
			{
				return false;
			}
		}

		private void RemoveFavorite(ProductNew product)
		{
			List<string> list = LoadFavorites();
			// List.Remove drops only the first matching name. The whole array is then rewritten,
			// and CreateSubKey creates the key if it is missing.
			list.Remove(product.Name);
			using RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(Global.registryPath);
			registryKey.SetValue("favoriteProducts", list.ToArray());
		}

		private void RemoveProductsById(BindingList<ProductNew> list, long id)
		{
			// The matches are copied out first so the BindingList is not changed while it is being
			// enumerated. Each Remove raises its own ListChanged event.
			IReadOnlyList<ProductNew> readOnlyList = (from i in list
				where i.Id == id
				select i).ToList();
			foreach (ProductNew item in readOnlyList)
			{
				list.Remove(item);
			}
		}

		private void ResetFilters()
		{
			productSearch.ClearFilter();
			if (PreselectedProduct != null)
			{
				// A preselected product picks its matching type if one exists; otherwise the first
				// entry, "All", is used. Every First() call here throws if its list is empty.
				Types types = officialTypeList.Where(IsPreselectedType).FirstOrDefault();
				if (types != null)
				{
					((BaseEdit)typeEdit).EditValue = types;
				}
				else
				{
					((BaseEdit)typeEdit).EditValue = officialTypeList.First();
				}
			}
			else
			{
				((BaseEdit)typeEdit).EditValue = officialTypeList.First();
			}
			((BaseEdit)panoramicsEdit).EditValue = panoramicsList.First();
			((BaseEdit)analyticsEdit).EditValue = analyticsComputeCapabilitiesList.First();
			((BaseEdit)resolutionEdit).EditValue = resolutionsList.First();
			((BaseEdit)stringLookUpOne).EditValue = stringOptionsOne.First();
			((BaseEdit)stringLookUpTwo).EditValue = stringOptionsTwo.First();
			((BaseEdit)stringLookUpThree).EditValue = stringOptionsThree.First();
			filterCheck9.Checked = false;
			filterCheck1.Checked = false;
			filterCheck4.Checked = false;
			filterCheck5.Checked = false;
			filterCheck6.Checked = false;
			filterCheck7.Checked = false;
			filterCheck8.Checked = false;
			((BaseEdit)systemEdit).EditValue = Settings.DefaultSystem;
			filterCheck.Checked = false;
			filterCheck3.Checked = false;
			filterCheck11.Checked = false;
			filterCheck10.Checked = false;
			filterCheck12.Checked = false;
			filterCheck13.Checked = false;
			int maxTemperature = 0;
			int minTemperature = 0;
			// The slider spans the widest temperatures across all products. For example, ranges
			// -20..50 and -40..60 give -40..60, and an empty Products gives 0..0.
			if (Products.Count > 0)
			{
				maxTemperature = Products.Max((ProductNew a) => a.Properties.DisplayTemperatureMax);
				minTemperature = Products.Min((ProductNew a) => a.Properties.DisplayTemperatureMin);
			}
			temperatureRange.Value = new TrackBarRange(minTemperature, maxTemperature);
			UpdateTemperatureRange();
		}

		private void OnSearchCleared(object a, EventArgs b)
		{
		}

		private void AddFavorite(ProductNew product)
		{
			List<string> list = LoadFavorites();
			// No duplicate check is done, so a name added twice is stored twice. A string array is
			// saved as a multi-string registry value.
			list.Add(product.Name);
			using RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(Global.registryPath);
			registryKey.SetValue("favoriteProducts", list.ToArray());
		}

		private void OnRefreshTick(object a, EventArgs b)
		{
		}
	}
}
