/*
 * Coalesces the form's refresh requests from clicks, document switches and settings changes so
 * that only one refresh runs at a time. Each handler passes a LoadRequest scope and a delegate to
 * TryStartRefreshUI, which guards the shared isLoading, reloadPending and pendingLoad fields under
 * syncLock. RunPendingRefreshLoop then replays whichever request arrived meanwhile. A full reload
 * goes ClearProducts, ApplyConnectionSettings, RefreshProductsList, UpdateGridDataSource,
 * InitializeUI, and the lighter scopes redo only the filters or the view. Setting isClosing makes
 * every path return early.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings;

namespace PelteDex
{
	public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		#region AsyncRefresh / Leaks

		/// <summary>
		/// Ejecuta una acción de UI con "debounce": si ya hay un refresh corriendo,
		/// encola uno pendiente (y colapsa múltiples clicks en uno solo).
		/// </summary>
		private bool TryStartRefreshUI(LoadRequest scope, Action action)
		{
			// Si el formulario se está cerrando, no hay nada que refrescar.
			if (isClosing)
				return false;

			// isLoading is only read and written under syncLock, so a concurrent caller either
			// starts the refresh or records itself as pending, never both.
			lock (syncLock)
			{
				if (isLoading)
				{
					// Colapsar por prioridad (queda pendiente el de mayor valor)
					if ((int)scope > (int)pendingLoad)
					{
						pendingLoad = scope;
						reloadPending = true;
					}

					// Returning false tells the caller its request was deferred or merged rather
					// than run now.
					return false;
				}

				isLoading = true;
				reloadPending = false;
				pendingLoad = LoadRequest.None;
			}

			// The form may start closing between releasing the lock and running the action, so
			// isClosing is checked again.
			try
			{
				if (isClosing) return false;
				action?.Invoke();
			}
			finally
			{
				// The flag is cleared even if the action throws, so later requests are not blocked
				// forever. In that case the exception propagates and the pending loop below is
				// skipped.
				lock (syncLock)
				{
					isLoading = false;
				}
			}

			// Runs after the flag is cleared, so a request queued during the action can actually
			// start.
			RunPendingRefreshLoop();
			return true;
		}

		/// <summary>
		/// Si durante el refresh llegaron clicks extra, ejecuta un refresh adicional
		/// con el scope pendiente.
		/// </summary>
		private void RunPendingRefreshLoop()
		{
			LoadRequest scope;

			lock (syncLock)
			{
				// Nothing to do unless something was queued, and a refresh started on another path
				// in the meantime will drain it itself.
				if (!reloadPending || isLoading)
					return;

				scope = pendingLoad;
				reloadPending = false;
				pendingLoad = LoadRequest.None;
			}

			// TryStartRefreshUI ends by calling this method again, so requests queued during this
			// replay are picked up in turn. LoadRequest.None matches no case and does nothing.
			switch (scope)
			{
				case LoadRequest.FullReload:
					TryStartRefreshUI(LoadRequest.FullReload, () => gridControlReload());
					break;

				case LoadRequest.FilterRefresh:
					TryStartRefreshUI(LoadRequest.FilterRefresh, () => RefreshFilters());
					break;

				case LoadRequest.GridRefresh:
					TryStartRefreshUI(LoadRequest.GridRefresh, () => RefreshGridView());
					break;
			}
		}

		/// <summary>
		/// Recarga completa: actualiza productos y SIEMPRE repuebla filtros
		/// </summary>
		private void gridControlReload()
		{
			try
			{
				if (isClosing)
					return;

				// Cancels any background loading that is still running before the lists it fills
				// are cleared and replaced.
				LoadCancellationSource.Cancel();

				ClearProducts();
				ApplyConnectionSettings();
				RefreshProductsList();
				UpdateGridDataSource();
				InitializeUI();
			}
			catch (Exception ex)
			{
				// Errors are shown to the user only while the form is still alive, and a failure
				// of the message box itself is swallowed.
				if (!isClosing && !IsDisposed)
				{
					try
					{
						XtraMessageBox.Show(this, StringTable.bwk(-1962491429) + ex.Message, StringTable.bwk(-1962491460), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private void RefreshFilters()
		{
			try
			{
				if (isClosing)
					return;

				// Filter refresh: recomputes the unit filter, the product view and the environment
				// list without rebuilding the product lists. Any exception is swallowed.
				InitializeUI();
				ApplyGridFilters();
				RefreshProductView();
				RefreshEnvironmentFilter();
			}
			catch (Exception)
			{
			}
		}

		private void RefreshGridView()
		{
			try
			{
				if (isClosing)
					return;

				// Lightest scope, used for most settings changes: redoes the document-based UI and
				// the product view only.
				InitializeUI();
				RefreshProductView();
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Tools

		/// <summary>
		/// Handlers are detached before clearing because BindingList.Clear raises ListChanged,
		/// which would otherwise reach List_Changed with a half-torn-down state.
		/// </summary>
		private void ClearProducts()
		{
			if (Products != null)
				Products.ListChanged -= List_Changed;

			if (localProducts != null)
				localProducts.ListChanged -= List_Changed;

			if (Products != null)
				Products.Clear();

			if (localProducts != null)
				localProducts.Clear();

			if (productGrid?.DataSource != null)
				productGrid.DataSource = null;

			// Drops cached thumbnails so images from the old lists are not reused.
			productView.ClearAsyncImageLoadCache();
		}

		private void ApplyConnectionSettings()
		{
			// The Redis cache is used only when the setting is on and a connection check succeeds.
			useRedisCache = PelteDex.PluginSettings.Settings.UseRedisCache;

			if (useRedisCache)
			{
				useRedisCache = API.IsRedisConnected();
			}

			if (PelteDex.PluginSettings.Settings.UseAxisFileBlob)
			{
				AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.FileBlob);
			}
			else
			{
				AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.Standard);
			}
		}

		/// <summary>
		/// Refresca el origen de datos del grid con los productos actualizados
		/// </summary>
		private void UpdateGridDataSource()
		{
			// Offline mode binds the grid to localProducts and online mode to Products.
			// ForceInitialize makes the grid finish initializing against the new source before
			// filters and counts are computed.
			var source = PelteDex.PluginSettings.Settings.OfflineMode ? localProducts : Products;
			productGrid.DataSource = source;
			productGrid.ForceInitialize();

			RefreshGridAnalisysCapabilities();
			ResetFilterSelections();
			UpdateProductCount();
			RefreshProductList();

			// Background loading starts only online, and the online buttons are enabled only then.
			if (!PelteDex.PluginSettings.Settings.OfflineMode)
			{
				StartLoadingProducts();
			}

			onlineButton.Enabled = !PelteDex.PluginSettings.Settings.OfflineMode;
			onlineButton2.Enabled = !PelteDex.PluginSettings.Settings.OfflineMode;
		}

		private void RefreshProductsList()
		{
			// Handlers are detached from the old lists and attached to the new ones below, so each
			// list has at most one List_Changed subscription.
			if (Products != null)
				Products.ListChanged -= List_Changed;

			if (localProducts != null)
				localProducts.ListChanged -= List_Changed;

			Products = new BindingList<ProductNew>();
			localProducts = new BindingList<ProductNew>();

			if (API.IsInternetConnected())
			{
				GetAPIFiles();
			}
			else
			{
				Products = new BindingList<ProductNew>();
			}

			Products.ListChanged += List_Changed;
			localProducts.ListChanged += List_Changed;

			// some attribute should be get directlly by settings when opening plugin window.
			Products.All(a => { a.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase; return true; });
			// All is used as a loop: the lambda always returns true, so every item is visited.
			localProducts.All(a => { a.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase; return true; });

			// Products with these two ids are removed from both lists.
			long model1 = 59999;
			long model2 = 60005;

			RemoveProductsById(Products, model1);
			RemoveProductsById(Products, model2);
			RemoveProductsById(localProducts, model1);
			RemoveProductsById(localProducts, model2);

			try
			{
				// A failure to load from the local folder is ignored so the rest of the list setup
				// still runs.
				LoadProducts(PelteDex.PluginSettings.Settings.LocalFolder);
			}
			catch (Exception)
			{
			}

			MarkFavorites(Products);
			MarkFavorites(localProducts);

			// Only the online list gets the preselected mark.
			MarkPreselectedProduct(Products);
		}

		/// <summary>
		/// Vacía las listas de filtros y las vuelve a llenar.
		/// </summary>
		private void RefreshGridAnalisysCapabilities()
		{
			// Every filter source list is emptied first so values from a previous data source do
			// not linger.
			seriesList.Clear();
			typeList.Clear();
			officialTypeList.Clear();
			panoramicsList.Clear();
			analyticsComputeCapabilitiesList.Clear();
			resolutionsList.Clear();

			PopulateFilterLists();
			LoadGridFiltersToolbarSelectedIndexes();
		}

		/// <summary>
		/// Inicializa las selecciones del Toolbar de filtros a algun valor por default.
		/// </summary>
		private void LoadGridFiltersToolbarSelectedIndexes()
		{
			// Defaults are set only when a lookup is empty and its list has items, so a user's
			// existing selection survives a reload. typeLookUp takes its default from
			// officialTypeList.
			if ((seriesLookUp.EditValue == null) && (seriesList.Count > 0))
			{
				seriesLookUp.EditValue = seriesList.First();
			}

			if ((typeLookUp.EditValue == null) && (officialTypeList.Count > 0))
			{
				typeLookUp.EditValue = officialTypeList.First();
			}

			if ((panoramicsLookUp.EditValue == null) && (panoramicsList.Count > 0))
			{
				panoramicsLookUp.EditValue = panoramicsList.First();
			}

			if ((computeLookUp.EditValue == null) && (analyticsComputeCapabilitiesList.Count > 0))
			{
				computeLookUp.EditValue = analyticsComputeCapabilitiesList.First();
			}

			if ((resolutionLookUp.EditValue == null) && (resolutionsList.Count > 0))
			{
				resolutionLookUp.EditValue = resolutionsList.First();
			}
		}

		private void InitializeUI()
		{
			// Without an active Revit document nothing is initialized.
			Document document = CommandData?.Application?.ActiveUIDocument?.Document;

			if (document != null)
			{
				Document doc = CommandData.Application.ActiveUIDocument.Document;

				FillComboBoxFilterEnvironment(doc);

				// The unit filter is reapplied only when the unit lookup is set to "FT".
				if (UnitSystemLookUp.EditValue?.ToString() == "FT" && UnitSystemLookUp.EditValue != null)
				{
					ApplyUnitFilter(null, null);
				}
			}
		}

		/// <summary>
		/// Aplica el filtro de unidades a la grilla según la unidad del documento.
		/// </summary>
		private void ApplyGridFilters()
		{
			string selectedUnit = UnitSystemLookUp.EditValue as string;
			string unit = "";

			Document doc = CommandData?.Application?.ActiveUIDocument?.Document;

			if (doc != null)
			{
				// Maps the document's display units to the grid's Imperial column: IMPERIAL gives
				// "true" and METRIC gives "false", producing a filter like [Imperial] = 'true'.
				// Any other unit leaves unit empty and no filter is set.
				if (selectedUnit == "FT")
				{
					unit = string.Empty;
					DisplayUnit unitOfAxis = doc.DisplayUnitSystem;
					switch (unitOfAxis)
					{
						case DisplayUnit.IMPERIAL:
							unit = "true";
							break;
						case DisplayUnit.METRIC:
							unit = "false";
							break;
					}

					if (productView.Columns["Imperial"] != null)
					{
						if (!string.IsNullOrEmpty(unit))
						{
							// DisplayText mode makes the filter compare the column's shown text
							// with the 'true' or 'false' literal.
							productView.Columns["Imperial"].FilterMode = ColumnFilterMode.DisplayText;
							productView.Columns["Imperial"].FilterInfo = new ColumnFilterInfo("[Imperial] = '" + unit + "'");
						}
					}
				}
			}
		}

		private void RefreshProductView()
		{
			UpdateProductCount();
			RefreshProductList();
			// Passes null sender and args because the handler is only being reused to reapply the
			// unit state.
			OnUnitChanged(null, null);
		}

		private void RefreshEnvironmentFilter()
		{
			if (CommandData?.Application?.ActiveUIDocument?.Document != null)
			{
				FillComboBoxFilterEnvironment(CommandData.Application.ActiveUIDocument.Document);
			}
		}

		#endregion

		#region eventReceivers

		private void startDragNdropAws(object sender, EventArgs e)
		{
			// The returned flag is not needed: a deferred request is replayed by the pending loop.
			var debounced = TryStartRefreshUI(LoadRequest.FullReload, () => gridControlReload());
		}

		private void startButton_SelectionChangeCommitted(object sender, EventArgs e)
		{
			var debounced = TryStartRefreshUI(LoadRequest.FullReload, () => gridControlReload());
		}

		private void BtnFilters_CheckedChanged(object sender, EventArgs e)
		{
			var debounced = TryStartRefreshUI(LoadRequest.FullReload, () => gridControlReload());
		}

		private void OnSettingChanged(object sender, DocumentChangedEventArgs e)
		{
			// A document switch is logged with both document ids.
			log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

			try
			{
				log.Info("OnSettingChanged triggered: Previous: " + e.PreviousDocumentId + ", Current: " + e.CurrentDocumentId);

				// An exception here or below is caught and logged, so the handler never throws
				// back into Revit.
				var document = CommandData.Application.ActiveUIDocument.Document;
				if (document != null)
				{
					// Verificar si estamos en un contexto válido de design standard
					bool hasDesignStandard = PelteDex.RenraBex.Functions.DesignStandardHelper.HasDesignStandard(CommandData);

					// Verificar y establecer el design standard si hace falta
					if (!hasDesignStandard)
					{
						log.Warn("OnSettingChanged: No design standard found in document.");

						// Intentar establecer un design standard por defecto
						bool ensured = PelteDex.RenraBex.Functions.DesignStandardHelper.EnsureDesignStandardIsSet(CommandData, "Axis", true);

						if (!ensured)
						{
							log.Warn("OnSettingChanged: Failed to establish design standard. Closing window.");
							// isClosing is set before closing so any running or queued refresh
							// stops early. Close is marshalled to the UI thread with BeginInvoke
							// when the event arrives on another thread.
							isClosing = true;

							if (InvokeRequired)
							{
								BeginInvoke(new System.Windows.Forms.MethodInvoker(() => this.Close()));
							}
							else
							{
								this.Close();
							}
							return;
						}
						else
						{
							log.Info("OnSettingChanged: Design standard established successfully.");
						}
					}
				}
				else
				{
					log.Warn("OnSettingChanged: Document is null, skipping design standard check.");
				}

				log.Info("OnSettingChanged: Refreshing filters from local products...");

				// Siempre recargar productos y filtros.
				TryStartRefreshUI(LoadRequest.FullReload, () => gridControlReload());

				log.Info("OnSettingChanged: Filters refresh initiated successfully.");
			}
			catch (Exception ex)
			{
				log.Error("OnSettingChanged: Exception occurred: " + ex.Message, ex);
			}
		}

		private void OnSettingsPropertyChanged(object sender, SettingsChangedEventArgs e)
		{
			try
			{
				string propertyName = e.PropertyName;

				// Property names are compared with table strings. Two of them trigger a full
				// reload and one updates the unit lookup and filter.
				if (propertyName == StringTable.bwk(-1962569978) || propertyName == StringTable.bwk(-1962569752))
				{
					TryStartRefreshUI(LoadRequest.FullReload, () => gridControlReload());
				}
				else if (propertyName == StringTable.bwk(-1962595398))
				{
					UnitSystemLookUp.EditValue = PelteDex.PluginSettings.Settings.DefaultSystem;
					ApplyUnitFilter(null, null);
				}
				else if (propertyName == StringTable.bwk(-1962601124))
				{
					// Another property reloads local products directly, outside the refresh queue,
					// and ignores its errors.
					try
					{
						LoadProducts(PelteDex.PluginSettings.Settings.LocalFolder);
					}
					catch (Exception)
					{
					}
				}
				else if (propertyName != StringTable.bwk(-1962510789) && propertyName != StringTable.bwk(-1962569767))
				{
					TryStartRefreshUI(LoadRequest.GridRefresh, () => RefreshGridView());
				}
			}
			catch (Exception)
			{
			}
		}

		private bool CheckIfPreselectedProduct(ProductNew a)
		{
			// A product counts as preselected when its Series matches the preselected product's
			// Series.
			return a.Series == PreselectedProduct.Series;
		}

		private bool CheckIfPreselectedWaitingForm(PelteDex.RenraBex.WaitForm1 a)
		{
			// Matches a top-level wait form owned by this window.
			return a.TopLevel && (a.Properties.ParentForm == this);
		}

		private bool CheckIfItems(Types a)
		{
			// Compares case-insensitively with the preselected product's first official category.
			// If that chain is null, the right side is null and the result is false.
			return (a.value.ToLower() == PreselectedProduct.Properties?.OfficialCategories?.FirstOrDefault()?.ToLower());
		}

		/// <summary>
		/// Lets editors accept typed text for an environment. Matching text returns the existing
		/// entry from environmentsList, and any other text returns a new Environments object.
		/// Standard values are supported but not exclusive, so free text is allowed.
		/// </summary>
		private sealed class EnvironmentConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				if (value is string)
				{
					foreach (Environments item in environmentsList)
					{
						if (item.value == (string)value)
						{
							return item;
						}
					}
				}

				return new Environments { value = (string)value };
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				TypeConverter.StandardValuesCollection standardValues = new TypeConverter.StandardValuesCollection(environmentsList);
				return standardValues;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
		}
		#endregion
	}
}
