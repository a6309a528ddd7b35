/*
 * Serializes the form's refresh work so that only one reload runs at a time, and folds any
 * requests that arrive during a run into one pending request that is replayed afterwards. The
 * event handlers for the toolbar, the settings and a document change all pass through
 * RunExclusive, which guards the shared flags with syncRoot and calls ProcessPending once a run
 * ends. The work itself moves in a fixed order: clear the bindings, pick the cache and blob
 * environment, rebuild both product lists, rebind the grid and then apply the filters from the
 * active document. The file also holds the type converters for the dropdown editors and a helper
 * that downloads a JSON file.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        // Runs an action unless another run is active; a higher request made meanwhile is kept as pending
        private bool RunExclusive(RefreshKind kind, Action action)
        {
            // The closing check comes before the lock, so once the form is closing every new
            // request is dropped and none is recorded as pending.
            if (isClosing) return false;

            lock (syncRoot)
            {
                if (isRunning)
                {
                    // A busy run keeps only the single request that compares greatest in
                    // RefreshKind; one that is equal or lower is dropped. Pending starts at None,
                    // so the first request made during a run is always kept.
                    if (kind > pendingLevel)
                    {
                        pendingLevel = kind;
                        hasPendingRequest = true;
                    }
                    return false;
                }

                // Claiming the run and clearing the pending state share one lock, so a second
                // caller can't slip in between the check and the claim.
                isRunning = true;
                hasPendingRequest = false;
                pendingLevel = RefreshKind.None;
            }

            try
            {
                // quick guard again (might have changed while waiting)
                if (isClosing)
                {
                    return false;
                }

                // The action runs on the caller's thread outside the lock; the lock only guards
                // the flags and never the refresh itself.
                action?.Invoke();
            }
            finally
            {
                // This is reset in finally, so an action that throws still releases the run and
                // later requests aren't blocked for good.
                lock (syncRoot)
                {
                    isRunning = false;
                }
            }

            // After finishing, process pending requests (if any)
            ProcessPending();

            // True means the action ran; a false return means the request was skipped or queued,
            // and the event wrappers discard it.
            return true;
        }

        /// <summary>
        /// Replays a pending request by kind and not the action that was first passed in. This
        /// works only because every FilterRefresh caller ends in RefreshAll, and the only UpdateUI
        /// caller ends in RefreshSettings, just as OnUnitsChanged does.
        /// </summary>
        private void ProcessPending()
        {
            RefreshKind toRun;
            lock (syncRoot)
            {
                // If another run has started in the meantime, the pending request stays put, and
                // that run's own ProcessPending will pick it up when it ends.
                if (!hasPendingRequest || isRunning)
                {
                    return;
                }

                // Consume pending request
                toRun = pendingLevel;
                hasPendingRequest = false;
                pendingLevel = RefreshKind.None;
            }

            // Each replay goes back through RunExclusive, which calls ProcessPending again, so
            // requests that queue one after another are handled as a chain of nested calls. None
            // falls through and does nothing.
            switch (toRun)
            {
                case RefreshKind.FilterRefresh:
                    RunExclusive(RefreshKind.FilterRefresh, () => RefreshAll());
                    break;
                case RefreshKind.FullRefresh:
                    RunExclusive(RefreshKind.FullRefresh, () => RefreshSelection());
                    break;
                case RefreshKind.UpdateUI:
                    RunExclusive(RefreshKind.UpdateUI, OnUnitsChanged);
                    break;
            }
        }

        // ----------------- event wrappers (call coalesced logic) -----------------

        private void OnToolbarRefresh(object sender, EventArgs e)
        {
            // The three toolbar and settings wrappers all lead to RefreshAll under FilterRefresh,
            // so while a run is active they merge into one pending reload.
            _ = RunExclusive(RefreshKind.FilterRefresh, OnSeriesRefresh);
        }

        private void OnSystemRefresh(object sender, EventArgs e)
        {
            _ = RunExclusive(RefreshKind.FilterRefresh, OnTypeRefresh);
        }

        private void OnSettingsRefresh(object sender, EventArgs e)
        {
            _ = RunExclusive(RefreshKind.FilterRefresh, OnPanoramicsRefresh);
        }

        /// <summary>
        /// Routes a settings change by property name. The two matching names trigger a full reload,
        /// DefaultSystem only updates the editor and searches again, LocalFolder rescans the local
        /// products, the two cache flags are ignored, and any other name reruns RefreshSettings
        /// under UpdateUI.
        /// </summary>
        private void OnSettingsChanged(object sender, PelteDex.PluginSettings.SettingsChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyName)
                {
                    case "DefaultRevitVersion":
                    case var name when name == StringLookup.Get(996094278):
                        _ = RunExclusive(RefreshKind.FilterRefresh, () => RefreshAll());
                        break;
                    case "DefaultSystem":
                        // This path calls View_Search directly rather than through RunExclusive,
                        // so it can run even while a reload is in progress.
                        systemEdit.EditValue = PluginSettings.Settings.DefaultSystem;
                        View_Search(null, null);
                        break;
                    case "LocalFolder":
                        // Errors from rescanning the folder are swallowed, so a bad folder path
                        // leaves the current lists as they are.
                        try { InitLocalProducts(PluginSettings.Settings.LocalFolder); } catch (Exception) { }
                        break;
                    case "WebCache_UseRedis":
                        break;
                    case "WebCache_DisableWebCache":
                        break;
                    default:
                        _ = RunExclusive(RefreshKind.UpdateUI, () => RefreshSettings());
                        break;
                }
            }
            catch (Exception)
            { }
        }

        // Internal handlers that perform the actual work (wrapped by the coalescing logic)
        private void RefreshAll()
        {
            // Earlier steps set up what later ones use: the environment is picked before loading,
            // the grid is bound only to the new lists, and the document filters are applied last,
            // to the grid that is now bound.
            try
            {
                if (isClosing) return;

                // cancel any previous remote load
                cancellationSource.Cancel();

                ClearProducts();
                ApplyEnvironment();
                ReloadProducts();
                BindGrid();
                ProcessDocument();
            }
            catch (Exception ex)
            {
                // Any failing step stops the rest of the chain. The warning is shown only while
                // the form is still open, and a failure of the message box itself is swallowed.
                if (!isClosing && !IsDisposed)
                {
                    try { XtraMessageBox.Show(this, "Failed to load products:\r\n" + ex.Message, "Load Failure", MessageBoxButtons.OK, MessageBoxIcon.Warning); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Refreshes the filters and category state against the current document without reloading
        /// any products. All errors are swallowed, so nothing is reported to the user.
        /// </summary>
        private void RefreshSelection()
        {
            try
            {
                if (isClosing) return;

                ProcessDocument();
                ApplyUnitFilter();
                RefreshCategories();
                ReadDocument();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// A lighter pass than RefreshSelection: it reapplies the document filters and recounts the
        /// products, but skips the unit filter and the second read of the document.
        /// </summary>
        private void RefreshSettings()
        {
            try
            {
                if (isClosing) return;

                ProcessDocument();
                RefreshCategories();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The handlers are detached before Clear, because Clear raises ListChanged and would
        /// otherwise call OnProductListChanged while the lists are being torn down.
        /// </summary>
        private void ClearProducts()
        {
            if (Products != null)
            {
                Products.ListChanged -= OnProductListChanged;
            }
            if (localProducts != null)
            {
                localProducts.ListChanged -= OnProductListChanged;
            }
            if (Products != null)
            {
                Products.Clear();
            }
            if (localProducts != null)
            {
                localProducts.Clear();
            }
            if (productGrid?.DataSource != null)
            {
                productGrid.DataSource = null;
            }
            ExplorerView.ClearAsyncImageLoadCache();
        }

        /// <summary>
        /// The cache is used only when the setting is on and the connection check also succeeds; if
        /// either is false, redisEnabled stays false.
        /// </summary>
        private void ApplyEnvironment()
        {
            redisEnabled = PluginSettings.Settings.UseRedisCache;
            if (redisEnabled)
            {
                redisEnabled = TelnoBex.API.IsRedisConnected();
            }
            if (PluginSettings.Settings.UseTelvonexFileBlob)
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.Telvonex);
            }
            else
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.Default);
            }
        }

        /// <summary>
        /// Creates fresh lists rather than reusing the cleared ones, so any code still holding the
        /// old list references sees no further changes.
        /// </summary>
        private void ReloadProducts()
        {
            if (Products != null)
            {
                Products.ListChanged -= OnProductListChanged;
            }
            if (localProducts != null)
            {
                localProducts.ListChanged -= OnProductListChanged;
            }

            Products = new BindingList<TelnoBex.Classes.ProductNew>();
            localProducts = new BindingList<TelnoBex.Classes.ProductNew>();

            // Without an internet connection, Products ends up as an empty new list and only the
            // local products can provide data.
            if (TelnoBex.API.IsInternetConnected())
            {
                LoadRemoteProducts();
            }
            else
            {
                Products = new BindingList<TelnoBex.Classes.ProductNew>();
            }

            // The handlers are attached before the lists are processed further, so the changes
            // made from here on raise OnProductListChanged.
            Products.ListChanged += OnProductListChanged;
            localProducts.ListChanged += OnProductListChanged;

            // Enumerable.All stops at the first false, so InitRemoteProduct's return value decides
            // whether later products are visited; the local lambda always returns true, so it
            // visits every item.
            Products.All(InitRemoteProduct);
            localProducts.All(p =>
            {
                p.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            });

            long firstId = 59999L;
            long secondId = 60005L;
            // The same two ids are removed from both lists.
            ExcludeProducts(Products, firstId);
            ExcludeProducts(Products, secondId);
            ExcludeProducts(localProducts, firstId);
            ExcludeProducts(localProducts, secondId);

            try { InitLocalProducts(PluginSettings.Settings.LocalFolder); } catch (Exception) { }

            PrepareProducts(Products);
            PrepareProducts(localProducts);
            UpdateProductDetails(Products);
        }

        /// <summary>
        /// Offline mode binds the local list and skips the background loader, and it disables the
        /// refresh and sync buttons, which need the remote source.
        /// </summary>
        private void BindGrid()
        {
            BindingList<TelnoBex.Classes.ProductNew> dataSource = PluginSettings.Settings.OfflineMode ? localProducts : Products;
            productGrid.DataSource = dataSource;
            // ForceInitialize creates the grid's columns from the new source before ConfigureView
            // and the count work on them.
            productGrid.ForceInitialize();

            ClearLists();
            ConfigureView();
            UpdateProductCount();
            RefreshProductList();

            if (!PluginSettings.Settings.OfflineMode)
            {
                RestartLoadingTask();
            }

            refreshButton.Enabled = !PluginSettings.Settings.OfflineMode;
            syncButton.Enabled = !PluginSettings.Settings.OfflineMode;
        }

        // reset store lists and populate with official data
        private void ClearLists()
        {
            // The lists are emptied before the official filters fill them again, so values from
            // the previous load don't carry over; the defaults are then picked from the new
            // contents.
            seriesList.Clear();
            typeList.Clear();
            officialTypeList.Clear();
            panoramicsList.Clear();
            analyticsComputeCapabilitiesList.Clear();
            resolutionsList.Clear();
            UpdateOfficialFilters();
            SelectDefaults();
        }

        /// <summary>
        /// Only fills editors that are empty, so a value the user already chose survives a reload.
        /// The type default is taken from officialTypeList rather than typeList.
        /// </summary>
        private void SelectDefaults()
        {
            if (seriesEdit.EditValue == null && seriesList.Count > 0)
            { seriesEdit.EditValue = seriesList.First(); }

            if (typeEdit.EditValue == null && officialTypeList.Count > 0)
            { typeEdit.EditValue = officialTypeList.First(); }

            if (panoramicsEdit.EditValue == null && panoramicsList.Count > 0)
            { panoramicsEdit.EditValue = panoramicsList.First(); }

            if (analyticsEdit.EditValue == null && analyticsComputeCapabilitiesList.Count > 0)
            { analyticsEdit.EditValue = analyticsComputeCapabilitiesList.First(); }

            if (resolutionEdit.EditValue == null && resolutionsList.Count > 0)
            { resolutionEdit.EditValue = resolutionsList.First(); }
        }

        /// <summary>
        /// Does nothing when there is no active document. The search is rerun only when the system
        /// editor holds the one lookup value that ApplyUnitFilter also checks.
        /// </summary>
        private void ProcessDocument()
        {
            if (CommandData?.Application?.ActiveUIDocument?.Document != null)
            {
                var doc = CommandData.Application.ActiveUIDocument.Document;
                UpdateOfficialFilters(doc);
                if (systemEdit.EditValue?.ToString() == StringLookup.Get(996132862))
                {
                    View_Search(null, null);
                }
            }
        }

        /// <summary>
        /// Keeps grid rows whose class matches the document's display unit system, or whose class
        /// is empty or null. For example, an imperial document gives the filter [class] =
        /// '&lt;imperial value&gt;' OR [class] = '' OR [class] IS NULL.
        /// </summary>
        private void ApplyUnitFilter()
        {
            if (CommandData?.Application?.ActiveUIDocument?.Document != null)
            {
                var doc = CommandData.Application.ActiveUIDocument.Document;
                string systemValue = systemEdit.EditValue as string;
                if (systemValue == StringLookup.Get(996132862))
                {
                    var unitSystem = doc.DisplayUnitSystem;
                    // Update the ProductResults className multiFilter
                    string value = unitSystem switch
                    {
                        Autodesk.Revit.DB.DisplayUnit.IMPERIAL => StringLookup.Get(996065394),
                        Autodesk.Revit.DB.DisplayUnit.METRIC => StringLookup.Get(996118298),
                        _ => string.Empty
                    };
                    // A unit system that is neither imperial nor metric yields an empty value, and
                    // a missing column skips the block; in both cases the column's existing filter
                    // is left unchanged.
                    if (ExplorerView.Columns["class"] != null)
                    {
                        if (!string.IsNullOrEmpty(value))
                        {
                            ExplorerView.Columns["class"].FilterMode = ColumnFilterMode.DisplayText;
                            ExplorerView.Columns["class"].FilterInfo = new ColumnFilterInfo("[class] = '" + value + "' OR [class] = '' OR [class] IS NULL");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls the unit handler directly with null sender and args as the last step, after the
        /// count and the list have been refreshed.
        /// </summary>
        private void RefreshCategories()
        {
            UpdateProductCount();
            RefreshProductList();
            OnUnitChanged(null, null);
        }

        /// <summary>
        /// Reads the active document into the official filters a second time, after the unit filter
        /// and category refresh in RefreshSelection.
        /// </summary>
        private void ReadDocument()
        {
            if (CommandData?.Application?.ActiveUIDocument?.Document != null)
            {
                UpdateOfficialFilters(CommandData.Application.ActiveUIDocument.Document);
            }
        }

        /// <summary>
        /// Any exception, including one from a null link in the chain that leads to the document,
        /// is logged and not rethrown.
        /// </summary>
        private void OnDocumentChanged(object sender, PluginSettings.Core.Services.DocumentChangedEventArgs e)
        {
            var logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                logger.Info("Document Changed from " + e.PreviousDocumentId + " to " + e.CurrentDocumentId);
                bool isConceptual = false;
                if (CommandData.Application.ActiveUIDocument.Document != null)
                {
                    isConceptual = !PelteDex.TelvonexProductBrowser.Functions.DesignStandardHelper.HasDesignStandard(CommandData);
                }
                else
                {
                    logger.Warn("CommandData.Application.ActiveUIDocument.Document is null");
                }
                // If the design standard is missing and can't be set, isClosing is raised before
                // the form closes. This makes RunExclusive and every refresh method bail out, so
                // no queued reload runs against the closing form.
                if (isConceptual)
                {
                    logger.Warn("Model is workshared and not up to date, ensuring design standard");
                    var ok = PelteDex.TelvonexProductBrowser.Functions.DesignStandardHelper.EnsureDesignStandardIsSet(CommandData, "Telvonex-Design", true);
                    if (!ok)
                    {
                        logger.Warn("Design standard not set, ignoring refresh");
                        isClosing = true;
                        // Close must run on the UI thread, so a call from another thread is
                        // marshalled with BeginInvoke.
                        if (InvokeRequired) BeginInvoke(new MethodInvoker(CloseForm));
                        else Close();
                        return;
                    }
                    logger.Info("Design standard set, proceeding with refresh");
                }
                logger.Info("Refreshing filters after document change");

                // The result is discarded, so the log line that follows is written even when this
                // refresh was only queued or dropped.
                _ = RunExclusive(RefreshKind.FilterRefresh, OnFilterRefresh);
                logger.Info("Filters refreshed successfully after document change");
            }
            catch (Exception ex)
            { logger.Error("Error refreshing filters after document change: " + ex.Message, ex); }
        }

        /// <summary>
        /// True only when the wait form is a top-level window whose parent form property points at
        /// this form.
        /// </summary>
        private bool IsParentedBy(TelvonexProductBrowser.WaitForm1 waitForm)
        {
            return waitForm.TopLevel && waitForm.Properties.ParentForm == this;
        }

        /// <summary>
        /// A case-insensitive match against the first official category of the preselected product.
        /// If there are no categories, preselected is null and the result is false.
        /// </summary>
        private bool IsPreselectedType(Types type)
        {
            string typeValue = type.value.ToLower();
            string preselected = PreselectedProduct.Properties?.OfficialCategories?.FirstOrDefault()?.ToLower();
            return typeValue == preselected;
        }

        /// <summary>
        /// The refresh helpers below are one-line forwards, so several event names share the same
        /// refresh work.
        /// </summary>
        private void OnUnitsChanged()
        {
            RefreshSettings();
        }

        private void OnSeriesRefresh()
        {
            RefreshAll();
        }

        private void OnTypeRefresh()
        {
            RefreshAll();
        }

        private void OnPanoramicsRefresh()
        {
            RefreshAll();
        }

        private void CloseForm()
        {
            Close();
        }

        private void OnFilterRefresh()
        {
            RefreshAll();
        }

        private void OnResolutionRefresh()
        {
            RefreshAll();
        }

        private void OnSystemChanged()
        {
            RefreshSettings();
        }

        #region Dropdown conversion
        /// <summary>
        /// Lets a dropdown editor turn typed text into a Series. GetStandardValuesExclusive is not
        /// overridden and so defaults to false, which means text outside the list is still
        /// accepted.
        /// </summary>
        private sealed class SeriesConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Returns the existing list instance whose value matches exactly, which is
            /// case-sensitive, so the selection stays reference-equal to the dropdown item.
            /// Otherwise it wraps the text in a new Series.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string)
                {
                    foreach(Series item in seriesList) {
                        if (item.value == (string)value)
                        {
                            return item;
                        }
                    }
                }
                return new Series() { value = (string)value };
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(seriesList);
            }

            /// <summary>
            /// Returning true makes the dropdown offer the current contents of seriesList as its
            /// choices.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
        }
        /// <summary>
        /// Works like SeriesConverter but looks values up in typeList, not in the officialTypeList
        /// that SelectDefaults uses.
        /// </summary>
        private sealed class TypesConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if 
                    (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string)
                {
                    foreach (Types item in typeList)
                    {
                        if (item.value == (string)value)
                        {
                            return item;
                        }
                    }
                }
                return new Types() { value = (string)value };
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

        /// <summary>
        /// Works like the two converters above, with environmentsList as the source of choices and
        /// matches.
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
                    foreach (Environments item in environmentsList)
                    {
                        if (item.value == (string)value)
                        {
                            return item;
                        }
                    }
                }
                return new Environments() { value = (string)value };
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
        #endregion

        #region Async helpers
        /// <summary>
        /// Returns false on any exception, including a failure to create the folder, so callers get
        /// a yes or no result and no error details.
        /// </summary>
        private static async Task<bool> DownloadRemoteJsonFileAsync(string jsonFile, string localFolder, bool useLegacy)
        {
            try
            {
                // The suffix is appended only when missing, so the path joins below never add a
                // second one to localFolder.
                if (!localFolder.EndsWith(StringLookup.Get(996065932)))
                {
                    localFolder = localFolder + StringLookup.Get(996065932);
                }

                Uri source = new Uri("https://storage.example/" + jsonFile);

                string destinationFile = StringLookup.Get(996087051);

                string tempFolder = Path.GetTempPath();
                // Path.GetTempFileName already returns a full path and creates the empty file, so
                // Combine simply returns that path.
                string tempFile = Path.Combine(tempFolder, Path.GetTempFileName());
                destinationFile = destinationFile.Replace('/', '\\');
                // The destination is built as localFolder, the relative path, the suffix and then
                // jsonFile; the final Replace then swaps one lookup string for the suffix anywhere
                // in that result.
                destinationFile = localFolder + destinationFile + StringLookup.Get(996065932) + jsonFile;
                destinationFile = destinationFile.Replace(StringLookup.Get(996102997), StringLookup.Get(996065932));

                string? fileName = Path.GetFileName(destinationFile);
                // ensure destination folder exists (create if missing)
                string? directory = Path.GetDirectoryName(destinationFile);
                // The destination folder is created first, because neither download path is shown
                // creating it.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Legacy download goes straight to the source address
                if (useLegacy)
                {
                    // The legacy path downloads from source synchronously; the async path below
                    // gets its source from a lookup string and not from the jsonFile address.
                    return DownloadFileLegacy(jsonFile, source, destinationFile, tempFile);
                }

                bool ok = await ProductCatalog.DownloadFilesAsync(StringLookup.Get(996087070), destinationFile, tempFile);
                return ok;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
