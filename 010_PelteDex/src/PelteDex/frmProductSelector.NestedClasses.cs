/*
 * Holds the product selector form's nested helper classes. Several are small holders whose methods
 * act as predicates, matching products by name and system or by a favourites list. SeriesConverter
 * and FilterSettings let a property grid edit the filter choices as strings with drop-down lists.
 * DownloadStateMachine builds a local target path for a remote file and downloads it by one of
 * three routes, finishing with a bool. DownloadState moves a finished temp download into place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;


namespace PelteDex
{
	public partial class frmProductSelector : RibbonForm
	{
		private sealed partial class ProductHolder
		{
			/// <summary>
			/// Matches on both Name and ProductSystem with case-sensitive string equality, unlike
			/// UnitFilter, which ignores case.
			/// </summary>
			internal bool IsSameProduct(ProductNew product)
			{
				return product.Name == Product.Name && product.ProductSystem == Product.ProductSystem;
			}

			/// <summary>
			/// Applies exactly the same test as IsSameProduct.
			/// </summary>
			internal bool IsSameProductCopy(ProductNew product)
			{
				return product.Name == Product.Name && product.ProductSystem == Product.ProductSystem;
			}
		}

		private sealed class SeriesConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				bool flag = sourceType == typeof(string);
				bool result;
				if (flag)
				{
					result = true;
				}
				else
				{
					result = base.CanConvertFrom(context, sourceType);
				}
				return result;
			}

			/// <summary>
			/// Returns the first entry in the outer seriesList whose value equals the string, so
			/// the grid keeps the shared instance. A string with no match, or null, gives a new
			/// Series holding that value.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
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

			/// <summary>
			/// The drop-down offers the entries of seriesList. GetStandardValuesExclusive is not
			/// overridden, so typed values outside the list are still accepted.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				TypeConverter.StandardValuesCollection result = new TypeConverter.StandardValuesCollection(seriesList);
				return result;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
		}

		private sealed class FavoriteFilter
		{
			public List<string> AllowedNames;

			public Func<ProductNew, bool> ProductPredicate;

			/// <summary>
			/// Exact, case-sensitive lookup of the product name in AllowedNames. AllowedNames must
			/// be set first.
			/// </summary>
			internal bool ContainsName(ProductNew product)
			{
				return AllowedNames.Contains(product.Name);
			}
		}

		private sealed class ErrorContext
		{
			public WaitForm1 WaitForm;

			public ExceptionHolder ErrorInfo;

			internal void ShowError()
			{
				// The message box is owned by the wait form. ErrorInfo and its Error must be
				// non-null here.
				XtraMessageBox.Show(WaitForm, ErrorInfo.Error.Message);
			}
		}

		/// <summary>
		/// Drives an async download that yields a bool. State is 0 while waiting to resume after an
		/// await, -1 while running, and -2 once a result or exception is set.
		/// </summary>
		private sealed class DownloadStateMachine : IAsyncStateMachine
		{
			public int State;

			public AsyncTaskMethodBuilder<bool> Builder;

			public string RemoteName;

			public string LocalFolder;

			public bool IsLegacy;

			private Uri DownloadUri;

			private string LocalPath;

			private string TempPath;

			private string FileNameOnly;

			private string DirectoryPath;

			private bool Result;

			private Exception LastError;

			private TaskAwaiter<bool> Awaiter;

			void IAsyncStateMachine.MoveNext()
			{
				bool result;
				try
				{
					try
					{
						TaskAwaiter<bool> awaiter;
						// State 0 means this call resumes after the awaited download, so only its
						// result is collected.
						if (State == 0)
						{
							awaiter = Awaiter;
							Awaiter = default(TaskAwaiter<bool>);
							State = -1;
							Result = awaiter.GetResult();
							result = Result;
						}
						else
						{
							// The folder must end with the separator string before anything is
							// concatenated onto it.
							if (!LocalFolder.EndsWith(StringTable.qq(1896784474)))
							{
								LocalFolder = LocalFolder + StringTable.qq(1896784474);
							}
							DownloadUri = new Uri(StringTable.qq(1896754297) + RemoteName);
							LocalPath = StringTable.qq(1896754276);
							// GetTempFileName already returns a rooted path to a new empty file,
							// and Combine keeps a rooted second argument. TempPath is therefore
							// that file.
							TempPath = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
							// Slashes in the relative part are turned into backslashes; a second
							// replacement then normalises the joined path.
							LocalPath = LocalPath.Replace('/', '\\');
							LocalPath = LocalFolder + LocalPath + StringTable.qq(1896784474) + RemoteName;
							LocalPath = LocalPath.Replace(StringTable.qq(1896754605), StringTable.qq(1896784474));
							FileNameOnly = Path.GetFileName(LocalPath);
							DirectoryPath = Path.GetDirectoryName(LocalPath);
							// The target folder is created first, so every download route can
							// write into it.
							if (!Directory.Exists(DirectoryPath))
							{
								Directory.CreateDirectory(DirectoryPath);
							}
							// Legacy requests go through EnsureImageFile, classic-API settings go
							// through StartDownload, and the rest use ProductCatalog's async
							// download.
							if (IsLegacy)
							{
								result = frmProductSelector.EnsureImageFile(RemoteName, DownloadUri, LocalPath, TempPath);
							}
							else if (RenraBex.Settings.UseClassicApi)
							{
								result = frmProductSelector.StartDownload(DownloadUri, LocalPath, TempPath);
							}
							else
							{
								// This route receives the same table string used for the relative
								// path, not DownloadUri, together with the local and temp paths.
								awaiter = ProductCatalog.DownloadFileAsync(StringTable.qq(1896754276), LocalPath, TempPath).GetAwaiter();
								// If the task is still running, the awaiter is stored, State is
								// set to 0 and MoveNext is scheduled to resume. This call then
								// returns without a result.
								if (!awaiter.IsCompleted)
								{
									State = 0;
									Awaiter = awaiter;
									DownloadStateMachine stateMachine = this;
									Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
									return;
								}
								Result = awaiter.GetResult();
								result = Result;
							}
						}
					}
					catch (Exception ex)
					{
						// Setup and download failures are kept in LastError and turn into false,
						// so the task completes instead of faulting.
						LastError = ex;
						result = false;
					}
				}
				catch (Exception exception)
				{
					State = -2;
					Builder.SetException(exception);
					return;
				}
				State = -2;
				Builder.SetResult(result);
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}

		private sealed class DownloadState
		{
			public string TempFile;

			public string TargetFile;

			/// <summary>
			/// On error only the temp file is removed. On success it overwrites the target and is
			/// then deleted. Exceptions from either step are swallowed.
			/// </summary>
			internal void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
			{
				if (e.Error != null)
				{
					try
					{
						File.Delete(TempFile);
					}
					catch (Exception)
					{
					}
				}
				else
				{
					try
					{
						File.Copy(TempFile, TargetFile, true);
						File.Delete(TempFile);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private sealed class ProductGroupHolder
		{
			public IGrouping<string, ProductNew> Group;

			internal async Task<bool> LoadGroupAsync()
			{
				// The group's key is the remote name. The file is saved under the configured local
				// folder, and the form's csv data is passed along.
				return await frmProductSelector.SaveImageAsync(Group.Key, RenraBex.Settings.LocalFolder, frmProductSelector.csv);
			}
		}

		private sealed class ProductSelection
		{
			public ProductNew ReferenceProduct;

			internal bool IsSameProduct(ProductNew product)
			{
				return product.Name == ReferenceProduct.Name && product.ProductSystem == ReferenceProduct.ProductSystem;
			}

			internal bool IsSameProductCopy(ProductNew product)
			{
				return product.Name == ReferenceProduct.Name && product.ProductSystem == ReferenceProduct.ProductSystem;
			}
		}

		private sealed class UnitFilter
		{
			public string TargetSystem;

			internal bool MatchesSystem(ProductNew product)
			{
				return product.ProductSystem.Equals(TargetSystem, StringComparison.InvariantCultureIgnoreCase);
			}

			/// <summary>
			/// Same case-insensitive system test as MatchesSystem, and the product's State must
			/// also be true.
			/// </summary>
			internal bool IsActiveInSystem(ProductNew product)
			{
				return product.ProductSystem.Equals(TargetSystem, StringComparison.InvariantCultureIgnoreCase) && product.State;
			}
		}

		private sealed class CustomDrawContext
		{
			public frmProductSelector Form;

			public WinExplorerViewCustomDrawItemEventArgs DrawArgs;

			internal void HandleCustomDraw()
			{
				// Passes the stored draw arguments back to the form's item drawing handler.
				Form.OnCustomDrawItem(DrawArgs);
			}
		}

		/// <summary>
		/// Filter choices edited in a property grid. Each property uses a converter so it can be
		/// shown and entered as a string, and each starts from a new empty instance.
		/// </summary>
		public class FilterSettings
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private Environments selectedEnvironments = new Environments();

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private Series selectedSeries = new Series();

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private Types selectedTypes = new Types();

			[DefaultValue("")]
			[TypeConverter(typeof(EnvironmentsConverter))]
			public Environments Environments
			{
				get
				{
					return selectedEnvironments;
				}
				set
				{
					selectedEnvironments = value;
				}
			}

			[DefaultValue("")]
			[TypeConverter(typeof(SeriesConverter))]
			public Series Series
			{
				get
				{
					return selectedSeries;
				}
				set
				{
					selectedSeries = value;
				}
			}

			[DefaultValue("")]
			[TypeConverter(typeof(TypesConverter))]
			public Types Types
			{
				get
				{
					return selectedTypes;
				}
				set
				{
					selectedTypes = value;
				}
			}
		}

		private sealed class ExceptionHolder
		{
			public Exception Error;
		}

		private sealed class GridContext
		{
			public BindingList<ProductNew> Products2;

			public ViewContext Context;
		}

		private sealed class ViewContext
		{
			public WinExplorerView View;
		}

		private sealed class SelectionState
		{
			public GenericItem SelectedItem;

			public Types SelectedTypes;
		}
	}
}
