/*
 * Lets the user choose a local folder, saves it in Settings and shows it in folderEdit from the
 * right thread. It refreshes the product grid, fills in missing product configs from
 * OfflineConfig, and passes the products, grouped by image, to DownloadProductGroups. Two
 * converters turn strings into entries of the shared Environments or Types lists for property
 * editors. Small predicates match products by series and wait forms by their owner.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Linq.Expressions;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.StyleFormatConditions;
using TelnoBex;

namespace PelteDex

{
	public partial class frmProductSelector : RibbonForm
	{
		private void PickLocalFolder()
		{
			folderDialog = new FolderBrowserDialog();
			folderDialog.SelectedPath = Settings.LocalFolder;
			folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
			folderDialog.ShowNewFolderButton = true;
			// On Cancel, Settings.LocalFolder and the editor stay unchanged. Any other result
			// saves the chosen path.
			var num = folderDialog.ShowDialog() == DialogResult.Cancel;
			if (num)
			{
			}
			else
			{
				Settings.LocalFolder = folderDialog.SelectedPath;
				var invokeRequired = folderEdit.InvokeRequired;
				if (invokeRequired)
				{
					// BeginInvoke queues RefreshFolderEdit on the editor's thread, so the
					// assignment happens later rather than before this method returns.
					MethodInvoker method = RefreshFolderEdit;
					folderEdit.BeginInvoke(method);
				}
				else
				{
					folderEdit.EditValue = Settings.LocalFolder;
				}
			}
		}

		private void RefreshFolderEdit()
		{
			folderEdit.EditValue = Settings.LocalFolder;
		}

		private bool MatchesPreselectedSeries(ProductNew bl)
		{
			return bl.Series == PreselectedProduct.Series;
		}

		private bool IsOwnedByThisForm(WaitForm1 x)
		{
			// A wait form matches only if it is top-level and its ParentForm is this form.
			var result = x.TopLevel && x.Properties.ParentForm == this;
			return result;
		}

		private Task<bool> LoadProductsAsync()
		{
			return CheckProductsAsync(this, productGrid);
		}

		/// <summary>
		/// The body never awaits, so it runs synchronously on the caller's thread and returns a
		/// task that has already finished.
		/// </summary>
		private static async Task<bool> CheckProductsAsync(frmProductSelector owner, GridControl grid)
		{
			try
			{
				if (grid.InvokeRequired)
				{
					// Invoke blocks until the grid and ctx have refreshed on the UI thread, so
					// both are current before the loop runs.
					grid.Invoke(new MethodInvoker(() =>
					{
						grid.RefreshDataSource();
						owner.ctx.RefreshData();
					}));
				}
				else
				{
					grid.RefreshDataSource();
					owner.ctx.RefreshData();
				}

				// GroupBy is deferred, so the grouping by Image happens when DownloadProductGroups
				// enumerates it, after the loop below.
				var groups = Products.GroupBy(p => p.Image);
				foreach (var product in Products)
				{
					// csz is checked before each product. Once it is set, the method returns false
					// without downloading and leaves ctl as it is.
					if (owner.csz)
					{
						return false;
					}
					// A product gets OfflineConfig only if it has no config and an offline config
					// exists; existing configs are kept.
					if (product.Config == null & OfflineConfig != null)
					{
						product.Config = OfflineConfig;
					}
				}

				DownloadProductGroups(groups, owner.ctx);
				// ctl is cleared only on this success path; any exception returns false instead.
				ctl = false;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A string is matched against environmentsList by exact ordinal value, and the first match
		/// is returned. If nothing matches, a new Environments holding that string is returned.
		/// Listing standard values offers the list as choices without restricting input.
		/// </summary>
		private sealed class EnvironmentsConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
				{
					foreach (Environments environment in environmentsList)
					{
						if (environment.value == (string)value)
						{
							return environment;
						}
					}
				}
				// A null value also reaches here and yields an entry whose value is null.
				return new Environments { value = (string)value };
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return new StandardValuesCollection(environmentsList);
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
		}

		/// <summary>
		/// Works like EnvironmentsConverter, but matches and lists entries from typeList.
		/// </summary>
		private sealed class TypesConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
				{
					foreach (Types type in typeList)
					{
						if (type.value == (string)value)
						{
							return type;
						}
					}
				}
				return new Types { value = (string)value };
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return new StandardValuesCollection(typeList);
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
		}
	}
}
