/*
 * Supplies the product selector form with small nested helpers: accessors over ProductNew used for
 * filtering, grouping and selection; holder classes that carry captured state into callbacks; type
 * converters that turn a string into a Series or Environments instance drawn from the form's
 * shared lists; and a FilterSettings object exposing series, environment and type choices through
 * converters. RefreshSelectionImages runs one worker per product group and clears cached row
 * images when that worker reports true. FileCopyHandler completes an asynchronous operation by
 * copying the source file over the destination and then deleting the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;

namespace PelteDex;

public partial class frmProductSelector : RibbonForm
{
	private sealed partial class ProductSelectorHelpers
	{
		internal bool GetSelectedState(ProductNew s)
		{
			return s.Selected;
		}

		/// <summary>
		/// Products sharing both Name and ProductSystem land in one group, so equal names on
		/// different systems stay apart; GetFirstProduct then takes that group's first element,
		/// which a grouping always has.
		/// </summary>
		internal NameSystemKey<string, string> GetGroupKey(ProductNew s)
		{
			return new NameSystemKey<string, string>(s.Name, s.ProductSystem);
		}

		internal ProductNew GetFirstProduct(IGrouping<NameSystemKey<string, string>, ProductNew> s)
		{
			return s.First();
		}

		internal bool GetSelectedFlag(ProductNew s)
		{
			return s.Selected;
		}

		internal long GetProductId(ProductNew s)
		{
			return s.Id;
		}

		internal bool HasCameraType(TelnoBex.Classes.Properties pp)
		{
			return !string.IsNullOrEmpty(pp.panCameraType);
		}

		internal string GetCameraType(TelnoBex.Classes.Properties pp)
		{
			return pp.panCameraType;
		}

		internal bool IsDefaultUnits(DisplayUnits x)
		{
			// Compares the units value with a string fetched from StringLookup; only an exact,
			// case-sensitive match counts.
			return x.Value == StringLookup.GetString(-242995530);
		}

		internal string GetSeries(ProductNew p)
		{
			return p.Series;
		}

		internal string GetCameraTypeOf(ProductNew p)
		{
			return p.Properties?.panCameraType;
		}

		/// <summary>
		/// False when the product, its Properties or the category list is null;
		/// GetOfficialCategories returns null in exactly those cases.
		/// </summary>
		internal bool HasOfficialCategories(ProductNew p)
		{
			return ((p != null) ? p.Properties?.OfficialCategories : null) != null;
		}

		internal IEnumerable<string> GetOfficialCategories(ProductNew p)
		{
			return p?.Properties?.OfficialCategories;
		}

		internal bool HasAnalyticsCapability(ProductNew p)
		{
			return ((p != null) ? p.Properties?.AnalyticsComputeCapability : null) != null;
		}

		internal IEnumerable<string> GetAnalyticsCapability(ProductNew p)
		{
			return p?.Properties?.AnalyticsComputeCapability;
		}

		internal string GetMaxResolution(ProductNew p)
		{
			// Null-safe on Properties, unlike the temperature readers below, which throw when
			// Properties is null.
			return p.Properties?.MaxResolution;
		}

		internal int GetDisplayTemperatureMax(ProductNew c)
		{
			return c.Properties.DisplayTemperatureMax;
		}

		internal bool GetState(ProductNew s)
		{
			return s.State;
		}

		internal bool GetIsSelected(ProductNew pro)
		{
			return pro.Selected;
		}

		internal int ReadDisplayTemperatureMax(ProductNew c)
		{
			return c.Properties.DisplayTemperatureMax;
		}

		internal bool CheckSelected(ProductNew pro)
		{
			return pro.Selected;
		}

		internal bool Deselect(ProductNew s)
		{
			// Always returns true after clearing the flag, so it can serve as a predicate that
			// clears every item it visits.
			s.Selected = false;
			return true;
		}

		internal void RefreshSelectionImages(IEnumerable<IGrouping<string, ProductNew>> products, WinExplorerView gridView1)
		{
			try
			{
				GridControl gridControl = gridView1.GridControl;
				// Does nothing unless the grid is bound to a BindingList of products, since row
				// handles are derived from indexes in that list.
				if (!(gridControl.DataSource is BindingList<ProductNew> bindingList))
				{
					return;
				}
				foreach (IGrouping<string, ProductNew> product in products)
				{
					GroupWorker groupWorker = new GroupWorker();
					groupWorker.dzu = product;
					Task<bool> task = Task.Run((Func<Task<bool>>)groupWorker.dzv);
					// Reading Result blocks the calling thread until the worker's task ends; a
					// faulted task throws here, and the catch below then abandons all remaining
					// groups.
					bool result = task.Result;
					if (!task.IsCompleted)
					{
						continue;
					}
					if (!result)
					{
						continue;
					}
					foreach (ProductNew item in groupWorker.dzu)
					{
						// Translates the item's position in the bound list into a view row handle
						// so that row's cached async image is dropped.
						int rowHandle = gridView1.GetRowHandle(bindingList.IndexOf(item));
						gridView1.ClearAsyncImageLoadCache(rowHandle);
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}

	private sealed class ProductFilterPair
	{
		public GenericItem Item;

		public Types Types2;
	}

	private sealed class ExplorerViewHolder
	{
		public WinExplorerView ExplorerView;
	}

	private sealed class ProductListHolder
	{
		public BindingList<ProductNew> ProductsList;

		public ExplorerViewHolder ViewHolder;
	}

	private sealed class ErrorDisplayHandler
	{
		public WaitForm1 WaitDialog;

		public ErrorDetails Details;

		internal void ShowError()
		{
			// Shows only the exception message, parented to the wait dialog.
			DialogResult dialogResult = XtraMessageBox.Show(WaitDialog, Details.Error.Message);
		}
	}

	private sealed class FileCopyHandler
	{
		public string sourcePath;

		public string destinationPath;

		internal void OnCopyCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// On failure only the source file is removed and the destination is left as it was; a
			// failed delete is ignored.
			if (e.Error != null)
			{
				try
				{
					File.Delete(sourcePath);
					return;
				}
				catch (Exception)
				{
					return;
				}
			}
			try
			{
				string sourceFileName = sourcePath;
				string destFileName = destinationPath;
				// Overwrites any existing destination, and the source is deleted only after the
				// copy succeeds; any exception leaves both files as they are.
				File.Copy(sourceFileName, destFileName, overwrite: true);
				File.Delete(sourcePath);
			}
			catch (Exception)
			{
			}
		}
	}

	private sealed class SeriesConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext? context, Type? sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
		{
			// Returns the first entry of the form's seriesList whose value equals the text, so
			// duplicates resolve to the earliest; unmatched text, for example a value absent from
			// the list, yields a new Series that is not added to the list.
			if (value is string)
			{
				foreach (Series series in seriesList)
				{
					if (series.value == (string)value)
					{
						return series;
					}
				}
			}
			return new Series
			{
				value = (string)value
			};
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
		{
			// The dropdown offers the shared seriesList itself, so changes to that list show up
			// the next time values are requested.
			return new StandardValuesCollection((ICollection)seriesList);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
		{
			return true;
		}
	}

	private sealed class GridRefresher
	{
		public GridControl Grid;

		public frmProductSelector Owner;

		internal void RefreshView()
		{
			Grid.RefreshDataSource();
			// Rebinds the grid first, then refreshes the owner's cfq.
			Owner.cfq.RefreshData();
		}
	}

	private sealed class ProductNameMatcher
	{
		public ProductNew TargetProduct;

		internal bool MatchesNameAndSystem(ProductNew product)
		{
			// Both Name and ProductSystem must be equal; a matching name alone is not enough.
			if (product.Name == TargetProduct.Name)
			{
				return TargetProduct.ProductSystem == product.ProductSystem;
			}
			return false;
		}
	}

	private sealed class ProductIdMatcher
	{
		public ProductNew TargetProduct;

		internal bool MatchesId(ProductNew pro)
		{
			return pro.Id == TargetProduct.Id;
		}
	}

	private sealed class EnvironmentsConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext? context, Type? sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
		{
			if (value is string)
			{
				// Same lookup rule as SeriesConverter, applied to the form's environmentsList.
				foreach (Environments environments in environmentsList)
				{
					if (environments.value == (string)value)
					{
						return environments;
					}
				}
			}
			return new Environments
			{
				value = (string)value
			};
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
		{
			return new StandardValuesCollection((ICollection)environmentsList);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
		{
			return true;
		}
	}

	private sealed class CustomDrawRelay
	{
		public frmProductSelector Owner;

		public WinExplorerViewCustomDrawItemEventArgs DrawArgs;

		internal void InvokeCustomDraw()
		{
			// Replays the captured draw arguments through the owner's dvi.
			Owner.dvi(DrawArgs);
		}
	}

	/// <summary>
	/// Each backing field starts as a fresh instance, so the properties return non-null until a
	/// caller assigns null; each property names the converter a property grid uses to parse typed
	/// text.
	/// </summary>
	public class FilterSettings
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Environments environments = new Environments();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Series series = new Series();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Types types = new Types();

		[DefaultValue("")]
		[TypeConverter(typeof(SeriesConverter))]
		public Series Series
		{
			get
			{
				return series;
			}
			set
			{
				series = value;
			}
		}

		[DefaultValue("")]
		[TypeConverter(typeof(EnvironmentsConverter))]
		public Environments Environments
		{
			get
			{
				return environments;
			}
			set
			{
				environments = value;
			}
		}

		[DefaultValue("")]
		[TypeConverter(typeof(TypesConverter))]
		public Types Types
		{
			get
			{
				return types;
			}
			set
			{
				types = value;
			}
		}
	}

	/// <summary>
	/// Carries an exception into ErrorDisplayHandler, which reads only its Message.
	/// </summary>
	private sealed class ErrorDetails
	{
		public Exception Error;
	}
}
