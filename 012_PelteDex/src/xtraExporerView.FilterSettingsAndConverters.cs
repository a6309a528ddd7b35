/*
 * Holds the nested helper types of the explorer ribbon form. FilterSettings exposes Types, Series
 * and Environments choices, and its converters offer the outer lists typeList and seriesList as
 * drop-downs and turn typed strings into items. Small closure classes hold filters, projections
 * and product-matching tests over ProductNew items. One async state machine runs blj on each
 * product in _Products one at a time and then refreshes the grid on the UI thread. The other
 * builds a download path that must stay inside a base folder, then hands the work to dal or dam.
 */
using Autodesk.Revit.UI;
using PelteDex.AssetBrowser;
using PelteDex.RenraBex;
using PelteDex.DocumentFamilyBrowser;
using TelnoBex;
using TelnoBex.RenraBex;
using TelnoBex.Classes;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PelteDex
{
	public partial class xtraExporerView : RibbonForm
	{
		/// <summary>
		/// Each property starts as a newly constructed item rather than null, and its TypeConverter
		/// attribute decides how the value is listed and parsed in a property editor.
		/// </summary>
		public class FilterSettings
		{
			private Types block = new Types();

			private Series series = new Series();

			private Environments environment = new Environments();

			[TypeConverter(typeof(TypesConverter)), DefaultValue("")]
			public Types Types
			{
				get
				{
					return block;
				}
				set
				{
					block = value;
				}
			}

			[DefaultValue(""), TypeConverter(typeof(SeriesConverter))]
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

			[TypeConverter(typeof(fd)), DefaultValue("")]
			public Environments Environments
			{
				get
				{
					return environment;
				}
				set
				{
					environment = value;
				}
			}

			public FilterSettings()
			{
			}
		}

		private sealed partial class fo
		{
			/// <summary>
			/// dhg and dhh work as a filter and then a projection: they keep Properties whose
			/// panCameraType is non-empty and select that string. dhk and dhl repeat the same pair.
			/// </summary>
			internal bool dhg(TelnoBex.Classes.Properties item)
			{
				return !string.IsNullOrEmpty(item.panCameraType);
			}

			internal string dhh(TelnoBex.Classes.Properties item)
			{
				return item.panCameraType;
			}

			/// <summary>
			/// This projection may yield a null Properties. A later panCameraType read on that null
			/// item would throw.
			/// </summary>
			internal TelnoBex.Classes.Properties dhj(ProductNew item)
			{
				return item.Properties;
			}

			internal bool dhk(TelnoBex.Classes.Properties item)
			{
				return !string.IsNullOrEmpty(item.panCameraType);
			}

			internal string dhl(TelnoBex.Classes.Properties item)
			{
				return item.panCameraType;
			}

			/// <summary>
			/// dhn, dic and dib read the temperature fields with no null check on Properties, so
			/// callers must pass products whose Properties is set.
			/// </summary>
			internal int dhn(ProductNew product)
			{
				return product.Properties.DisplayTemperatureMin;
			}

			internal bool dho(ProductNew product)
			{
				return product.Selected;
			}

			internal string dhq(ProductNew product)
			{
				return product.Category;
			}

			/// <summary>
			/// Null-conditional access here means a product with null Properties yields null
			/// instead of throwing.
			/// </summary>
			internal string dhr(ProductNew product)
			{
				return product.Properties?.panCameraType;
			}

			/// <summary>
			/// dhs guards dht, and dhu guards dhv. Each pair tests a list for null before it is
			/// enumerated, so products with a null product, Properties or list are skipped.
			/// </summary>
			internal bool dhs(ProductNew product)
			{
				return product?.Properties?.OfficialCategories != null;
			}

			internal IEnumerable<string> dht(ProductNew product)
			{
				return product?.Properties?.OfficialCategories;
			}

			internal bool dhu(ProductNew product)
			{
				return product?.Properties?.AnalyticsComputeCapability != null;
			}

			internal IEnumerable<string> dhv(ProductNew product)
			{
				return product?.Properties?.AnalyticsComputeCapability;
			}

			internal string dhx(ProductNew product)
			{
				return product.Properties?.MaxResolution;
			}

			internal bool dhz(ProductNew product)
			{
				return product.State;
			}

			internal bool dia(ProductNew product)
			{
				return product.Selected;
			}

			internal int dib(ProductNew product)
			{
				return product.Properties.DisplayTemperatureMax;
			}

			internal int dic(ProductNew product)
			{
				return product.Properties.DisplayTemperatureMin;
			}

			internal bool did(ProductNew product)
			{
				return product.Selected;
			}

			/// <summary>
			/// Lower-cases the column name with the current culture before the substring test.
			/// </summary>
			internal bool die(DataColumn column)
			{
				return column.ColumnName.ToLower().Contains(t.iz(973857158));
			}

			/// <summary>
			/// Clears Selected as a side effect and always returns true. Used as a predicate, it
			/// deselects every product it is evaluated on.
			/// </summary>
			internal bool dig(ProductNew product)
			{
				product.Selected = false;
				return true;
			}

			internal bool dij(ProductNew product)
			{
				return product.Selected;
			}

			/// <summary>
			/// Pairs Name with ProductSystem, the same two fields that fu and gb compare when
			/// matching products.
			/// </summary>
			internal aw<string, string> dik(ProductNew product)
			{
				return new aw<string, string>(product.Name, product.ProductSystem);
			}

			/// <summary>
			/// dim and din are identical ordinal equality tests on Value.
			/// </summary>
			internal bool dim(DisplayUnits unit)
			{
				return unit.Value == t.iz(973845900);
			}

			internal bool din(DisplayUnits unit)
			{
				return unit.Value == t.iz(973845900);
			}
		}

		private sealed class fn
		{
			public GenericItem dje_zXYYWUCYXHPJVECMAYLZZE_ejd;

			public Types dje_zLPNVE64V_ejd;
		}

		private sealed class fp
		{
			public ProductNew dip;

			/// <summary>
			/// dip must be assigned before this runs. It is passed to dak together with the
			/// LocalFolder setting and the outer bkt.
			/// </summary>
			internal void diq()
			{
				dak(dip, RenraBex.Settings.LocalFolder, bkt);
			}
		}

		private sealed class TypesConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return new StandardValuesCollection((ICollection)typeList);
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}

			/// <summary>
			/// A string equal to an existing item's value returns that same list entry, so the
			/// selection keeps its identity. An unmatched string, for example "X", gives new Types
			/// { value = "X" }. A null value also reaches the cast and yields a Types whose value
			/// is null.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				string text = value as string;
				if (text != null)
				{
					foreach (Types type in typeList)
					{
						if (type.value == text)
						{
							return type;
						}
					}
				}
				return new Types
				{
					value = (string)value
				};
			}
		}

		private sealed class fr
		{
			public string dir;

			public string dis;

			/// <summary>
			/// dir is a downloaded temporary file. On error, only that file is removed. On success,
			/// it is copied over dis (overwriting it) and then deleted. Every file exception is
			/// swallowed, so the outcome is never reported.
			/// </summary>
			internal void dit(object sender, AsyncCompletedEventArgs e)
			{
				if (e.Error != null)
				{
					try
					{
						File.Delete(dir);
					}
					catch (Exception)
					{
					}
					return;
				}
				try
				{
					File.Copy(dir, dis, true);
					File.Delete(dir);
				}
				catch (Exception)
				{
				}
			}
		}

		[StructLayout(LayoutKind.Auto)]
		private struct fs : IAsyncStateMachine
		{
			/// <summary>
			/// Holds the state, set to -2 once the result or exception has been handed to div.
			/// </summary>
			public int diu;

			public AsyncTaskMethodBuilder<bool> div;

			public GridControl diw;

			public xtraExporerView dix;

			void IAsyncStateMachine.MoveNext()
			{
				bool result;
				try
				{
					fw refresher = new fw();
					refresher.dje = diw;
					refresher.djf = dix;
					try
					{
						result = true;
						// Each product gets its own ft closure. The outer blq flag is checked
						// before each product, and if it is set the loop stops with false and the
						// refresh is skipped.
						using (IEnumerator<ProductNew> enumerator = _Products.GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								ft loader = new ft();
								loader.diy = enumerator.Current;
								if (refresher.djf.blq)
								{
									result = false;
									break;
								}
								// Only a null Config is filled, so products that already have a
								// configuration keep it.
								if (loader.diy.Config == null && OfflineConfig != null)
								{
									loader.diy.Config = OfflineConfig;
								}
								// Runs blj on a pool thread but Wait blocks until it finishes.
								// Products are therefore processed strictly in order, and a
								// failure surfaces as an AggregateException caught below.
								Task.Run(new Action(loader.diz)).Wait();
							}
						}
						if (result)
						{
							// The grid may be touched from a non-UI thread, so the refresh goes
							// through Invoke to fw.djg. Both branches refresh the data source
							// first and then blw.
							if (refresher.dje.InvokeRequired)
							{
								refresher.dje.Invoke(new MethodInvoker(refresher.djg));
							}
							else
							{
								refresher.dje.RefreshDataSource();
								refresher.djf.blw.RefreshData();
							}
						}
					}
					catch (Exception)
					{
						// A failure during the loop becomes a false result instead of a faulted
						// task.
						result = false;
					}
				}
				catch (Exception exception)
				{
					diu = -2;
					div.SetException(exception);
					return;
				}
				diu = -2;
				div.SetResult(result);
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
				div.SetStateMachine(stateMachine);
			}
		}

		private sealed class ft
		{
			public ProductNew diy;

			/// <summary>
			/// Gives fs a per-product delegate for Task.Run.
			/// </summary>
			internal void diz()
			{
				blj(diy);
			}
		}

		private sealed class fu
		{
			public ProductNew dja;

			/// <summary>
			/// Matches on both Name and ProductSystem using ordinal string equality.
			/// </summary>
			internal bool djb(ProductNew product)
			{
				if (product.Name != dja.Name)
				{
					return false;
				}
				return product.ProductSystem == dja.ProductSystem;
			}
		}

		private sealed class fv
		{
			public long djc;

			/// <summary>
			/// Matches a product whose Id equals the captured djc.
			/// </summary>
			internal bool djd(ProductNew product)
			{
				return product.Id == djc;
			}
		}

		private sealed class fw
		{
			public GridControl dje;

			public xtraExporerView djf;

			internal void djg()
			{
				dje.RefreshDataSource();
				djf.blw.RefreshData();
			}
		}

		private sealed class fx
		{
			public ProductNew djh;

			/// <summary>
			/// Matches by Id against the captured product. djj then sends that same product to dak,
			/// as fp.diq does.
			/// </summary>
			internal bool dji(ProductNew product)
			{
				return product.Id == djh.Id;
			}

			internal void djj()
			{
				dak(djh, RenraBex.Settings.LocalFolder, bkt);
			}
		}

		private sealed class fy
		{
			public string djk;

			public xtraExporerView djl;

			public Func<RenraBex.WaitForm1, bool> djm;

			/// <summary>
			/// Returns true only for a top-level wait form whose ParentForm is this view, which
			/// picks out the wait form belonging to djl.
			/// </summary>
			internal bool djn(RenraBex.WaitForm1 waitForm)
			{
				if (!waitForm.TopLevel)
				{
					return false;
				}
				Form parentForm = waitForm.Properties.ParentForm;
				return parentForm == djl;
			}
		}

		private sealed class SeriesConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Uses the same lookup as TypesConverter, but over seriesList.
			/// </summary>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return new StandardValuesCollection((ICollection)seriesList);
			}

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
				string text = value as string;
				if (text != null)
				{
					foreach (Series series in seriesList)
					{
						if (series.value == text)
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
		}

		[StructLayout(LayoutKind.Auto)]
		private struct ga : IAsyncStateMachine
		{
			public int djo;

			public AsyncVoidMethodBuilder djp;

			public string djq;

			public ProductNew djr;

			public bool djs;

			void IAsyncStateMachine.MoveNext()
			{
				try
				{
					// Every failure inside, including the path check below, is swallowed, so this
					// async void method always completes normally.
					try
					{
						// Ensures djq ends with the separator string before other segments are
						// appended to it.
						if (!djq.EndsWith(t.iz(973832488)))
						{
							djq += t.iz(973832488);
						}
						// Config and Config.Urls must be non-null. Otherwise the failure is caught
						// below and nothing is downloaded.
						Uri requestUri = new Uri(string.Format(t.iz(973851098), djr.Config.Urls.Images, djr.Image));
						string download = t.iz(973851129);
						// GetTempFileName creates an empty file and returns a rooted path, so
						// Path.Combine returns that path unchanged.
						string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
						download = download.Replace('/', '\\');
						download = djq + download + t.iz(973832488) + djr.Image;
						download = download.Replace(t.iz(973851116), t.iz(973832488));
						// Both paths are normalized with GetFullPath, and the target must begin
						// with the base folder plus a trailing separator. The trailing separator
						// stops a sibling such as C:\lib2\a.png from passing as inside C:\lib. An
						// Image name with enough .. segments to leave djq throws IOException,
						// which is ignored.
						string baseFolder = Path.GetFullPath(djq);
						if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
						{
							baseFolder += Path.DirectorySeparatorChar;
						}
						download = Path.GetFullPath(download);
						if (!download.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
						{
							throw new IOException();
						}
						string directoryName = Path.GetDirectoryName(download);
						if (!Directory.Exists(directoryName))
						{
							Directory.CreateDirectory(directoryName);
						}
						// djs chooses between dal, which also receives the product, and dam. Both
						// receive the same URI, target path and temporary file.
						if (djs)
						{
							dal(djr, requestUri, download, tempFile);
						}
						else
						{
							dam(requestUri, download, tempFile);
						}
					}
					catch (Exception)
					{
					}
				}
				catch (Exception exception)
				{
					djo = -2;
					djp.SetException(exception);
					return;
				}
				djo = -2;
				djp.SetResult();
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
				djp.SetStateMachine(stateMachine);
			}
		}

		private sealed class gb
		{
			public ProductNew djt;

			/// <summary>
			/// dju and djv are identical: both test for an equal Name and ProductSystem.
			/// </summary>
			internal bool dju(ProductNew product)
			{
				if (product.Name != djt.Name)
				{
					return false;
				}
				return product.ProductSystem == djt.ProductSystem;
			}

			internal bool djv(ProductNew product)
			{
				if (product.Name != djt.Name)
				{
					return false;
				}
				return product.ProductSystem == djt.ProductSystem;
			}
		}
	}
}
