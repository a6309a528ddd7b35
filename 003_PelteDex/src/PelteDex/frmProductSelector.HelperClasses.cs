/*
 * Helper types for the product selector form. DelegateCache holds cached delegates that read or
 * change product fields for LINQ queries. Small holder classes capture a product, system name,
 * view, filter item or error for predicates and continuations. Two async state machines drive the
 * work: RefreshGridStateMachine refreshes the grid on the UI thread, fills missing product configs
 * from the offline config, then starts image loading in two passes; LoadImageStateMachine
 * downloads the image named by a group key. FilterSettings carries the environment, series and
 * type choices with type converters for property editing.
 */
using PelteDex.PluginSettings;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PelteDex
{
	public partial class frmProductSelector : RibbonForm
	{
		private sealed partial class DelegateCache
		{
			internal string GetPanCameraType(TelnoBex.Classes.ProductNew a)
			{
				return a.Properties?.PanCameraType;
			}

			internal bool HasOfficialCategories(TelnoBex.Classes.ProductNew a)
			{
				return a?.Properties?.OfficialCategories != null;
			}

			internal IEnumerable<string> GetOfficialCategories(TelnoBex.Classes.ProductNew a)
			{
				return a?.Properties?.OfficialCategories;
			}

			internal bool HasAnalyticsComputeCapability(TelnoBex.Classes.ProductNew a)
			{
				return a?.Properties?.AnalyticsComputeCapability != null;
			}

			internal IEnumerable<string> GetAnalyticsComputeCapability(TelnoBex.Classes.ProductNew a)
			{
				return a?.Properties?.AnalyticsComputeCapability;
			}

			/// <summary>
			/// Yields null when Properties or MaxVideoResolution is null, but 0 when the list
			/// exists and is empty, because FirstOrDefault&lt;int&gt; returns default(int); for
			/// [1920, 1280] it yields 1920.
			/// </summary>
			internal int? GetFirstMaxVideoResolution(TelnoBex.Classes.ProductNew a)
			{
				return a.Properties?.MaxVideoResolution?.FirstOrDefault<int>();
			}

			internal string GetMaxResolution(TelnoBex.Classes.ProductNew a)
			{
				return a.Properties?.MaxResolution;
			}

			/// <summary>
			/// Unlike the readers above, this has no null-conditional, so every product passed here
			/// must have non-null Properties; the same holds for GetDisplayTemperatureMin.
			/// </summary>
			internal int GetDisplayTemperatureMax(TelnoBex.Classes.ProductNew a)
			{
				return a.Properties.DisplayTemperatureMax;
			}

			internal bool GetState(TelnoBex.Classes.ProductNew a)
			{
				return a.State;
			}

			internal bool IsSelected2(TelnoBex.Classes.ProductNew a)
			{
				return a.Selected;
			}

			internal int GetDisplayTemperatureMin(TelnoBex.Classes.ProductNew a)
			{
				return a.Properties.DisplayTemperatureMin;
			}

			/// <summary>
			/// Returns true only so the method fits a Func&lt;ProductNew, bool&gt; and can run as a
			/// side effect inside a LINQ predicate; ApplyLocalFolderBase does the same.
			/// </summary>
			internal bool Deselect(TelnoBex.Classes.ProductNew a)
			{
				a.Selected = false;
				return true;
			}

			internal bool ApplyLocalFolderBase(TelnoBex.Classes.ProductNew a)
			{
				// Reads the shared setting at call time, so products touched later pick up any
				// change to CommonLocalFolderBase.
				a.LocalFolderBase = Settings.CommonLocalFolderBase;
				return true;
			}
		}

		/// <summary>
		/// Key and LocalPath must be set before LoadAsync, which passes both straight to
		/// ProductCatalog.DownloadFilesAsync together with a looked-up string.
		/// </summary>
		private sealed class DownloadRequest
		{
			public string Key;

			public string LocalPath;

			internal Task<bool> LoadAsync()
			{
				return ProductCatalog.DownloadFilesAsync(StringLookup.cob(996087070), this.Key, this.LocalPath);
			}
		}

		/// <summary>
		/// Runs to completion in a single MoveNext with no await, so the task is finished when the
		/// start call returns; State -2 marks it done.
		/// </summary>
		private sealed class RefreshGridStateMachine : IAsyncStateMachine
		{
			public int State;

			public AsyncTaskMethodBuilder<bool> Builder;

			public frmProductSelector Owner;

			public GridControl Grid;

			public CancellationToken Token;

			private frmProductSelector.GridRefresher Context;

			private frmProductSelector.ImageLoadState ImageState;

			private IEnumerable<IGrouping<string, TelnoBex.Classes.ProductNew>> Groups;

			private List<TelnoBex.Classes.ProductNew> Products3;

			private IEnumerator<TelnoBex.Classes.ProductNew> ProductEnumerator;

			private TelnoBex.Classes.ProductNew CurrentProduct;

			private Exception Failure;

			void IAsyncStateMachine.MoveNext()
			{
				int num = this.State;
				bool result;
				try
				{
					this.Context = new frmProductSelector.GridRefresher();
					this.Context.Grid = this.Grid;
					this.Context.Owner = this.Owner;
					try
					{
						this.ImageState = new frmProductSelector.ImageLoadState();
						this.ImageState.Context = this.Context;
						// Grid refresh must happen on the control's thread; off that thread it is
						// marshalled through Invoke to GridRefresher.RefreshGrid, otherwise the
						// grid data source and explorer view are refreshed in place.
						if (this.ImageState.Context.Grid.InvokeRequired)
						{
							this.ImageState.Context.Grid.Invoke(new MethodInvoker(this.ImageState.Context.RefreshGrid));
						}
						else
						{
							this.ImageState.Context.Grid.RefreshDataSource();
							this.ImageState.Context.Owner.ExplorerView.RefreshData();
						}
						// The selector is created once and stored in a static field, so later
						// refreshes reuse the same delegate instance.
						if (frmProductSelector.DelegateCache.ProductNameSelector == null)
						{
							frmProductSelector.DelegateCache.ProductNameSelector = new Func<TelnoBex.Classes.ProductNew, string>(frmProductSelector.DelegateCache.Instance.GetImage);
						}
						this.Groups = this.ImageState.Context.Owner.Products.GroupBy(frmProductSelector.DelegateCache.ProductNameSelector);
						this.ProductEnumerator = this.ImageState.Context.Owner.Products.GetEnumerator();
						// Set when the form starts closing mid-loop, so the method stops early and
						// reports false without starting image loads.
						bool closing = false;
						try
						{
							while (this.ProductEnumerator.MoveNext())
							{
								this.CurrentProduct = this.ProductEnumerator.Current;
								if (this.ImageState.Context.Owner.isClosing2)
								{
									closing = true;
									break;
								}
								// Only products lacking a config receive the shared offline
								// config; products that already have one keep it.
								if (this.CurrentProduct.Config == null && frmProductSelector.OfflineConfig != null)
								{
									this.CurrentProduct.Config = frmProductSelector.OfflineConfig;
								}
								// Clears the field so the machine does not keep a reference to the
								// last product visited.
								this.CurrentProduct = null;
							}
						}
						finally
						{
							if (num < 0 && this.ProductEnumerator != null)
							{
								this.ProductEnumerator.Dispose();
							}
						}
						if (closing)
						{
							result = false;
						}
						else
						{
							this.ProductEnumerator = null;
							// Image names come from the products the view currently shows,
							// compared case-insensitively, and names rejected by the cached
							// HasText predicate are left out.
							this.Products3 = this.ImageState.Context.Owner.GetViewProducts();
							this.ImageState.ImageNames = new HashSet<string>(this.Products3
								.Select(a => a.Image)
								.Where(frmProductSelector.DelegateCache.HasTextPredicate ?? (frmProductSelector.DelegateCache.HasTextPredicate = new Func<string, bool>(frmProductSelector.DelegateCache.Instance.HasText))),
								StringComparer.OrdinalIgnoreCase);
							// Products whose image is not in that set are grouped by image name
							// ignoring case, and Select emits one product per group, so "A.png"
							// and "a.png" lead to a single download.
							this.ImageState.MissingProducts = this.ImageState.Context.Owner.Products
								.Where(new Func<TelnoBex.Classes.ProductNew, bool>(this.ImageState.HasMissingImage))
								.GroupBy(a => a.Image, StringComparer.OrdinalIgnoreCase)
								.Select(frmProductSelector.DelegateCache.ProductFromGroup ?? (frmProductSelector.DelegateCache.ProductFromGroup = new Func<IGrouping<string, TelnoBex.Classes.ProductNew>, TelnoBex.Classes.ProductNew>(frmProductSelector.DelegateCache.Instance.FirstProductInGroup)))
								.ToList<TelnoBex.Classes.ProductNew>();
							// First pass loads images for the visible products; its continuation
							// on the thread pool then starts the second pass for MissingProducts.
							// The result true means only that loading was started.
							this.ImageState.Context.Owner.imageService.EnsureMissingImagesAsync(this.Products3, this.ImageState.Context.Owner.ExplorerView, CancellationToken.None, null).ContinueWith(new Action<Task>(this.ImageState.OnImagesLoaded), TaskScheduler.Default);
							result = true;
						}
					}
					catch (Exception ex)
					{
						// Errors inside the refresh are kept in Failure and turn into a false
						// result instead of a faulted task; only errors raised before this block
						// fault the task.
						this.Failure = ex;
						result = false;
					}
				}
				catch (Exception exception)
				{
					this.State = -2;
					this.Context = null;
					this.Builder.SetException(exception);
					return;
				}
				// The context is dropped so the finished machine holds no reference to the form or
				// grid.
				this.State = -2;
				this.Context = null;
				this.Builder.SetResult(result);
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}

		/// <summary>
		/// Shared between the refresh machine and its continuation: ImageNames and MissingProducts
		/// are filled before the first image pass starts, and both are read afterwards.
		/// </summary>
		private sealed class ImageLoadState
		{
			public HashSet<string> ImageNames;

			public List<TelnoBex.Classes.ProductNew> MissingProducts;

			public frmProductSelector.GridRefresher Context;

			/// <summary>
			/// Products with no image name never count as missing.
			/// </summary>
			internal bool HasMissingImage(TelnoBex.Classes.ProductNew a)
			{
				return !string.IsNullOrEmpty(a.Image) && !this.ImageNames.Contains(a.Image);
			}

			internal void OnImagesLoaded(Task t)
			{
				if (t.IsFaulted)
				{
					frmProductSelector.selectorLogger.Error(StringLookup.cob(995948258), t.Exception?.InnerException);
				}
				// A faulted first pass is logged and then, like a cancelled one, skips the second
				// pass entirely.
				if (t.IsFaulted || t.IsCanceled)
				{
					return;
				}
				// Not awaited; its own faults are logged by the cached LogTaskFault continuation
				// rather than surfacing to a caller.
				Task next = this.Context.Owner.imageService.EnsureMissingImagesAsync(this.MissingProducts, this.Context.Owner.ExplorerView, CancellationToken.None, null);
				Action<Task> action = frmProductSelector.DelegateCache.TaskFaultLogger;
				if (action == null)
				{
					action = new Action<Task>(frmProductSelector.DelegateCache.Instance.LogTaskFault);
					frmProductSelector.DelegateCache.TaskFaultLogger = action;
				}
				next.ContinueWith(action, TaskScheduler.Default);
			}
		}

		private sealed class LocalProductHolder
		{
			public TelnoBex.Classes.ProductNew Template;

			/// <summary>
			/// Matches by exact, case-sensitive name and product system.
			/// </summary>
			internal bool Matches(TelnoBex.Classes.ProductNew a)
			{
				return a.Name == this.Template.Name && this.Template.ProductSystem == a.ProductSystem;
			}
		}

		private sealed class CustomDrawContext
		{
			public frmProductSelector Owner;

			public WinExplorerViewCustomDrawItemEventArgs DrawArgs;

			/// <summary>
			/// Captures the form and event args so drawing can be deferred into a parameterless
			/// call.
			/// </summary>
			internal void DrawItem()
			{
				this.Owner.OnCustomDrawItem(this.DrawArgs);
			}
		}

		private sealed class GroupImageLoader
		{
			public IGrouping<string, TelnoBex.Classes.ProductNew> Group;

			public frmProductSelector.GroupContext Context;

			/// <summary>
			/// Start runs MoveNext synchronously up to the first incomplete await; the returned
			/// task completes with the download's bool result.
			/// </summary>
			[AsyncStateMachine(typeof(frmProductSelector.GroupImageLoader.LoadImageStateMachine))]
			[DebuggerStepThrough]
			internal Task<bool> LoadImageAsync()
			{
				frmProductSelector.GroupImageLoader.LoadImageStateMachine stateMachine = new frmProductSelector.GroupImageLoader.LoadImageStateMachine();
				stateMachine.Builder = AsyncTaskMethodBuilder<bool>.Create();
				stateMachine.Owner = this;
				stateMachine.State = -1;
				stateMachine.Builder.Start<frmProductSelector.GroupImageLoader.LoadImageStateMachine>(ref stateMachine);
				return stateMachine.Builder.Task;
			}

			internal void ClearRowImageCache()
			{
				foreach (TelnoBex.Classes.ProductNew product in this.Group)
				{
					// The product's position in Products2 is turned into a view row handle, and
					// the cached async image for that row is cleared so the view reloads it.
					int rowHandle = this.Context.Host.View.GetRowHandle(this.Context.Products2.IndexOf(product));
					this.Context.Host.View.ClearAsyncImageLoadCache(rowHandle);
				}
			}

			internal sealed class LoadImageStateMachine : IAsyncStateMachine
			{
				public int State;

				public AsyncTaskMethodBuilder<bool> Builder;

				public frmProductSelector.GroupImageLoader Owner;

				private bool Result;

				private TaskAwaiter<bool> Awaiter;

				[DebuggerHidden]
				void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
				{
				}

				void IAsyncStateMachine.MoveNext()
				{
					int num = this.State;
					bool result;
					try
					{
						TaskAwaiter<bool> awaiter;
						// State 0 means resuming after an await; any other value starts the
						// download for the group key into the common local folder, using the
						// redisEnabled flag.
						if (num != 0)
						{
							awaiter = frmProductSelector.DownloadImageAsync(this.Owner.Group.Key, Settings.CommonLocalFolderBase, frmProductSelector.redisEnabled).GetAwaiter();
							// Completed downloads fall through without suspending; otherwise the
							// awaiter is stored, State becomes 0, and the builder calls MoveNext
							// again when the task finishes.
							if (!awaiter.IsCompleted)
							{
								this.State = 0;
								this.Awaiter = awaiter;
								frmProductSelector.GroupImageLoader.LoadImageStateMachine stateMachine = this;
								this.Builder.AwaitUnsafeOnCompleted<TaskAwaiter<bool>, frmProductSelector.GroupImageLoader.LoadImageStateMachine>(ref awaiter, ref stateMachine);
								return;
							}
						}
						else
						{
							// Resuming restores and clears the stored awaiter and resets State to
							// -1 before reading the result.
							awaiter = this.Awaiter;
							this.Awaiter = default(TaskAwaiter<bool>);
							this.State = -1;
						}
						// GetResult rethrows a failed download, which the catch turns into a
						// faulted task.
						this.Result = awaiter.GetResult();
						result = this.Result;
					}
					catch (Exception exception)
					{
						this.State = -2;
						this.Builder.SetException(exception);
						return;
					}
					this.State = -2;
					this.Builder.SetResult(result);
				}
			}
		}

		private sealed class ProductHolder
		{
			public TelnoBex.Classes.ProductNew Reference;

			/// <summary>
			/// Both predicates apply the same exact name and product system comparison against
			/// Reference.
			/// </summary>
			internal bool MatchesNameAndSystem(TelnoBex.Classes.ProductNew a)
			{
				return a.Name == this.Reference.Name && a.ProductSystem == this.Reference.ProductSystem;
			}

			internal bool MatchesNameAndSystemFallback(TelnoBex.Classes.ProductNew a)
			{
				return a.Name == this.Reference.Name && a.ProductSystem == this.Reference.ProductSystem;
			}
		}

		private sealed class ProductFilterState
		{
			public string SystemName;

			/// <summary>
			/// Culture-independent, case-insensitive comparison; ProductSystem must be non-null,
			/// and a null SystemName matches nothing.
			/// </summary>
			internal bool MatchesSystemName(TelnoBex.Classes.ProductNew a)
			{
				return a.ProductSystem.Equals(this.SystemName, StringComparison.InvariantCultureIgnoreCase);
			}

			/// <summary>
			/// Same system match, limited to products whose State is true.
			/// </summary>
			internal bool MatchesActiveSystem(TelnoBex.Classes.ProductNew a)
			{
				return a.ProductSystem.Equals(this.SystemName, StringComparison.InvariantCultureIgnoreCase) && a.State;
			}
		}

		public class FilterSettings
		{
			/// <summary>
			/// Each backing field starts as a new empty instance, so the getters return non-null
			/// values unless a setter is given null.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private Environments environments = new Environments();

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private Series series = new Series();

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private Types types = new Types();

			/// <summary>
			/// The converter lets the property be converted to and from text when edited; the same
			/// pattern applies to Series and Types.
			/// </summary>
			[TypeConverter(typeof(frmProductSelector.EnvironmentsConverter))]
			[DefaultValue("")]
			public Environments Environments
			{
				get
				{
					return this.environments;
				}
				set
				{
					this.environments = value;
				}
			}

			[DefaultValue("")]
			[TypeConverter(typeof(frmProductSelector.SeriesConverter))]
			public Series Series
			{
				get
				{
					return this.series;
				}
				set
				{
					this.series = value;
				}
			}

			[TypeConverter(typeof(frmProductSelector.TypesConverter))]
			[DefaultValue("")]
			public Types Types
			{
				get
				{
					return this.types;
				}
				set
				{
					this.types = value;
				}
			}
		}

		/// <summary>
		/// Holds an exception captured by a closure so it can be read after a callback runs.
		/// </summary>
		private sealed class ErrorHolder
		{
			public Exception Error;
		}

		private sealed class FilterItem
		{
			public GenericItem Item;

			public Types ItemTypes;
		}

		/// <summary>
		/// Holds the product list whose indexes are mapped to row handles in ClearRowImageCache,
		/// plus the view that owns those rows.
		/// </summary>
		private sealed class GroupContext
		{
			public BindingList<TelnoBex.Classes.ProductNew> Products2;

			public frmProductSelector.ViewHolder Host;
		}

		private sealed class ViewHolder
		{
			public WinExplorerView View;
		}
	}
}
