/*
 * Matches catalog products to the form's current system by comparing each product's lower-cased
 * ProductSystem with SettingsForm._logName, then turns the saved settings items into display items
 * that carry their matched product, a model availability and a lens flag. LoadSettingsItems reads
 * ProductsById, so BuildProductLookup is expected to have run first. LoadExistingCameras
 * separately collects family instances from the open Revit document into a static binding list.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.Models;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.PridaDor.Helpers.Product;
using PelteDex.PridaDor.Resources;
using PelteDex.Classes.RevitExtensions;
using PelteDex.UserControls;
using DevExpress.XtraBars.Ribbon;
using System.ComponentModel;
using BuiltInCategory = Autodesk.Revit.DB.BuiltInCategory;
using Element = Autodesk.Revit.DB.Element;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using ProductNew = TelnoBex.Classes.ProductNew;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public partial class SiteDesignerSettingsForm : RibbonForm
{
	private sealed partial class ProductFilterScope
	{
		internal void BuildProductLookup()
		{
			var q = (from a in SiteDesignerSettingsForm._allProducts
				where a.ProductSystem?.ToLower() == SettingsForm._logName
				select a).ToList();
			int c = SiteDesignerSettingsForm._allProducts.Count(a => a.ProductSystem?.ToLower() == SettingsForm._logName);
			int num = q.Count;
			// ToDictionary throws if two products in the selected system share an Id. A product
			// with a null ProductSystem compares as null and only matches when _logName is also
			// null.
			ProductsById = q.ToDictionary((ProductNew a) => a.Id);
		}

		internal bool IsInSelectedSystem(ProductNew a)
		{
			return a.ProductSystem?.ToLower() == SettingsForm._logName;
		}

		internal void LoadSettingsItems()
		{
			if (SettingsForm.settings != null)
			{
				SettingsForm.settings.Settings.items.All.Count();
				// Availability is checked against _products, but the product lookup comes from
				// _allProducts. An item can therefore get a matched product and still be marked
				// ComingSoon.
				HashSet<long> rg = new HashSet<long>((from a in SiteDesignerSettingsForm._products
					where a.ProductSystem?.ToLower() == SettingsForm._logName
					select a).Select((ProductNew a) => a.Id));
				new HashSet<long>(SiteDesignerSettingsForm._allProducts.Where(SystemOfAllPredicate ??= IsInSystemOfAll).Select((ProductNew a) => a.Id));
				foreach (SettingsItem x in SettingsForm.settings.Settings.items.All)
				{
					ProductNew value = null;
					if (x.piaId.HasValue)
					{
						Dictionary<long, ProductNew> doc = ProductsById;
						long? piaId2 = x.piaId;
						// If the id is not in the lookup, value stays null, and the item is built
						// without a product.
						doc.TryGetValue(piaId2.Value, out value);
					}
					SiteDesignerSettingsItem siteDesignerSettingsItem = new SiteDesignerSettingsItem(x, value);
					// An item with no piaId is Unknown. One whose id is among the system's
					// _products is Available. Any other id is ComingSoon.
					if (!x.piaId.HasValue)
					{
						siteDesignerSettingsItem.ModelAvailability = ModelAvailability.Unknown;
					}
					else if (rg.Contains(x.piaId.Value))
					{
						siteDesignerSettingsItem.ModelAvailability = ModelAvailability.Available;
					}
					else
					{
						siteDesignerSettingsItem.ModelAvailability = ModelAvailability.ComingSoon;
					}
					// The lens check only runs for cameras that have at least one lens and their
					// own piaId, because the cache is keyed by that piaId.
					if (x is Camera camera && camera.lenses != null && camera.lenses.Count > 0 && x.piaId.HasValue)
					{
						long? piaId2 = x.piaId;
						Dictionary<int, long> dictionary = SDCache.GetEntryData(piaId2.Value);
						SettingsForm.logger.Debug($"Debug: Settings {x.name} (piaId: {x.piaId}) has {camera.lenses.Count} lenses. Cache: {dictionary?.Count.ToString() ?? "null"}");
						if (dictionary != null)
						{
							// Only the cache's values are compared, not its keys. For example,
							// cache values {10, 11} and lens ids 10 and 12 give true, because 12
							// is missing.
							HashSet<long> available = new HashSet<long>(dictionary.Values);
							siteDesignerSettingsItem.HasUnavailableLens = camera.lenses.Where((Lens a) => a.piaId.HasValue).Any((Lens a) => !available.Contains(a.piaId.Value));
						}
						else
						{
							foreach (Lens item in camera.lenses.Where((Lens a) => a.piaId.HasValue))
							{
								SettingsForm.logger.Debug($"Debug: Lens piaId: {item.piaId.Value}, name: {item.name}");
							}
							// Without cache data, any lens that has a piaId counts as unavailable.
							// Lenses with no piaId never set the flag.
							siteDesignerSettingsItem.HasUnavailableLens = camera.lenses.Any((Lens a) => a.piaId.HasValue);
						}
						if (siteDesignerSettingsItem.HasUnavailableLens)
						{
							SettingsForm.logger.Debug("Debug: Camera " + x.name + " has unavailable lens");
						}
					}
					SettingsForm.settingsItems.Add(siteDesignerSettingsItem);
				}
			}
		}

		internal bool IsInSystemOfProducts(ProductNew a)
		{
			return a.ProductSystem?.ToLower() == SettingsForm._logName;
		}

		internal bool IsInSystemOfAll(ProductNew a)
		{
			return a.ProductSystem?.ToLower() == SettingsForm._logName;
		}

		internal void RefreshView()
		{
			// Delegates to the outer form, which rebuilds its product data.
			SettingsForm.PrepareProductData();
		}

		internal void LoadExistingCameras()
		{
			List<BuiltInCategory> list = new List<BuiltInCategory>();
			list.Add(BuiltInCategory.OST_SecurityDevices);
			list.Add(BuiltInCategory.OST_ElectricalEquipment);
			// Only FamilyInstance elements from the security-device and electrical-equipment
			// categories are kept.
			List<Element> list2 = (from a in SettingsForm.uiDocument.Document.GetElements(list, true)
				where a is FamilyInstance
				select a).ToList();
			// Replaces the shared static list with a new BindingList rather than adding to the old
			// one.
			SiteDesignerSettingsForm._existingCameras = new BindingList<Element>(list2);
		}
	}
}
