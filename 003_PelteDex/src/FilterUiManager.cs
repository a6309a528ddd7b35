/*
 * Keeps the product selector's filter settings in two parallel stores, a ProductFilterCriteria and
 * a FilterState, and passes them to a WinExplorerView grid through IFilterService. The temperature
 * track bar, two spin edits and two checkboxes are bound once, and their change handlers keep each
 * other, the criteria and the state in step. Public On...Changed methods record one setting at a
 * time in both stores, and ApplyFilters then sends the whole criteria to the service and asks it
 * to apply them to the grid. Product lists fill the combo lists and set the temperature range,
 * converted to Fahrenheit when not metric. The sync methods behind GetCurrentFilterState and
 * ApplyFilterState copy one store into the other.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelteDex;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;using PelteDex.RenraBex.RenraBex.UI.Controls.Filters;
using TelnoBex.Classes;
using DevExpress.XtraLayout;

/// <summary>
/// Holds no grid of its own: control references arrive through InitializeTemperatureControls, and
/// the WinExplorerView is passed into each call that needs it. Several public members only forward
/// to an internal or private method with the same job.
/// </summary>
internal sealed class FilterUiManager : IFilterUIManager
{
    /// <summary>
    /// Does all grid work: clearing, the system, discontinued, temperature and property filters,
    /// and the final ApplyFiltersToGrid. This class only decides which values to pass.
    /// </summary>
    private readonly IFilterService _filterService;
    private readonly ILogger _logger;

    /// <summary>
    /// The criteria handed to the service. Values pass through Clone on the way in
    /// (SetFilterCriteria, UpdateFilterCriteria) and out (GetFilterCriteria), while the reset
    /// methods call Reset on this instance in place.
    /// </summary>
    private ProductFilterCriteria _currentCriteria;
    /// <summary>
    /// Parallel record of the same settings in the form the UI uses. Unlike the criteria, it is
    /// handed out and taken in by reference (GetCurrentFilterState, ApplyFilterState). The reset
    /// methods replace it with a new object, so a reference obtained before a reset no longer
    /// follows this manager.
    /// </summary>
    private FilterState _currentFilterState;

    // UI Controls (stored as references)
    private RangeTrackBarControl _temperatureRange;
    /// <summary>
    /// These stay null until BindTemperatureControls runs. Every use of them below checks for null
    /// first, so the temperature code does nothing for any control that was not supplied.
    /// </summary>
    private SpinEdit _minTempSpinEdit;
    private SpinEdit _maxTempSpinEdit;
    private CheckEdit _minTempEnabledCheckEdit;
    private CheckEdit _maxTempEnabledCheckEdit;
    /// <summary>
    /// Shown only while at least one of the two bound temperature checkboxes is ticked; see
    /// UpdateTemperatureControlsEnabledState.
    /// </summary>
    private LayoutControlGroup _metricTemperatureDisplayGroup;

    #region Initialization

    /// <summary>
    /// Inicializar FilterUiManager
    /// </summary>
    internal FilterUiManager(IFilterService filterService, ILogger logger)
    {
        // Both dependencies are required and checked here. The criteria and state start as new
        // default objects, so every method can read them before any initialization call.
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _currentCriteria = new ProductFilterCriteria();
        _currentFilterState = new FilterState();
    }

    /// <summary>
    /// Inicializar controles de temperatura
    /// </summary>
    public void InitializeTemperatureControls(RangeTrackBarControl temperatureRange, SpinEdit minTempSpinEdit, 
        SpinEdit maxTempSpinEdit, CheckEdit minTempEnabledCheckEdit, CheckEdit maxTempEnabledCheckEdit, 
        LayoutControlGroup metricTemperatureDisplayGroup)
    {
        // Forwards only; the internal method stores the references and attaches the handlers.
        BindTemperatureControls(temperatureRange, minTempSpinEdit, maxTempSpinEdit,
            minTempEnabledCheckEdit, maxTempEnabledCheckEdit, metricTemperatureDisplayGroup);
    }

    /// <summary>
    /// Conectar controles de temperatura y sus eventos
    /// </summary>
    internal void BindTemperatureControls(RangeTrackBarControl temperatureRange, SpinEdit minTempSpinEdit, 
        SpinEdit maxTempSpinEdit, CheckEdit minTempEnabledCheckEdit, CheckEdit maxTempEnabledCheckEdit, 
        LayoutControlGroup metricTemperatureDisplayGroup)
    {
        try
        {
            _logger.Debug("🌡️ FilterUIManager.InitializeTemperatureControls - Using provided control references");

            // All references are stored before any handler is attached, because each handler reads
            // the other fields (for example the checkboxes or the track bar) when it fires.
            _temperatureRange = temperatureRange;
            _minTempSpinEdit = minTempSpinEdit;
            _maxTempSpinEdit = maxTempSpinEdit;
            _minTempEnabledCheckEdit = minTempEnabledCheckEdit;
            _maxTempEnabledCheckEdit = maxTempEnabledCheckEdit;
            _metricTemperatureDisplayGroup = metricTemperatureDisplayGroup;

            // Wire up events
            if (_temperatureRange != null)
            {
                // Handlers are added with += and never removed in this class, so binding the same
                // controls a second time subscribes each handler twice.
                _temperatureRange.EditValueChanged += OnTemperatureRangeTrackBarChanged;
            }

            if (_minTempSpinEdit != null)
            {
                _minTempSpinEdit.EditValueChanged += OnTemperatureMinSpinEditChanged;
            }

            if (_maxTempSpinEdit != null)
            {
                _maxTempSpinEdit.EditValueChanged += OnTemperatureMaxSpinEditChanged;
            }

            if (_minTempEnabledCheckEdit != null)
            {
                _minTempEnabledCheckEdit.CheckedChanged += OnTemperatureMinEnabledChanged;
            }

            if (_maxTempEnabledCheckEdit != null)
            {
                _maxTempEnabledCheckEdit.CheckedChanged += OnTemperatureMaxEnabledChanged;
            }

            _logger.Info("✅ FilterUIManager temperature controls initialization completed");
        }
        catch (Exception ex)
        {
            // Unlike the control event handlers, this method rethrows after logging, so a binding
            // failure reaches the caller.
            _logger.Error($"❌ Error initializing FilterUIManager temperature controls: {ex.Message}", ex);
            throw;
        }
    }

    #endregion

    #region UI Event Handlers

    /// <summary>
    /// Handler: Cambios en TrackBar de temperatura
    /// </summary>
    private void OnTemperatureRangeTrackBarChanged(object sender, EventArgs e)
    {
        try
        {
            // Both casts are soft. A sender that is not a RangeTrackBarControl, or an edit value
            // that is not a TrackBarRange, leads to the early return below.
            var rangeTrackBar = sender as RangeTrackBarControl;
            var trackBarRange = rangeTrackBar?.EditValue as DevExpress.XtraEditors.Repository.TrackBarRange;

            // isMetric records only whether the sender carries a TrackBarRange; no unit setting is
            // read. When it is false, the handler returns before touching the criteria or the
            // state.
            bool isMetric;
            if (null == rangeTrackBar)
            {
                isMetric = false;
            }
            else
            {
                object editValue = rangeTrackBar.EditValue;
                isMetric = (editValue is DevExpress.XtraEditors.Repository.TrackBarRange) ? true : false;
            }
            if (!isMetric)
            {
                return;
            }

            // trackBarRange is non-null here, because isMetric was true only when the same
            // EditValue passed the TrackBarRange type test.
            _logger.Debug($"🌡️ TrackBar changed: Min={trackBarRange.Minimum}, Max={trackBarRange.Maximum}");

            // ✅ ACTUALIZAR CRITERIO DE FILTRO
            _currentCriteria.Temperature.MinTemperature = trackBarRange.Minimum;
            _currentCriteria.Temperature.MaxTemperature = trackBarRange.Maximum;

            // ✅ ACTUALIZAR ESTADO FILTRO
            _currentFilterState.MinTemperature = trackBarRange.Minimum;
            _currentFilterState.MaxTemperature = trackBarRange.Maximum;

            // ✅ ACTUALIZAR SPINEDITS SIN DISPARAR EVENTOS
            if (_minTempSpinEdit != null && _minTempSpinEdit.Value != trackBarRange.Minimum)
            {
                // The write happens only when the values differ. If it raises the spin edit's
                // EditValueChanged, the min handler assigns a new TrackBarRange back, which can
                // run this handler again; that time both spins already match and the chain stops.
                // Example: dragging to 10..40 while the spins show 0..40 writes 10 to the min
                // spin, the min handler sets TrackBarRange(10,40), and the repeat call finds
                // nothing to write.
                _minTempSpinEdit.Value = trackBarRange.Minimum;
            }
            if (_maxTempSpinEdit != null && _maxTempSpinEdit.Value != trackBarRange.Maximum)
            {
                _maxTempSpinEdit.Value = trackBarRange.Maximum;
            }

            // ✅ SINCRONIZAR ESTADOS HABILITADOS
            _currentCriteria.Temperature.IsMinEnabled = _minTempEnabledCheckEdit?.Checked ?? false;
            // Only the criteria's enabled flags are refreshed here, from the checkboxes; the
            // FilterState's enabled flags are left alone. A checkbox that was never bound counts
            // as unchecked.
            _currentCriteria.Temperature.IsMaxEnabled = _maxTempEnabledCheckEdit?.Checked ?? false;
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, as in every control event handler in this class, so
            // no exception leaves the DevExpress event.
            _logger.Error($"❌ Error in temperature TrackBar changed: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Handler: Cambios en SpinEdit mínimo
    /// </summary>
    private void OnTemperatureMinSpinEditChanged(object sender, EventArgs e)
    {
        try
        {
            var spinEdit = sender as SpinEdit;
            if (spinEdit == null) return;

            // The decimal spin value is cast to int, which truncates toward zero: 12.7 becomes 12
            // and -3.9 becomes -3.
            int minTemp = (int)spinEdit.Value;
            _logger.Debug($"🌡️ Min SpinEdit changed: {minTemp}");

            // ✅ ACTUALIZAR CRITERIO DE FILTRO
            _currentCriteria.Temperature.MinTemperature = minTemp;

            // ✅ ACTUALIZAR ESTADO FILTRO
            _currentFilterState.MinTemperature = minTemp;

            // ✅ ACTUALIZAR TRACKBAR SIN DISPARAR EVENTOS
            if (_temperatureRange != null)
            {
                object editValue = _temperatureRange.EditValue;
                var currentRange = (DevExpress.XtraEditors.Repository.TrackBarRange)null;
                int currentRangeCase;
                // currentRangeCase is 1 only when the edit value is a TrackBarRange, and that is
                // also the only case in which currentRange is set. The branch below depends on
                // this pairing to avoid a null dereference.
                if (editValue is DevExpress.XtraEditors.Repository.TrackBarRange)
                {
                    currentRange = (DevExpress.XtraEditors.Repository.TrackBarRange)editValue;
                    currentRangeCase = 1;
                }
                else
                {
                    currentRangeCase = 0;
                }
                bool currentRangeCheck = currentRangeCase == 1;
                if (currentRangeCheck)
                {
                    // A new TrackBarRange keeps the current maximum and replaces the edit value.
                    // This can run OnTemperatureRangeTrackBarChanged, which rewrites the criteria
                    // and state with the same numbers and finds the spins already equal. Nothing
                    // is written when the track bar holds no TrackBarRange.
                    var newRange = new DevExpress.XtraEditors.Repository.TrackBarRange(minTemp, currentRange.Maximum);
                    _temperatureRange.EditValue = newRange;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in temperature min SpinEdit changed: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Handler: Cambios en SpinEdit máximo
    /// </summary>
    private void OnTemperatureMaxSpinEditChanged(object sender, EventArgs e)
    {
        try
        {
            var spinEdit = sender as SpinEdit;
            if (spinEdit == null) return;

            // Same truncating decimal-to-int cast as in the minimum handler.
            int maxTemp = (int)spinEdit.Value;
            _logger.Debug($"🌡️ Max SpinEdit changed: {maxTemp}");

            // ✅ ACTUALIZAR CRITERIO DE FILTRO
            _currentCriteria.Temperature.MaxTemperature = maxTemp;

            // ✅ ACTUALIZAR ESTADO FILTRO
            _currentFilterState.MaxTemperature = maxTemp;

            // ✅ ACTUALIZAR TRACKBAR SIN DISPARAR EVENTOS
            if (_temperatureRange != null)
            {
                var currentRange = _temperatureRange.EditValue as DevExpress.XtraEditors.Repository.TrackBarRange;
                if (currentRange != null)
                {
                    // Mirror of the minimum handler: the current minimum is kept and only the
                    // maximum is replaced. For example, a range of 0..40 with a new max of 35
                    // becomes 0..35.
                    var newRange = new DevExpress.XtraEditors.Repository.TrackBarRange(
                                            currentRange.Minimum, 
                                            maxTemp);
                     _temperatureRange.EditValue = newRange;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in temperature max SpinEdit changed: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Handler: Cambios en checkbox temperatura mínima habilitada
    /// </summary>
    private void OnTemperatureMinEnabledChanged(object sender, EventArgs e)
    {
        try
        {
            var checkEdit = sender as CheckEdit;
            if (checkEdit == null) return;

            // The new value goes to both stores, and then all temperature controls are
            // re-evaluated, because their enabled state depends on both checkboxes, not only this
            // one.
            bool isEnabled = checkEdit.Checked;
            _logger.Debug($"🌡️ Min enabled changed: {isEnabled}");

            // ✅ ACTUALIZAR CRITERIO DE FILTRO
            _currentCriteria.Temperature.IsMinEnabled = isEnabled;

            // ✅ ACTUALIZAR ESTADO FILTRO
            _currentFilterState.TemperatureMinEnabled = isEnabled;

            // ✅ ACTUALIZAR ESTADO UI
            UpdateTemperatureControlsEnabledState();
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in temperature min enabled changed: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Handler: Cambios en checkbox temperatura máxima habilitada
    /// </summary>
    private void OnTemperatureMaxEnabledChanged(object sender, EventArgs e)
    {
        try
        {
            var checkEdit = sender as CheckEdit;
            if (checkEdit == null) return;

            // Same flow as the minimum checkbox, writing the max flags of both stores before the
            // shared re-evaluation.
            bool isEnabled = checkEdit.Checked;
            _logger.Debug($"🌡️ Max enabled changed: {isEnabled}");

            // ✅ ACTUALIZAR CRITERIO DE FILTRO
            _currentCriteria.Temperature.IsMaxEnabled = isEnabled;

            // ✅ ACTUALIZAR ESTADO FILTRO
            _currentFilterState.TemperatureMaxEnabled = isEnabled;

            // ✅ ACTUALIZAR ESTADO UI
            UpdateTemperatureControlsEnabledState();
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in temperature max enabled changed: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Actualizar estado de habilitación de controles de temperatura
    /// </summary>
    private void UpdateTemperatureControlsEnabledState()
    {
        try
        {
            // A checkbox that was never bound counts as unchecked, and so does the maximum one
            // below.
            bool minEnabled;
            if (null == _minTempEnabledCheckEdit)
            {
                minEnabled = false;
            }
            else
            {
                minEnabled = _minTempEnabledCheckEdit.Checked;
            }

            bool maxEnabled;
            if (null == _maxTempEnabledCheckEdit)
            {
                maxEnabled = false;
            }
            else
            {
                maxEnabled = _maxTempEnabledCheckEdit.Checked;
            }

            // Example: min checked and max unchecked leaves the track bar enabled, the min spin
            // enabled, the max spin disabled and the display group shown. With both unchecked, all
            // three controls are disabled and the group is hidden.
            bool anyEnabled = minEnabled || maxEnabled;

            // ✅ ACTUALIZAR CONTROLES UI
            if (_temperatureRange != null)
            {
                _temperatureRange.Enabled = anyEnabled;
            }

            if (_minTempSpinEdit != null)
            {
                _minTempSpinEdit.Enabled = minEnabled;
            }

            if (_maxTempSpinEdit != null)
            {
                _maxTempSpinEdit.Enabled = maxEnabled;
            }

            // ✅ ACTUALIZAR VISIBILIDAD GRUPO
            if (_metricTemperatureDisplayGroup != null)
            {
                // Only Always or Never is ever set here, so after this call the group is in one of
                // those two layout states.
                _metricTemperatureDisplayGroup.Visibility = anyEnabled ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error updating temperature controls enabled state: {ex.Message}", ex);
        }
    }

    #endregion

    #region Temperature Range Management

    /// <summary>
    /// Configurar rango de temperatura en UI
    /// </summary>
    public void SetTemperatureRange(int minTemp, int maxTemp, bool useMetric)
    {
        // Forwards only; the internal method does the control, criteria and state updates.
        ApplyTemperatureRange(minTemp, maxTemp, useMetric);
    }

    /// <summary>
    /// Aplicar rango de temperatura a los controles, criterio y estado
    /// </summary>
    internal void ApplyTemperatureRange(int minTemp, int maxTemp, bool useMetric)
    {
        try
        {
            // The unit label appears only in the log text. The numbers are used exactly as given,
            // with no conversion in this method.
            _logger.Debug($"🌡️ SetTemperatureRange: {minTemp} to {maxTemp}, {(useMetric ? "C°" : "F°")}");

            // ✅ CONFIGURAR TRACKBAR
            if (_temperatureRange != null)
            {
                ((DevExpress.XtraEditors.Repository.RepositoryItemTrackBar)_temperatureRange.Properties).Minimum = minTemp;
                ((DevExpress.XtraEditors.Repository.RepositoryItemTrackBar)_temperatureRange.Properties).Maximum = maxTemp;
                // The track bar's limits are set first, and its value then spans the whole new
                // range, so the selection starts fully open. Assigning EditValue can run
                // OnTemperatureRangeTrackBarChanged, which writes the same min and max into the
                // criteria and state.
                _temperatureRange.EditValue = new DevExpress.XtraEditors.Repository.TrackBarRange(minTemp, maxTemp);
            }

            // ✅ CONFIGURAR SPINEDITS
            if (_minTempSpinEdit != null)
            {
                // Both spins get the same limits, so either can take any value in the range; the
                // min spin starts at the low end and the max spin at the high end. Example: -5 and
                // 50 in Celsius, converted by the caller to 23 and 122, give both spins the limits
                // 23..122 with values 23 and 122.
                _minTempSpinEdit.Properties.MinValue = minTemp;
                _minTempSpinEdit.Properties.MaxValue = maxTemp;
                _minTempSpinEdit.Value = minTemp;
            }

            if (_maxTempSpinEdit != null)
            {
                _maxTempSpinEdit.Properties.MinValue = minTemp;
                _maxTempSpinEdit.Properties.MaxValue = maxTemp;
                _maxTempSpinEdit.Value = maxTemp;
            }

            // ✅ ACTUALIZAR CRITERIO DE FILTRO
            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            // None of the control event handlers change the unit flag. It comes only from this and
            // the other range methods, from SyncFilterStateToCriteria, and from
            // OnTemperatureRangeChanged.
            _currentCriteria.Temperature.IsMetricDisplay = useMetric;

            // ✅ ACTUALIZAR ESTADO FILTRO
            _currentFilterState.MinTemperature = minTemp;
            _currentFilterState.MaxTemperature = maxTemp;
            _currentFilterState.UseMetricTemperature = useMetric;

            _logger.Info($"✅ Temperature range configured: {minTemp} to {maxTemp}, {(useMetric ? "C°" : "F°")}");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error setting temperature range: {ex.Message}", ex);
            // Rethrows after logging, unlike the event handlers, so callers see a failure to set
            // the range.
            throw;
        }
    }

    #endregion

    #region IFilterUIManager Implementation

    /// <summary>
    /// Inicializar controles de filtro
    /// </summary>
    public void InitializeFilterControls()
    {
        try
        {
            // Same effect as ResetAllFilters: the criteria are reset in place and the state is
            // replaced by a new default object. Neither method touches the controls or the grid.
            _logger.Info("🎯 FilterUIManager.InitializeFilterControls");

            // ✅ INICIALIZAR ESTADO POR DEFECTO
            _currentCriteria.Reset();
            // Replacing the state, rather than resetting it, means any FilterState returned
            // earlier by GetCurrentFilterState is detached from this manager from here on.
            _currentFilterState = new FilterState();

            _logger.Info("✅ Filter controls initialization completed");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error initializing filter controls: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Resetear todos los filtros de forma centralizada
    /// </summary>
    public void ResetAllFilters()
    {
        try
        {
            _logger.Info("🔄 ResetAllFilters called");

            _currentCriteria.Reset();
            _currentFilterState = new FilterState();

            _logger.Info("✅ All filters reset successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in ResetAllFilters: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Resetear a estado por defecto de la aplicación (System=Automatic, Discontinued=false)
    /// </summary>
    public void ResetToDefaultApplicationState(string defaultSystem = "Automatic", bool defaultShowDiscontinued = false)
    {
        try
        {
            // Works like ResetAllFilters, then writes the given system and discontinued values
            // into the criteria and into a new state. Nothing is sent to the grid.
            _logger.Info($"🔄 ResetToDefaultApplicationState: System={defaultSystem}, ShowDiscontinued={defaultShowDiscontinued}");

            // Reset completo
            _currentCriteria.Reset();

            // ✅ APLICAR DEFAULTS
            _currentCriteria.System = defaultSystem;
            _currentCriteria.ShowDiscontinued = defaultShowDiscontinued;

            // ✅ RECREAR FILTER STATE LIMPIO
            _currentFilterState = new FilterState();
            // The state gets the same two defaults, so both stores agree right after this call.
            _currentFilterState.SystemValue = defaultSystem;
            _currentFilterState.ShowDiscontinued = defaultShowDiscontinued;

            _logger.Info("✅ Default application state restored");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in ResetToDefaultApplicationState: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Resetear a estado por defecto y aplicar al grid de forma atómica
    /// </summary>
    public void ResetToDefaultApplicationStateAndApply(WinExplorerView winExplorerView, string defaultSystem = "Automatic", bool defaultShowDiscontinued = false)
    {
        try
        {
            // Steps run in this order: the grid filters are cleared through the service, both
            // stores are reset, and then only the system and discontinued filters are applied. No
            // other criteria are sent to the grid here.
            _logger.Info($"🔄 ResetToDefaultApplicationStateAndApply: System={defaultSystem}, ShowDiscontinued={defaultShowDiscontinued}");

            // 1. Limpiar filtros del grid
            _filterService.ClearAllFilters(winExplorerView);

            // 2. Resetear criterios y estado
            ResetToDefaultApplicationState(defaultSystem, defaultShowDiscontinued);

            // 3. Aplicar filtros por defecto
            _filterService.ApplySystemFilter(winExplorerView, defaultSystem);
            _filterService.ApplyDiscontinuedFilter(winExplorerView, defaultShowDiscontinued);

            _logger.Info("✅ Default application state restored and applied atomically");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in ResetToDefaultApplicationStateAndApply: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Rellenar las listas de filtros a partir de los productos
    /// </summary>
    public void ResetFiltersFromData(BindingList<ProductNew> products)
    {
        // A null or empty list logs a warning and returns before the clearing below, so the
        // existing combo lists stay as they were.
        if (products == null || products.Count == 0)
        {
            _logger?.Warning("⚠️ No products data for filter initialization");
            return;
        }

        try
        {
            // The lists reached through frmProductSelector are cleared here and refilled below,
            // except environmentsList, which this method clears but does not refill. An exception
            // part-way through is logged and not rethrown, which can leave the lists partly
            // filled.
            frmProductSelector.typeList.Clear();
            frmProductSelector.seriesList.Clear();
            frmProductSelector.environmentsList.Clear();
            frmProductSelector.panoramicsList.Clear();
            frmProductSelector.analyticsComputeCapabilitiesList.Clear();
            frmProductSelector.resolutionsList.Clear();
            frmProductSelector.officialTypeList.Clear();

            // Series and categories are taken as they are, without the empty-string filtering used
            // for the later lists, so a blank or null value becomes an entry of its own.
            var series = products.Select(p => p.Series).Distinct().OrderBy(s => s).ToList();

            // ✅ Use Category for types
            var categories = products.Select(p => p.Category).Distinct().OrderBy(c => c).ToList();

            // ✅ OfficialCategories para tipos oficiales
            var officialCategories = products
                .SelectMany(p => p.Properties?.OfficialCategories ?? Enumerable.Empty<string>())
                .Where(c => !string.IsNullOrEmpty(c))
                .Distinct()
                .OrderBy(c => c)
                .ToList();

            // Products without Properties are skipped before PanCameraType is read, and empty
            // names are dropped.
            var panoramics = products
                .Where(p => p.Properties != null)
                .Select(p => p.Properties.PanCameraType)
                .Where(pan => !string.IsNullOrEmpty(pan))
                .Distinct()
                .OrderBy(pan => pan)
                .ToList();

            // SelectMany flattens each product's AnalyticsComputeCapability collection, so a
            // product with several capabilities contributes each one. Repeats across products
            // collapse in Distinct.
            var analytics = products
                .Where(p => p.Properties?.AnalyticsComputeCapability != null)
                .SelectMany(p => p.Properties.AnalyticsComputeCapability)
                .Where(a => !string.IsNullOrEmpty(a))
                .Distinct()
                .OrderBy(a => a)
                .ToList();

            // Resolutions are sorted as strings, not by pixel count: "1080p..." comes before
            // "2160p...", then "360p", "480p" and "720p...".
            var resolutions = products
                .Where(p => p.Properties != null && !string.IsNullOrEmpty(p.Properties.MaxResolution))
                .Select(p => p.Properties.MaxResolution)
                .Distinct()
                .OrderBy(r => r)
                .ToList();

            // Each list gets "All" at index 0 after sorting, so it always appears first whatever
            // the sort order.
            officialCategories.Insert(0, "All");

            series.Insert(0, "All");
            categories.Insert(0, "All");
            panoramics.Insert(0, "All");
            analytics.Insert(0, "All");
            resolutions.Insert(0, "All");
            // Inserting at 1 after "All" is already at 0 gives the panoramics the order All, Any,
            // then the sorted names.
            panoramics.Insert(1, "Any");

            // Runs after "All" is inserted; "All" matches no case and stays unchanged. For
            // example, "1080p (FHD)" becomes "1080p (FHD) | FHD" in the list that feeds
            // resolutionsList.
            AddGenericFilterCombosFixed(ref resolutions);
            foreach (var id in officialCategories.Where(id => !string.IsNullOrEmpty(id)))
            {
                frmProductSelector.officialTypeList.Add(new Types { 
                    value = id
                });
            }

            // Category values fill typeList, while officialTypeList above is filled from
            // OfficialCategories.
            foreach (var cat in categories)
            {
                frmProductSelector.typeList.Add(new Types { 
                    value = cat 
                });
            }

            foreach (var s in series)
            {
                frmProductSelector.seriesList.Add(new Series { 
                    value = s 
                });
            }

            foreach (var p in panoramics.Where(pan => !string.IsNullOrEmpty(pan)))
            {
                frmProductSelector.panoramicsList.Add(new Panoramics { 
                    value = p 
                });
            }

            foreach (var a in analytics.Where(an => !string.IsNullOrEmpty(an)))
            {
                frmProductSelector.analyticsComputeCapabilitiesList.Add(new GenericItem
                {
                    value = a
                });
            }

            foreach (var r in resolutions.Where(res => !string.IsNullOrEmpty(res)))
            {
                frmProductSelector.resolutionsList.Add(new GenericItem { 
                    value = r 
                });
            }

            // The counts include the added "All" entry, so a catalogue with 3 distinct series logs
            // Series=4.
            _logger?.Info(
                $"✅ Filters initialized: Series={series.Count}, Categories={categories.Count}, OfficialCategories={officialCategories.Count}");
        }
        catch (Exception ex)
        {
            _logger?.Error($"❌ Error initializing filters from data: {ex.Message}");
        }
    }

    /// <summary>
    /// Actualizar controles de rango de temperatura en UI
    /// </summary>
    public void UpdateTemperatureRangeControls(bool isMetric, int minTemp, int maxTemp)
    {
        try
        {
            // Writes the criteria and state, then ApplyTemperatureRange writes the same values
            // again and also sets the controls' limits and values.
            _logger.Info($"🌡️ UpdateTemperatureRangeControls: {minTemp} - {maxTemp}, {(isMetric ? "C°" : "F°")}");

            // ✅ ACTUALIZAR CRITERIO DE FILTRO
            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            _currentCriteria.Temperature.IsMetricDisplay = isMetric;

            // ✅ ACTUALIZAR ESTADO FILTRO
            _currentFilterState.MinTemperature = minTemp;
            _currentFilterState.MaxTemperature = maxTemp;
            _currentFilterState.UseMetricTemperature = isMetric;

            // ✅ ACTUALIZAR CONTROLES UI
            ApplyTemperatureRange(minTemp, maxTemp, isMetric);

            _logger.Info("✅ Temperature range controls updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error updating temperature range controls: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de sistema
    /// </summary>
    public void OnSystemFilterChanged(string newSystem)
    {
        try
        {
            _logger.Info($"🔄 OnSystemFilterChanged: {newSystem}");

            // A null system becomes an empty string in the criteria, not "All" as in the other
            // string filters, while the state keeps the raw value. SyncFilterStateToCriteria
            // applies the same mapping, so copying the state back gives the same criteria.
            _currentCriteria.System = newSystem ?? "";
            _currentFilterState.SystemValue = newSystem;

            // Only the two stores change; the grid sees the new value only after ApplyFilters
            // sends the criteria to the service.
            _logger.Info("✅ System filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnSystemFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de discontinuados
    /// </summary>
    public void OnDiscontinuedFilterChanged(bool showDiscontinued)
    {
        try
        {
            _logger.Info($"🔄 OnDiscontinuedFilterChanged: {showDiscontinued}");

            _currentCriteria.ShowDiscontinued = showDiscontinued;
            _currentFilterState.ShowDiscontinued = showDiscontinued;

            _logger.Info("✅ Discontinued filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnDiscontinuedFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de environment
    /// </summary>
    public void OnEnvironmentFilterChanged(string newEnvironment)
    {
        try
        {
            _logger.Info($"🔄 OnEnvironmentFilterChanged: {newEnvironment}");

            // Null maps to "All" in the criteria but is stored as null in the state. The vandal
            // rating, WDR, series, official type, panoramic, analytics and resolution handlers
            // below follow the same split.
            _currentCriteria.Environment = newEnvironment ?? "All";
            _currentFilterState.EnvironmentValue = newEnvironment;

            _logger.Info("✅ Environment filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnEnvironmentFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de vandal rating
    /// </summary>
    public void OnVandalRatingFilterChanged(string newRating)
    {
        try
        {
            _logger.Info($"🔄 OnVandalRatingFilterChanged: {newRating}");

            _currentCriteria.VandalRating = newRating ?? "All";
            _currentFilterState.VandalRating = newRating;

            _logger.Info("✅ Vandal rating filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnVandalRatingFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de wide dynamic range
    /// </summary>
    public void OnWideDynamicRangeFilterChanged(string newWDR)
    {
        try
        {
            _logger.Info($"🔄 OnWideDynamicRangeFilterChanged: {newWDR}");

            _currentCriteria.WideDynamicRange = newWDR ?? "All";
            _currentFilterState.WideDynamicRange = newWDR;

            _logger.Info("✅ Wide dynamic range filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnWideDynamicRangeFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de serie
    /// </summary>
    public void OnSeriesFilterChanged(string newSeries)
    {
        try
        {
            _logger.Info($"🔄 OnSeriesFilterChanged: {newSeries}");

            _currentCriteria.Series = newSeries ?? "All";
            _currentFilterState.SeriesValue = newSeries;

            _logger.Info("✅ Series filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnSeriesFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de tipo
    /// </summary>
    public void OnOfficialTypeFilterChanged(string newOfficialType)
    {
        try
        {
            _logger.Info($"🔄 OnOfficialTypeFilterChanged: {newOfficialType}");

            _currentCriteria.OfficialType = newOfficialType ?? "All";
            _currentFilterState.OfficialTypeValue = newOfficialType;

            _logger.Info("✅ OfficialType filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnOfficialTypeFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de panoramic
    /// </summary>
    public void OnPanoramicFilterChanged(string newPanoramic)
    {
        try
        {
            _logger.Info($"🔄 OnPanoramicFilterChanged: {newPanoramic}");

            // The panoramic combo list also offers "Any"; that value is stored as given, and only
            // null is mapped to "All".
            _currentCriteria.PanoramicValue = newPanoramic ?? "All";
            _currentFilterState.PanoramicValue = newPanoramic;

            _logger.Info("✅ Panoramic filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnPanoramicFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de analytics
    /// </summary>
    public void OnAnalyticsFilterChanged(string newAnalytics)
    {
        try
        {
            _logger.Info($"🔄 OnAnalyticsFilterChanged: {newAnalytics}");

            // The criteria field is AnalyticsComputeCapability and the state field is
            // AnalyticsValue; the two sync methods map between these names.
            _currentCriteria.AnalyticsComputeCapability = newAnalytics ?? "All";
            _currentFilterState.AnalyticsValue = newAnalytics;

            _logger.Info("✅ Analytics filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnAnalyticsFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de resolution
    /// </summary>
    public void OnResolutionFilterChanged(string newResolution)
    {
        try
        {
            _logger.Info($"🔄 OnResolutionFilterChanged: {newResolution}");

            _currentCriteria.Resolution = newResolution ?? "All";
            _currentFilterState.ResolutionValue = newResolution;

            _logger.Info("✅ Resolution filter updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnResolutionFilterChanged: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Ejecutar aplicación de filtros en el grid
    /// </summary>
    public void TriggerFilterApplication(WinExplorerView winExplorerView)
    {
        try
        {
            _logger.Info($"🎯 TriggerFilterApplication: Applying filters to grid");

            // Unlike ApplyFilters, nothing from the criteria is passed to the service before this
            // call.
            _filterService.ApplyFiltersToGrid(winExplorerView);

            _logger.Info($"✅ Filter application completed");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in TriggerFilterApplication: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Configurar rango de temperatura a partir de los productos
    /// </summary>
    public void UpdateTemperatureRangeFromProducts(BindingList<ProductNew> allProducts, bool useMetric)
    {
        // Forwards to the private overload. A null list throws when its Count is read for logging;
        // the exception is logged and rethrown there.
        SetTemperatureRange(allProducts, useMetric);
    }

    /// <summary>
    /// Resetear criterios y limpiar los filtros del grid
    /// </summary>
    public void ResetGridFilters(BindingList<ProductNew> products, WinExplorerView winExplorerView)
    {
        // Forwards only; see ResetCriteriaAndGrid for the order of reset, range recalculation and
        // grid clearing.
        ResetCriteriaAndGrid(products, winExplorerView);
    }

    /// <summary>
    /// Actualizar criterios de búsqueda
    /// </summary>
    public void UpdateFilterCriteria(ProductFilterCriteria criteria)
    {
        // Forwards to StoreFilterCriteria. Null gives a default criteria and a logged warning; the
        // FilterState is not updated to match.
        StoreFilterCriteria(criteria);
    }

    /// <summary>
    /// Aplicar criterios actuales al grid
    /// </summary>
    public void ApplyFilters(WinExplorerView winExplorerView)
    {
        ApplyCriteria(winExplorerView);
    }

    /// <summary>
    /// Aplicar filtro de sistema
    /// </summary>
    public void ApplySystemFilter(WinExplorerView winExplorerView, BindingList<ProductNew> products, string newSystem, bool showDiscontinued)
    {
        EvaluateSystemFilter(winExplorerView, products, newSystem, showDiscontinued);
    }

    /// <summary>
    /// Obtener criterio de filtro actual
    /// </summary>
    public ProductFilterCriteria GetFilterCriteria()
    {
        // Returns a Clone rather than the field itself.
        var criteria = _currentCriteria.Clone();
        return criteria;
    }

    /// <summary>
    /// Establecer criterio de filtro actual
    /// </summary>
    public void SetFilterCriteria(ProductFilterCriteria criteria)
    {
        // Same effect as UpdateFilterCriteria, without logging: null gives a new default criteria.
        // The FilterState is not updated to match.
        _currentCriteria = criteria?.Clone() ?? new ProductFilterCriteria();
    }

    #endregion

    #region Core Methods

    /// <summary>
    /// Establecer rango de temperatura a partir de DisplayTemperature de los productos
    /// </summary>
    private void SetTemperatureRange(BindingList<ProductNew> products, bool useMetric)
    {
        try
        {
            // products.Count is read here, so a null list fails at once; the exception is logged
            // and rethrown by the catch below.
            _logger.Info($"🌡️ SetTemperatureRange original logic: {products.Count} products, metric={useMetric}");

            // Both values start at 0, so if no product has Properties the range is 0..0, or 32..32
            // after Fahrenheit conversion.
            int maxTemp = 0;
            int minTemp = 0;
            var productsWithProperties = products.Where(p => p.Properties != null).ToList();
            if (productsWithProperties.Count > 0)
            {
                // ✅ NO CONVERSION NECESSARY : Datos ya vienen en el formato correcto
                maxTemp = productsWithProperties.Max(p => p.Properties.DisplayTemperatureMax);
                minTemp = productsWithProperties.Min(p => p.Properties.DisplayTemperatureMin);
            }

            if (!useMetric) // Convert to Fahrenheit solo si es Imperial
            {
                // Celsius to Fahrenheit in double, then cast to int, which truncates toward zero:
                // -40 stays -40, 50 becomes 122, 1 gives 33.8 and so 33, and -18 gives -0.4 and so
                // 0.
                minTemp = (int)(minTemp * 9.0 / 5.0 + 32);
                maxTemp = (int)(maxTemp * 9.0 / 5.0 + 32);
            }

            // ApplyTemperatureRange below writes these values again. Writing them here first means
            // the criteria hold the new range even if the control updates there throw.
            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            _currentCriteria.Temperature.IsMetricDisplay = useMetric;

            ApplyTemperatureRange(minTemp, maxTemp, useMetric);

            _logger.Info(
                $"✅ Temperature range fixed: {minTemp} to {maxTemp}, {(useMetric ? "C°" : "F°")}");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error updating temperature range controls: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Resetear criterios, recalcular rango de temperatura y limpiar todos los filtros del grid
    /// </summary>
    private void ResetCriteriaAndGrid(BindingList<ProductNew> products, WinExplorerView winExplorerView)
    {
        try
        {
            _logger.Info("🎯 FilterUIManager.ResetFilterCriteria");

            // ✅ Reset criteria to defaults, keeping the current display unit
            bool useMetric = _currentCriteria.Temperature.IsMetricDisplay;
            _currentCriteria.Reset();
            _currentCriteria.Temperature.IsMetricDisplay = useMetric;

            if (products != null)
            {
                // Uses the unit flag kept across Reset, so the new range is in the unit shown
                // before.
                UpdateTemperatureRangeForProducts(products);
            }

            // A null view skips the grid clearing, but the criteria reset and range recalculation
            // above still take effect.
            if (winExplorerView != null)
            {
                // ✅ CLEAR ALL FILTERS
                winExplorerView.ActiveFilter.Clear();

                // ✅ CLEAR COLUMN FILTERS
                for (int i = 0; i < winExplorerView.Columns.Count; i++)
                {
                    // Each column's FilterInfo is replaced with a new, empty ColumnFilterInfo,
                    // which removes per-column filters in addition to the ActiveFilter cleared
                    // above. The FilterState is not reset by this method.
                    DevExpress.XtraGrid.Columns.GridColumn column = winExplorerView.Columns[i];
                    if (column != null)
                    {
                        column.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
                    }
                }
            }

            _logger.Info("✅ All filters cleared from grid successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error clearing all filters from grid: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Establecer criterios de búsqueda
    /// </summary>
    private void StoreFilterCriteria(ProductFilterCriteria criteria)
    {
        try
        {
            _logger.Info("🎯 FilterUIManager.SetFilterCriteria");

            // A non-null value is stored as a Clone. Null is not an error here; it becomes a new
            // default criteria.
            if (criteria != null)
            {
                // ✅ Store criteria copy
                _currentCriteria = criteria.Clone();
                _logger.Info("✅ Filter criteria updated and stored");
            }
            else
            {
                _logger.Warning("⚠️ Null criteria provided, using default");
                _currentCriteria = new ProductFilterCriteria();
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in SetFilterCriteria: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Aplicar criterios actuales mediante el servicio
    /// </summary>
    private void ApplyCriteria(WinExplorerView winExplorerView)
    {
        try
        {
            // Sends each part of the criteria to the service in a fixed order and only then calls
            // ApplyFiltersToGrid. Example: min enabled at 10, max disabled and track bar limits
            // -20..50 give a temperature filter of 10..50. DayAndNight and Tpm are held in the
            // criteria but are not among the values passed to ApplyPropertyFilters.
            _logger.Info("🎯 FilterUIManager.ApplyCriteria - OVERLOAD 1");

            // ✅ APPLY SYSTEM AND DISCONTINUED FILTERS
            _filterService.ApplySystemFilter(winExplorerView, _currentCriteria.System);
            _filterService.ApplyDiscontinuedFilter(winExplorerView, _currentCriteria.ShowDiscontinued);

            // ✅ APPLY TEMPERATURE FILTER
            if (_currentCriteria.Temperature.IsMinEnabled || _currentCriteria.Temperature.IsMaxEnabled)
            {
                // A bound whose checkbox is cleared is widened to the full range of the track bar.
                _filterService.ApplyTemperatureFilter(winExplorerView, 
                    _currentCriteria.Temperature.IsMinEnabled ? _currentCriteria.Temperature.MinTemperature : _temperatureRange?.Properties.Minimum ?? _currentCriteria.Temperature.MinTemperature,
                    _currentCriteria.Temperature.IsMaxEnabled ? _currentCriteria.Temperature.MaxTemperature : _temperatureRange?.Properties.Maximum ?? _currentCriteria.Temperature.MaxTemperature,
                    _currentCriteria.Temperature.IsMetricDisplay);
            }

            // ✅ APPLY PROPERTY FILTERS
            _filterService.ApplyPropertyFilters(winExplorerView,
                _currentCriteria.Environment,
                _currentCriteria.VandalRating,
                _currentCriteria.WideDynamicRange,
                _currentCriteria.AudioSupport,
                _currentCriteria.Lightfinder,
                _currentCriteria.Zipstream,
                _currentCriteria.StainlessSteel,
                _currentCriteria.PvcFree,
                _currentCriteria.ReplaceableLens);

            // ✅ APPLY FILTERS TO GRID
            _filterService.ApplyFiltersToGrid(winExplorerView);

            _logger.Info("✅ Criteria applied successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in ApplyCriteria: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Calcular productos con filtro de sistema y registrar el resultado
    /// </summary>
    private void EvaluateSystemFilter(WinExplorerView winExplorerView, BindingList<ProductNew> products, string newSystem, bool showDiscontinued)
    {
        try
        {
            _logger.Info(
                $"🎯 FilterUIManager.ApplySystemFilter - System={newSystem}, ShowDiscontinued={showDiscontinued}");

            // Only logging follows: the service's filtered list is counted beside the grid's
            // DataRowCount, and this method changes neither the criteria nor the state.
            var filteredProducts = _filterService.GetProductsWithSystemFilter(products, newSystem, showDiscontinued);

            // ✅ LOG RESULTS
            var totalGrid = winExplorerView.DataRowCount;
            var filteredCount = filteredProducts.Count;
            var resultMessage = $"Grid products: {totalGrid}, filtered results: {filteredCount}";

            _logger.Info($"✅ Filtro aplicado - {resultMessage}");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in ApplySystemFilter: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Recalcular rango de temperatura si hay productos
    /// </summary>
    private void UpdateTemperatureRangeForProducts(BindingList<ProductNew> products)
    {
        try
        {
            _logger.Info("🌡️ Updating temperature range from products");

            // products?.Count > 0 is false for both null and an empty list, so in those cases the
            // range stays as it was. The unit comes from the criteria flag, which
            // ResetCriteriaAndGrid restores before calling.
            if (products?.Count > 0)
            {
                SetTemperatureRange(products, _currentCriteria.Temperature.IsMetricDisplay);
            }

            _logger.Info("✅ Temperature range updated from products");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error updating temperature range from products: {ex.Message}");
            throw;
        }
    }

    #endregion

    #region FilterState Management

    /// <summary>
    /// Sincronizar FilterState del UI al ProductFilterCriteria
    /// </summary>
    private void SyncFilterStateToCriteria()
    {
        // Each string field of the state is copied into the criteria with the same null defaults
        // as the On...FilterChanged handlers: "" for System and "All" for the others.
        string syncSystemTypeValue;
        if (null == _currentFilterState.SystemValue)
        {
            syncSystemTypeValue = "";
        }
        else
        {
            syncSystemTypeValue = _currentFilterState.SystemValue;
        }
        _currentCriteria.System = syncSystemTypeValue;
        _currentCriteria.ShowDiscontinued = _currentFilterState.ShowDiscontinued;

        string syncEnvValue;
        if (null == _currentFilterState.EnvironmentValue)
        {
            syncEnvValue = "All";
        }
        else
        {
            syncEnvValue = _currentFilterState.EnvironmentValue;
        }
        _currentCriteria.Environment = syncEnvValue;

        string syncVrValue;
        if (null == _currentFilterState.VandalRating)
        {
            syncVrValue = "All";
        }
        else
        {
            syncVrValue = _currentFilterState.VandalRating;
        }
        _currentCriteria.VandalRating = syncVrValue;

        string syncWdrValue;
        if (null == _currentFilterState.WideDynamicRange)
        {
            syncWdrValue = "All";
        }
        else
        {
            syncWdrValue = _currentFilterState.WideDynamicRange;
        }
        _currentCriteria.WideDynamicRange = syncWdrValue;

        string syncTypeValue;
        if (null == _currentFilterState.SeriesValue)
        {
            syncTypeValue = "All";
        }
        else
        {
            syncTypeValue = _currentFilterState.SeriesValue;
        }
        _currentCriteria.Series = syncTypeValue;

        string syncOfficialTypeValue;
        if (null == _currentFilterState.OfficialTypeValue)
        {
            syncOfficialTypeValue = "All";
        }
        else
        {
            syncOfficialTypeValue = _currentFilterState.OfficialTypeValue;
        }
        _currentCriteria.OfficialType = syncOfficialTypeValue;

        string syncPanValue;
        if (null == _currentFilterState.PanoramicValue)
        {
            syncPanValue = "All";
        }
        else
        {
            syncPanValue = _currentFilterState.PanoramicValue;
        }
        _currentCriteria.PanoramicValue = syncPanValue;

        string syncAnalyticsValue;
        if (null == _currentFilterState.AnalyticsValue)
        {
            syncAnalyticsValue = "All";
        }
        else
        {
            syncAnalyticsValue = _currentFilterState.AnalyticsValue;
        }
        _currentCriteria.AnalyticsComputeCapability = syncAnalyticsValue;

        string syncResValue;
        if (null == _currentFilterState.ResolutionValue)
        {
            syncResValue = "All";
        }
        else
        {
            syncResValue = _currentFilterState.ResolutionValue;
        }
        _currentCriteria.Resolution = syncResValue;

        // Sync temperature settings
        _currentCriteria.Temperature.MinTemperature = _currentFilterState.MinTemperature;
        // Temperatures and both enabled flags are copied as they are, with no range or order
        // check.
        _currentCriteria.Temperature.MaxTemperature = _currentFilterState.MaxTemperature;
        _currentCriteria.Temperature.IsMetricDisplay = _currentFilterState.UseMetricTemperature;
        _currentCriteria.Temperature.IsMinEnabled = _currentFilterState.TemperatureMinEnabled;
        _currentCriteria.Temperature.IsMaxEnabled = _currentFilterState.TemperatureMaxEnabled;

        // Sync property filters
        foreach (var filter in _currentFilterState.PropertyFilters)
        {
            // Only keys present in PropertyFilters are copied; a property with no entry keeps its
            // current criteria value. Types outside these eight cases, such as SiteDesigner, are
            // ignored.
            switch (filter.Key)
            {
                case PropertyFilterType.AudioSupport:
                    _currentCriteria.AudioSupport = filter.Value;
                    break;
                case PropertyFilterType.Lightfinder:
                    _currentCriteria.Lightfinder = filter.Value;
                    break;
                case PropertyFilterType.Zipstream:
                    _currentCriteria.Zipstream = filter.Value;
                    break;
                case PropertyFilterType.StainlessSteel:
                    _currentCriteria.StainlessSteel = filter.Value;
                    break;
                case PropertyFilterType.PvcFree:
                    _currentCriteria.PvcFree = filter.Value;
                    break;
                case PropertyFilterType.ReplaceableLens:
                    _currentCriteria.ReplaceableLens = filter.Value;
                    break;
                case PropertyFilterType.DayAndNight:
                    _currentCriteria.DayAndNight = filter.Value;
                    break;
                case PropertyFilterType.TPM:
                    _currentCriteria.Tpm = filter.Value;
                    break;
            }
        }
    }

    /// <summary>
    /// Sincronizar ProductFilterCriteria al FilterState del UI
    /// </summary>
    private void SyncCriteriaToFilterState()
    {
        // Copies every field with no null mapping, so strings go across exactly as the criteria
        // hold them.
        _currentFilterState.SystemValue = _currentCriteria.System;
        _currentFilterState.ShowDiscontinued = _currentCriteria.ShowDiscontinued;
        _currentFilterState.EnvironmentValue = _currentCriteria.Environment;
        _currentFilterState.VandalRating = _currentCriteria.VandalRating;
        _currentFilterState.WideDynamicRange = _currentCriteria.WideDynamicRange;
        _currentFilterState.SeriesValue = _currentCriteria.Series;
        _currentFilterState.OfficialTypeValue = _currentCriteria.OfficialType;
        _currentFilterState.PanoramicValue = _currentCriteria.PanoramicValue;
        _currentFilterState.AnalyticsValue = _currentCriteria.AnalyticsComputeCapability;
        _currentFilterState.ResolutionValue = _currentCriteria.Resolution;

        // Temperature
        _currentFilterState.MinTemperature = _currentCriteria.Temperature.MinTemperature;
        _currentFilterState.MaxTemperature = _currentCriteria.Temperature.MaxTemperature;
        _currentFilterState.UseMetricTemperature = _currentCriteria.Temperature.IsMetricDisplay;
        _currentFilterState.TemperatureMinEnabled = _currentCriteria.Temperature.IsMinEnabled;
        _currentFilterState.TemperatureMaxEnabled = _currentCriteria.Temperature.IsMaxEnabled;

        // Property filters
        _currentFilterState.PropertyFilters[PropertyFilterType.AudioSupport] = _currentCriteria.AudioSupport;
        // Indexer assignment adds or overwrites an entry, so after this block all eight keys exist
        // in PropertyFilters. Any other key, such as SiteDesigner, keeps its earlier value.
        _currentFilterState.PropertyFilters[PropertyFilterType.Lightfinder] = _currentCriteria.Lightfinder;
        _currentFilterState.PropertyFilters[PropertyFilterType.Zipstream] = _currentCriteria.Zipstream;
        _currentFilterState.PropertyFilters[PropertyFilterType.StainlessSteel] = _currentCriteria.StainlessSteel;
        _currentFilterState.PropertyFilters[PropertyFilterType.PvcFree] = _currentCriteria.PvcFree;
        _currentFilterState.PropertyFilters[PropertyFilterType.ReplaceableLens] = _currentCriteria.ReplaceableLens;
        _currentFilterState.PropertyFilters[PropertyFilterType.DayAndNight] = _currentCriteria.DayAndNight;
        _currentFilterState.PropertyFilters[PropertyFilterType.TPM] = _currentCriteria.Tpm;
    }

    /// <summary>
    /// Añadir etiqueta genérica UHD/HD/FHD a las resoluciones
    /// </summary>
    private static void AddGenericFilterCombosFixed(ref List<string> resolutionsList)
    {
        // Matches whole strings only and appends in place. "All" and any resolution not listed
        // stay as they are. Example: "720p (HD)" becomes "720p (HD) | HD", and "480p (HD)" and
        // "360p" are also tagged HD.
        for (int i = 0; i < resolutionsList.Count; i++)
        {
            string currentItem = resolutionsList[i];
            switch (currentItem)
            {
                case "2160p (UHD 4K)":
                    resolutionsList[i] += " | UHD";
                    break;
                case "1080p (FHD)":
                    resolutionsList[i] += " | FHD";
                    break;
                case "720p (HD)":
                    resolutionsList[i] += " | HD";
                    break;
                case "480p (HD)":
                    resolutionsList[i] += " | HD";
                    break;
                case "360p":
                    resolutionsList[i] += " | HD";
                    break;
            }
        }
    }

    /// <summary>
    /// Obtiene el estado actual consistente entre UI y criterios
    /// </summary>
    public FilterState GetCurrentFilterState()
    {
        try
        {
            // Sincronizar criterios al estado
            if (_currentCriteria != null)
            {
                // The criteria overwrite the state before it is returned, so the result reflects
                // the criteria, not the controls. The returned object is the field itself, so
                // changes a caller makes to it also change this manager's state.
                SyncCriteriaToFilterState();
            }

            return _currentFilterState;
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error getting current filter state: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Aplicar estado al UI de filtros
    /// </summary>
    public void ApplyFilterState(FilterState filterState)
    {
        try
        {
            _logger.Info("🔄 ApplyFilterState called");

            // A null state is logged and ignored, leaving both stores unchanged.
            if (filterState == null)
            {
                _logger.Warning("⚠️ Null filter state provided");
                return;
            }

            // The caller's object becomes the state itself, not a copy, and the criteria are then
            // rebuilt from it. Later changes the caller makes to that object therefore affect this
            // manager.
            _currentFilterState = filterState;
            SyncFilterStateToCriteria();

            _logger.Info("✅ Filter state applied");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error applying filter state: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de filtro de propiedad específica
    /// </summary>
    public void OnPropertyFilterChanged(PropertyFilterType filterType, bool isEnabled)
    {
        try
        {
            _logger.Info($"🔄 OnPropertyFilterChanged: {filterType} = {isEnabled}");

            // SiteDesigner, and any type not among the cases, leaves the criteria untouched, yet
            // every type is still recorded in the state below.
            switch (filterType)
            {
                case PropertyFilterType.AudioSupport:
                    _currentCriteria.AudioSupport = isEnabled;
                    break;
                case PropertyFilterType.Lightfinder:
                    _currentCriteria.Lightfinder = isEnabled;
                    break;
                case PropertyFilterType.Zipstream:
                    _currentCriteria.Zipstream = isEnabled;
                    break;
                case PropertyFilterType.StainlessSteel:
                    _currentCriteria.StainlessSteel = isEnabled;
                    break;
                case PropertyFilterType.PvcFree:
                    _currentCriteria.PvcFree = isEnabled;
                    break;
                case PropertyFilterType.ReplaceableLens:
                    _currentCriteria.ReplaceableLens = isEnabled;
                    break;
                case PropertyFilterType.DayAndNight:
                    _currentCriteria.DayAndNight = isEnabled;
                    break;
                case PropertyFilterType.TPM:
                    _currentCriteria.Tpm = isEnabled;
                    break;
                case PropertyFilterType.SiteDesigner:
                    // SiteDesigner not used in criteria
                    break;
            }

            _currentFilterState.PropertyFilters[filterType] = isEnabled;
            _logger.Info($"🔄 OnPropertyFilterChanged: {filterType} updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnPropertyFilterChanged for {filterType}: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Manejar cambio de rango de temperatura
    /// </summary>
    public void OnTemperatureRangeChanged(int minTemp, int maxTemp, bool isMetric)
    {
        try
        {
            _logger.Info($"🔄 OnTemperatureRangeChanged: {minTemp} to {maxTemp}, {(isMetric ? "C°" : "F°")}");

            // Unlike the control handlers, this sets both enabled flags to true, so a later
            // ApplyFilters sends a temperature filter unless a checkbox handler clears a flag
            // first. The controls themselves are not updated here.
            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            _currentCriteria.Temperature.IsMetricDisplay = isMetric;
            _currentCriteria.Temperature.IsMinEnabled = true;
            _currentCriteria.Temperature.IsMaxEnabled = true;

            _currentFilterState.MinTemperature = minTemp;
            _currentFilterState.MaxTemperature = maxTemp;
            _currentFilterState.UseMetricTemperature = isMetric;
            _currentFilterState.TemperatureMinEnabled = true;
            _currentFilterState.TemperatureMaxEnabled = true;

            _logger.Info("✅ Temperature range updated");
        }
        catch (Exception ex)
        {
            _logger.Error($"❌ Error in OnTemperatureRangeChanged: {ex.Message}");
            throw;
        }
    }

    #endregion
}
