using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using PelteDex;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using TelnoBex.Classes;
using System.Windows.Forms; // For Control.Enabled property

/// <summary>
/// Manages all filter UI controls (temperature, environment, ratings) and their event handling.
/// Provides centralized filter management for the AxisProductBrowser plugin.
/// </summary>
internal sealed class FilterUIManager : IFilterUIManager
{
    private readonly IFilterService _filterService;
    private readonly ILogger _logger;
    private ProductFilterCriteria _currentFilters;
    private FilterState _currentFilterState;

    // UI Control References
    private RangeTrackBarControl _trackBar;
    private SpinEdit _spinMin;
    private SpinEdit _spinMax;
    private CheckEdit _chkUseMin;
    private CheckEdit _chkUseMax;
    private LayoutControlGroup _tempGroup;

    /// <summary>
    /// Initializes a new instance of the FilterUIManager class.
    /// </summary>
    /// <param name="filterService">The filter service for business logic operations.</param>
    /// <param name="logger">The logger instance for diagnostic logging.</param>
    internal FilterUIManager(IFilterService filterService, ILogger logger)
    {
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _currentFilters = new ProductFilterCriteria();
        _currentFilterState = new FilterState();
    }

    /// <summary>
    /// Stores the temperature filter UI controls and attaches their event handlers.
    /// </summary>
    internal void BindTemperatureControls(
        RangeTrackBarControl trackBar,
        SpinEdit spinMin,
        SpinEdit spinMax,
        CheckEdit chkUseMin,
        CheckEdit chkUseMax,
        LayoutControlGroup tempGroup)
    {
        // Calling this more than once adds the handlers again, so each change would then be
        // handled once per call. Null controls are stored as given and skipped here and in every
        // handler.
        try
        {
            _logger.Debug("FilterUIManager: Initializing temperature controls");

            _trackBar = trackBar;
            _spinMin = spinMin;
            _spinMax = spinMax;
            _chkUseMin = chkUseMin;
            _chkUseMax = chkUseMax;
            _tempGroup = tempGroup;

            if (_trackBar != null)
                _trackBar.EditValueChanged += OnTrackBarEditValueChanged;
            if (_spinMin != null)
                _spinMin.EditValueChanged += OnSpinMinEditValueChanged;
            if (_spinMax != null)
                _spinMax.EditValueChanged += OnSpinMaxEditValueChanged;
            if (_chkUseMin != null)
                _chkUseMin.CheckedChanged += OnChkUseMinCheckedChanged;
            if (_chkUseMax != null)
                _chkUseMax.CheckedChanged += OnChkUseMaxCheckedChanged;

            _logger.Info("FilterUIManager: Temperature controls initialized successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error initializing temperature controls", ex);
            throw;
        }
    }

    /// <summary>
    /// Handles temperature track bar edit value changed events.
    /// </summary>
    /// <param name="sender">The track bar control that raised the event.</param>
    /// <param name="e">Event arguments containing the new edit value.</param>
    private void OnTrackBarEditValueChanged(object sender, EventArgs e)
    {
        try
        {
            // The track bar and the spin edits update each other. The equality checks below stop
            // the loop: a spin change sets the track bar, this handler then finds the spin values
            // already equal and leaves them alone.
            var track = sender as RangeTrackBarControl;
            
            // Only process events from the actual track bar
            if (track == null) return;
            
            var value = track.EditValue;
            var isRange = value is TrackBarRange;
            
            // Values that are not a TrackBarRange, such as a null value before the first range is
            // set, are ignored, and both models keep their previous range.
            if (!isRange) return;

            var range = (TrackBarRange)value;
            _logger.Debug($"FilterUIManager: Temp range changed: {range.Minimum}-{range.Maximum}");

            // Both models take the same range so that GetCurrentFilterState and the grid filter
            // agree without a later sync.
            _currentFilters.Temperature.MinTemperature = range.Minimum;
            _currentFilters.Temperature.MaxTemperature = range.Maximum;
            _currentFilterState.MinTemperature = range.Minimum;
            _currentFilterState.MaxTemperature = range.Maximum;

            // The value is only written when it differs. Writing it every time would raise the
            // spin handler, which writes the track bar again.
            if (_spinMin != null && _spinMin.Value != range.Minimum)
                _spinMin.Value = range.Minimum;
            if (_spinMax != null && _spinMax.Value != range.Maximum)
                _spinMax.Value = range.Maximum;

            // The enable flags come from the checkboxes at the moment of the drag, so they stay
            // correct even if a checkbox change was missed. An unbound checkbox counts as
            // unchecked.
            _currentFilters.Temperature.IsMinEnabled = _chkUseMin?.Checked ?? false;
            _currentFilters.Temperature.IsMaxEnabled = _chkUseMax?.Checked ?? false;
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling track bar change", ex);
        }
    }

    /// <summary>
    /// Handles temperature spin minimum edit value changed events.
    /// </summary>
    /// <param name="sender">The spin edit control that raised the event.</param>
    /// <param name="e">Event arguments containing the new edit value.</param>
    private void OnSpinMinEditValueChanged(object sender, EventArgs e)
    {
        try
        {
            var spin = sender as SpinEdit;
            
            // Only process events from the actual spin control
            if (spin == null) return;
            
            // The spin value is cast to int, which truncates the fraction. For example, -12.7
            // becomes -12.
            int minVal = (int)spin.Value;
            _logger.Debug($"FilterUIManager: Spin Min changed: {minVal}");

            _currentFilters.Temperature.MinTemperature = minVal;
            _currentFilterState.MinTemperature = minVal;

            // Setting the track bar raises OnTrackBarEditValueChanged. That handler writes the
            // same minimum into both models again and then finds the spin already equal, so the
            // exchange stops after one round.
            var value = _trackBar?.EditValue;
            if (value is TrackBarRange)
            {
                var current = (TrackBarRange)value;
                // Only the minimum changes here. The track bar's current maximum is kept.
                var newRange = new TrackBarRange(minVal, current.Maximum);
                _trackBar.EditValue = newRange;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling spin min change", ex);
        }
    }

    /// <summary>
    /// Handles temperature spin maximum edit value changed events.
    /// </summary>
    /// <param name="sender">The spin edit control that raised the event.</param>
    /// <param name="e">Event arguments containing the new edit value.</param>
    private void OnSpinMaxEditValueChanged(object sender, EventArgs e)
    {
        try
        {
            var spin = sender as SpinEdit;
            
            // Only process events from the actual spin control
            if (spin == null) return;
            
            // The spin value is cast to int, which truncates the fraction.
            int maxVal = (int)spin.Value;
            _logger.Debug($"FilterUIManager: Spin Max changed: {maxVal}");

            _currentFilters.Temperature.MaxTemperature = maxVal;
            _currentFilterState.MaxTemperature = maxVal;

            var value = _trackBar?.EditValue;
            if (value is TrackBarRange)
            {
                var current = (TrackBarRange)value;
                // Only the maximum changes here. The track bar's current minimum is kept. Setting
                // EditValue raises the track bar handler once more.
                var newRange = new TrackBarRange(current.Minimum, maxVal);
                _trackBar.EditValue = newRange;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling spin max change", ex);
        }
    }

    /// <summary>
    /// Handles temperature minimum checkbox checked changed events.
    /// Updates UI control states based on the minimum temperature filter enable/disable state.
    /// </summary>
    /// <param name="sender">The checkbox control that raised the event.</param>
    /// <param name="e">Event arguments containing the new checked state.</param>
    private void OnChkUseMinCheckedChanged(object sender, EventArgs e)
    {
        try
        {
            var chk = sender as CheckEdit;
            
            // Only process events from the actual checkbox control
            if (chk == null) return;
            
            bool enabled = chk.Checked;
            _logger.Debug($"FilterUIManager: Chk Use Min changed: {enabled}");

            // The criteria and the saved state both take the flag, so a state saved after this
            // change restores the same checkbox.
            _currentFilters.Temperature.IsMinEnabled = enabled;
            _currentFilterState.TemperatureMinEnabled = enabled;

            UpdateUIControlStates();
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling Use Min toggle", ex);
        }
    }

    /// <summary>
    /// Handles temperature maximum checkbox checked changed events.
    /// Updates UI control states based on the maximum temperature filter enable/disable state.
    /// </summary>
    /// <param name="sender">The checkbox control that raised the event.</param>
    /// <param name="e">Event arguments containing the new checked state.</param>
    private void OnChkUseMaxCheckedChanged(object sender, EventArgs e)
    {
        try
        {
            var chk = sender as CheckEdit;
            
            // Only process events from the actual checkbox control
            if (chk == null) return;
            
            bool enabled = chk.Checked;
            _logger.Debug($"FilterUIManager: Chk Use Max changed: {enabled}");

            _currentFilters.Temperature.IsMaxEnabled = enabled;
            _currentFilterState.TemperatureMaxEnabled = enabled;

            UpdateUIControlStates();
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling Use Max toggle", ex);
        }
    }

    /// <summary>
    /// Updates the enabled state of UI controls based on filter settings.
    /// Enables/disables controls based on which filters are active and toggles the temperature group visibility.
    /// </summary>
    private void UpdateUIControlStates()
    {
        try
        {
            // The checkbox values are read here instead of the models, so the enabled and visible
            // states follow what the user sees.
            var minEnabled = _chkUseMin?.Checked ?? false;
            var maxEnabled = _chkUseMax?.Checked ?? false;

            // Enable track bar if at least one filter is active
            if (_trackBar != null)
                _trackBar.Enabled = minEnabled || maxEnabled;

            // Enable individual spin controls based on their respective filters
            if (_spinMin != null)
                _spinMin.Enabled = minEnabled;
            if (_spinMax != null)
                _spinMax.Enabled = maxEnabled;

            // The whole temperature group is hidden while both checkboxes are unchecked, and shown
            // as soon as either one is checked.
            if (_tempGroup != null)
                _tempGroup.Visibility = (minEnabled || maxEnabled) ? LayoutVisibility.Always : LayoutVisibility.Never;
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error updating UI control states", ex);
        }
    }

    /// <summary>
    /// Initializes temperature filter UI controls with event handlers.
    /// </summary>
    /// <param name="trackBar">Range track bar control for temperature range selection.</param>
    /// <param name="spinMin">Spin edit control for minimum temperature value.</param>
    /// <param name="spinMax">Spin edit control for maximum temperature value.</param>
    /// <param name="chkUseMin">Check edit control to enable/disable minimum temperature filtering.</param>
    /// <param name="chkUseMax">Check edit control to enable/disable maximum temperature filtering.</param>
    /// <param name="tempGroup">Layout control group containing temperature controls.</param>
    public void InitializeTemperatureControls(
        RangeTrackBarControl trackBar,
        SpinEdit spinMin,
        SpinEdit spinMax,
        CheckEdit chkUseMin,
        CheckEdit chkUseMax,
        LayoutControlGroup tempGroup)
    {
        // This is the public entry point for the interface. The binding and the handler wiring
        // live in BindTemperatureControls.
        BindTemperatureControls(trackBar, spinMin, spinMax, chkUseMin, chkUseMax, tempGroup);
    }

    /// <summary>
    /// Sets the temperature range values programmatically.
    /// Updates both UI controls and filter state.
    /// </summary>
    /// <param name="minTemp">The minimum temperature value to set.</param>
    /// <param name="maxTemp">The maximum temperature value to set.</param>
    /// <param name="useMetric">Whether to display temperatures in metric (Celsius) or imperial (Fahrenheit).</param>
    public void SetTemperatureRange(int minTemp, int maxTemp, bool useMetric)
    {
        // This runs through the same path as the data-driven refresh, so the bounds, the values
        // and both models change together.
        ApplyTemperatureRangeInternal(minTemp, maxTemp, useMetric);
    }

    /// <summary>
    /// Applies the temperature range to the UI controls and to the filter models.
    /// </summary>
    /// <param name="minTemp">The minimum temperature value to set.</param>
    /// <param name="maxTemp">The maximum temperature value to set.</param>
    /// <param name="useMetric">Whether to display temperatures in metric (Celsius) or imperial (Fahrenheit).</param>
    internal void ApplyTemperatureRangeInternal(int minTemp, int maxTemp, bool useMetric)
    {
        try
        {
            // The range is written to the controls first, then to both models.
            _logger.Debug($"FilterUIManager: SetTemperatureRangeWithoutEvents - min:{minTemp}, max:{maxTemp}, metric:{(useMetric ? "Celsius" : "Fahrenheit")}");

            // Update UI controls
            if (_trackBar != null)
            {
                // The bounds are set before EditValue so that the new range lies inside the
                // allowed limits when it is assigned. Setting EditValue raises
                // OnTrackBarEditValueChanged when the bar is bound, which also copies the range
                // into both models and the spin edits.
                _trackBar.Properties.Minimum = minTemp;
                _trackBar.Properties.Maximum = maxTemp;
                _trackBar.EditValue = new TrackBarRange(minTemp, maxTemp);
            }

            if (_spinMin != null)
            {
                // MinValue and MaxValue are set before Value so the new value is not limited by
                // the old bounds. Both spins share the full range, so either spin can be moved
                // anywhere inside it.
                _spinMin.Properties.MinValue = minTemp;
                _spinMin.Properties.MaxValue = maxTemp;
                _spinMin.Value = minTemp;
            }

            if (_spinMax != null)
            {
                _spinMax.Properties.MinValue = minTemp;
                _spinMax.Properties.MaxValue = maxTemp;
                _spinMax.Value = maxTemp;
            }

            // Update both models ensuring consistency between current filters and state
            _currentFilters.Temperature.MinTemperature = minTemp;
            _currentFilters.Temperature.MaxTemperature = maxTemp;
            // The unit flag is only set here. The track bar handler never changes it.
            _currentFilters.Temperature.IsMetricDisplay = useMetric;

            _currentFilterState.MinTemperature = minTemp;
            _currentFilterState.MaxTemperature = maxTemp;
            _currentFilterState.UseMetricTemperature = useMetric;

            _logger.Info($"FilterUIManager: Temperature range set without events - min:{minTemp}, max:{maxTemp}, metric:{(useMetric ? "Celsius" : "Fahrenheit")}");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error in SetTemperatureRangeWithoutEvents", ex);
            throw;
        }
    }

    /// <summary>
    /// Initializes filter controls to their default state.
    /// </summary>
    public void InitializeFilterControls()
    {
        try
        {
            _logger.Info("FilterUIManager: Initializing filter controls to default state");

            // Reset all filter criteria to default values
            _currentFilters.Reset();
            
            // Reset filter state to default values
            _currentFilterState = new FilterState();
            
            _logger.Info("FilterUIManager: Filter controls initialization completed successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error initializing filter controls - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Resets all selected filters to default values.
    /// </summary>
    public void ResetAllFilters()
    {
        try
        {
            _logger.Info("FilterUIManager: Resetting all filters to default values");

            // Reset filter criteria to default values
            _currentFilters.Reset();
            
            // Reset filter state to default values
            _currentFilterState = new FilterState();
            
             _logger.Info("FilterUIManager: All filters reset successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error resetting filters - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Updates temperature range controls to actual data values while preserving minimum constraints.
    /// Ensures maximum values are optimized for user experience while keeping minimum temperature requirements.
    /// </summary>
    /// <param name="enabled">Whether the temperature range filter should be enabled.</param>
    /// <param name="minTemp">The minimum temperature value for the range.</param>
    /// <param name="maxTemp">The maximum temperature value for the range.</param>
    public void UpdateTemperatureRangeControls(bool enabled, int minTemp, int maxTemp)
    {
        try
        {
            // In this method the enabled parameter is used as the metric flag. The log therefore
            // prints Celsius when enabled is true.
            _logger.Info($"FilterUIManager: UpdateTemperatureRangeControls called with min:{minTemp}, max:{maxTemp}, metric:{(enabled ? "Celsius" : "Fahrenheit")}");

            // Update the current filter criteria
            _currentFilters.Temperature.MinTemperature = minTemp;
            _currentFilters.Temperature.MaxTemperature = maxTemp;
            _currentFilters.Temperature.IsMetricDisplay = enabled;

            // Update the current filter state
            _currentFilterState.MinTemperature = minTemp;
            _currentFilterState.MaxTemperature = maxTemp;
            _currentFilterState.UseMetricTemperature = enabled;

            // Use centralized temperature control update method
            ApplyTemperatureRangeInternal(minTemp, maxTemp, enabled);
            
            _logger.Info($"FilterUIManager: Temperature range controls updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Error in UpdateTemperatureRangeControls - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Handles system filter changes from the UI.
    /// </summary>
    /// <param name="system">New system filter value.</param>
    public void OnSystemFilterChanged(string system)
    {
        try
        {
            _logger.Info("FilterUIManager: System filter changed to: " + system);
            
            // The criteria never hold null: a null system becomes "Automatic". The saved state
            // keeps the null, and SyncUIWithFilterState maps it to the same default.
            _currentFilters.System = system ?? "Automatic";
            _currentFilterState.SystemValue = system;
            
            _logger.Info("FilterUIManager: System filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling system filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles discontinued filter changes from the UI.
    /// </summary>
    /// <param name="showDiscontinued">Whether to show discontinued products.</param>
    public void OnDiscontinuedFilterChanged(bool showDiscontinued)
    {
        try
        {
            _logger.Info("FilterUIManager: Discontinued filter changed to: " + showDiscontinued);
            
            // Both models take the value so that the saved state and the criteria agree.
            _currentFilters.ShowDiscontinued = showDiscontinued;
            _currentFilterState.ShowDiscontinued = showDiscontinued;
            
            _logger.Info("FilterUIManager: Discontinued filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling discontinued filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles environment filter changes from the UI.
    /// </summary>
    /// <param name="environment">New environment filter value.</param>
    public void OnEnvironmentFilterChanged(string environment)
    {
        try
        {
            _logger.Info("FilterUIManager: Environment filter changed to: " + environment);
            
            // A null value becomes "All" in the criteria while the state keeps the null. The other
            // string filters below follow the same rule with the same default.
            _currentFilters.Environment = environment ?? "All";
            _currentFilterState.EnvironmentValue = environment;
            
            _logger.Info("FilterUIManager: Environment filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling environment filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles vandal rating filter changes from the UI.
    /// </summary>
    /// <param name="vandalRating">New vandal rating filter value.</param>
    public void OnVandalRatingFilterChanged(string vandalRating)
    {
        try
        {
            _logger.Info("FilterUIManager: Vandal rating filter changed to: " + vandalRating);
            
            _currentFilters.VandalRating = vandalRating ?? "All";
            _currentFilterState.VandalRating = vandalRating;
            
            _logger.Info("FilterUIManager: Vandal rating filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling vandal rating filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles wide dynamic range filter changes from the UI.
    /// </summary>
    /// <param name="wideDynamicRange">New wide dynamic range filter value.</param>
    public void OnWideDynamicRangeFilterChanged(string wideDynamicRange)
    {
        try
        {
            _logger.Info("FilterUIManager: Wide dynamic range filter changed to: " + wideDynamicRange);
            
            _currentFilters.WideDynamicRange = wideDynamicRange ?? "All";
            _currentFilterState.WideDynamicRange = wideDynamicRange;
            
            _logger.Info("FilterUIManager: Wide dynamic range filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling wide dynamic range filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles series filter changes from the UI.
    /// </summary>
    /// <param name="series">New series filter value.</param>
    public void OnSeriesFilterChanged(string series)
    {
        try
        {
            _logger.Info("FilterUIManager: Series filter changed to: " + series);
            
            // The state stores the raw value, so a null series is saved as null and restored as
            // "All".
            _currentFilters.Series = series ?? "All";
            _currentFilterState.SeriesValue = series;
            
            _logger.Info("FilterUIManager: Series filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling series filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles official type filter changes from the UI.
    /// </summary>
    /// <param name="officialType">New official type filter value.</param>
    public void OnOfficialTypeFilterChanged(string officialType)
    {
        try
        {
            _logger.Info("FilterUIManager: Official type filter changed to: " + officialType);
            
            _currentFilters.OfficialType = officialType ?? "All";
            _currentFilterState.OfficialTypeValue = officialType;
            
            _logger.Info("FilterUIManager: Official type filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling official type filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles panoramic filter changes from the UI.
    /// </summary>
    /// <param name="panoramic">New panoramic filter value.</param>
    public void OnPanoramicFilterChanged(string panoramic)
    {
        try
        {
            _logger.Info("FilterUIManager: Panoramic filter changed to: " + panoramic);
            
            // The panoramic list built in ResetFiltersFromData also offers "None", which passes
            // through unchanged.
            _currentFilters.PanoramicValue = panoramic ?? "All";
            _currentFilterState.PanoramicValue = panoramic;
            
            _logger.Info("FilterUIManager: Panoramic filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling panoramic filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles analytics filter changes from the UI.
    /// </summary>
    /// <param name="analytics">New analytics filter value.</param>
    public void OnAnalyticsFilterChanged(string analytics)
    {
        try
        {
            _logger.Info("FilterUIManager: Analytics filter changed to: " + analytics);
            
            // The criteria property is AnalyticsComputeCapability, while the state property is
            // AnalyticsValue.
            _currentFilters.AnalyticsComputeCapability = analytics ?? "All";
            _currentFilterState.AnalyticsValue = analytics;
            
            _logger.Info("FilterUIManager: Analytics filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling analytics filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Handles resolution filter changes from the UI.
    /// </summary>
    /// <param name="resolution">New resolution filter value.</param>
    public void OnResolutionFilterChanged(string resolution)
    {
        try
        {
            _logger.Info("FilterUIManager: Resolution filter changed to: " + resolution);
            
            _currentFilters.Resolution = resolution ?? "All";
            _currentFilterState.ResolutionValue = resolution;
            
            _logger.Info("FilterUIManager: Resolution filter updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error handling resolution filter change - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Triggers application of current filters to the grid view.
    /// </summary>
    /// <param name="view">Grid view to apply filters to.</param>
    public void TriggerFilterApplication(WinExplorerView view)
    {
        try
        {
            _logger.Info("FilterUIManager: Triggering filter application to grid");
            
            // Apply current filters to the grid
            _filterService.ApplyFiltersToGrid(view);
            
            _logger.Info("FilterUIManager: Filter application triggered successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error triggering filter application - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Updates temperature range controls based on available product data.
    /// </summary>
    /// <param name="data">Product collection to analyze for temperature ranges.</param>
    /// <param name="useMetric">True to use Celsius, false for Fahrenheit.</param>
    public void UpdateProductTemperatures(BindingList<ProductNew> data, bool useMetric)
    {
        UpdateTemperatureRangeControlsWithConstraints(data, useMetric);
    }

    /// <summary>
    /// Resets the filter criteria and clears all filters of the grid view.
    /// </summary>
    /// <param name="products">Loaded products used to refresh the temperature range.</param>
    /// <param name="view">Grid view whose filters are cleared.</param>
    public void ResetGridFilters(BindingList<ProductNew> products, WinExplorerView view)
    {
        ResetGridFiltersCore(products, view);
    }

    /// <summary>
    /// Replaces the current filter criteria with a copy of the given criteria.
    /// </summary>
    /// <param name="criteria">The criteria to apply.</param>
    public void ApplyCriteria(ProductFilterCriteria criteria)
    {
        ApplyCriteriaCore(criteria);
    }

    /// <summary>
    /// Applies the current filter criteria to the grid view.
    /// </summary>
    /// <param name="view">Grid view to apply filters to.</param>
    public void ApplyFiltersToView(WinExplorerView view)
    {
        ApplyFiltersToViewCore(view);
    }

    /// <summary>
    /// Logs how many products are shown compared to the products matching the system filter.
    /// </summary>
    public void ReportFilteredProductCount(WinExplorerView view, BindingList<ProductNew> products, string system, bool showDiscontinued)
    {
        ReportFilteredProductCountCore(view, products, system, showDiscontinued);
    }

    /// <summary>
    /// Gets a copy of the current filter criteria.
    /// </summary>
    public ProductFilterCriteria GetCriteria()
    {
        // A clone is returned so callers cannot change the manager's criteria through the result.
        return _currentFilters.Clone();
    }

    /// <summary>
    /// Sets the current filter criteria to a copy of the given criteria, or to defaults when null.
    /// </summary>
    public void SetCriteria(ProductFilterCriteria criteria)
    {
        // Unlike ApplyCriteria, this logs nothing. Both methods fall back to defaults on null.
        _currentFilters = criteria?.Clone() ?? new ProductFilterCriteria();
    }

    /// <summary>
    /// Updates temperature range control values based on available product data.
    /// </summary>
    /// <param name="data">Product collection to analyze for temperature ranges.</param>
    /// <param name="useMetric">True to use Celsius, false for Fahrenheit.</param>
    private void UpdateTemperatureRangeControlsWithConstraints(BindingList<ProductNew> data, bool useMetric)
    {
        try
        {
            // Data must not be null here: a null list throws on Count, and the exception is
            // rethrown after logging.
            _logger.Info($"FilterUIManager: Analyzing temperature range from {data.Count} products, metric: {useMetric}");

            // With no products, both limits stay 0. In Fahrenheit this becomes a 32..32 range.
            int maxTemp = 0;
            int minTemp = 0;
            if (data.Count > 0)
            {
                // Find temperature extremes across entire product dataset
                maxTemp = data.Max(p => p.Properties.DisplayTemperatureMax);
                // Both extremes are taken across all products. The minimum is the lowest
                // DisplayTemperatureMin and the maximum is the highest DisplayTemperatureMax, so
                // the range covers every product.
                minTemp = data.Min(p => p.Properties.DisplayTemperatureMin);
            }

            // Convert temperatures based on display preference
            if (!useMetric)
            {
                // Convert from Celsius to Fahrenheit: F = C × 9/5 + 32
                minTemp = (int)((minTemp * 9.0 / 5.0) + 32);
                maxTemp = (int)((maxTemp * 9.0 / 5.0) + 32);
            }

            // ApplyTemperatureRangeInternal writes these again. The state is updated only there.
            _currentFilters.Temperature.MinTemperature = minTemp;
            _currentFilters.Temperature.MaxTemperature = maxTemp;
            _currentFilters.Temperature.IsMetricDisplay = useMetric;

            ApplyTemperatureRangeInternal(minTemp, maxTemp, useMetric);

            _logger.Info($"FilterUIManager: Temperature controls updated with min:{minTemp}, max:{maxTemp}, metric:{(useMetric ? "Celsius" : "Fahrenheit")}");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Error in UpdateTemperatureRangeControls - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Resets the filter criteria, refreshes the temperature range from the products and clears the grid filters.
    /// </summary>
    private void ResetGridFiltersCore(BindingList<ProductNew> products, WinExplorerView view)
    {
        try
        {
            _logger.Info("FilterUIManager: Resetting grid filters");

            // The reset runs before the refresh, so the refresh reads IsMetricDisplay as it is
            // after Reset, not the unit that was in use before.
            _currentFilters.Reset();

            if (products != null)
                RefreshTemperatureRangeFromData(products);

            if (view != null)
            {
                // Clearing ActiveFilter alone can leave per-column filter info behind. Each column
                // is therefore given a fresh ColumnFilterInfo.
                view.ActiveFilter.Clear();
                for (int i = 0; i < view.Columns.Count; i++)
                {
                    var column = view.Columns[i];
                    if (column != null)
                        column.FilterInfo = new ColumnFilterInfo();
                }
            }

            _logger.Info("FilterUIManager: Grid filters reset successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error resetting grid filters - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Replaces the current filter criteria with a copy of the given criteria, or with defaults when null.
    /// </summary>
    private void ApplyCriteriaCore(ProductFilterCriteria criteria)
    {
        try
        {
            _logger.Info("FilterUIManager: Applying filter criteria");

            if (criteria != null)
            {
                // The criteria are cloned so that later changes by the caller do not reach the
                // manager.
                _currentFilters = criteria.Clone();
                _logger.Info("FilterUIManager: Filter criteria applied successfully");
            }
            else
            {
                _logger.Warning("FilterUIManager: Null filter criteria provided, using defaults");
                _currentFilters = new ProductFilterCriteria();
            }
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error applying filter criteria - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Applies system, discontinued, temperature and property filters to the grid view.
    /// </summary>
    private void ApplyFiltersToViewCore(WinExplorerView view)
    {
        try
        {
            _logger.Info("FilterUIManager: Applying current filters to view");

            // The system and discontinued filters are always applied. The temperature filter is
            // only applied when at least one bound is enabled.
            _filterService.ApplySystemFilter(view, _currentFilters.System);
            _filterService.ApplyDiscontinuedFilter(view, _currentFilters.ShowDiscontinued);

            if (_currentFilters.Temperature.IsMinEnabled || _currentFilters.Temperature.IsMaxEnabled)
            {
                // Both bounds are passed even when only one checkbox is enabled. The unit flag
                // tells the service how to read them.
                _filterService.ApplyTemperatureFilter(view, _currentFilters.Temperature.MinTemperature, _currentFilters.Temperature.MaxTemperature, _currentFilters.Temperature.IsMetricDisplay);
            }

            // Only these property filters are passed to the service. DayAndNight and Tpm are kept
            // in the criteria and the state but are not part of this call.
            _filterService.ApplyPropertyFilters(view, _currentFilters.Environment, _currentFilters.VandalRating, _currentFilters.WideDynamicRange, _currentFilters.AudioSupport, _currentFilters.Lightfinder, _currentFilters.Zipstream, _currentFilters.StainlessSteel, _currentFilters.PvcFree, _currentFilters.ReplaceableLens);
            // This runs last, after every individual filter has been set on the view.
            _filterService.ApplyFiltersToGrid(view);

            _logger.Info("FilterUIManager: Current filters applied to view successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error applying filters to view - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Logs the number of visible rows against the number of products matching the system filter.
    /// </summary>
    private void ReportFilteredProductCountCore(WinExplorerView view, BindingList<ProductNew> products, string system, bool showDiscontinued)
    {
        try
        {
            _logger.Info($"FilterUIManager: Reporting filtered product count - System: {system}, ShowDiscontinued: {showDiscontinued}");

            // The total counts the products that match only the system and discontinued filters,
            // while the visible count reflects every grid filter. For example, a result of
            // "Showing 12 of 40" means 28 products were removed by the other filters.
            var filteredProducts = _filterService.GetProductsWithSystemFilter(products, system, showDiscontinued);
            int totalCount = filteredProducts.Count;
            // The text is only logged here. It is not shown in the UI.
            int visibleCount = view.DataRowCount;
            string countText = $"Showing {visibleCount} of {totalCount}";

            _logger.Info("FilterUIManager: Filtered product count - " + countText);
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error reporting filtered product count - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Refreshes the temperature range controls from the loaded products using the current unit setting.
    /// </summary>
    private void RefreshTemperatureRangeFromData(BindingList<ProductNew> products)
    {
        try
        {
            _logger.Info("FilterUIManager: Refreshing temperature range from product data");

            // Null or empty product lists leave the current range unchanged instead of collapsing
            // it to 0..0.
            if (products?.Count > 0)
                UpdateTemperatureRangeControlsWithConstraints(products, _currentFilters.Temperature.IsMetricDisplay);

            _logger.Info("FilterUIManager: Temperature range refreshed from product data");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error refreshing temperature range from product data - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Resets all filters to default values and clears the filter state.
    /// </summary>
    public void ResetToDefaultApplicationState(string defaultSystem = "Automatic", bool defaultShowDiscontinued = false)
    {
        try
        {
            // DETAILED INFO LOGGING: - Starting Reset to Default Application State
            _logger.Info($"FilterUIManager: Resetting filters to default application state - System: {defaultSystem}, ShowDiscontinued: {defaultShowDiscontinued}");
            
            // Reset all filters to default values
            _currentFilters.Reset();
            // System and ShowDiscontinued are set after Reset, so the given defaults override
            // whatever Reset leaves.
            _currentFilters.System = defaultSystem;
            _currentFilters.ShowDiscontinued = defaultShowDiscontinued;
            
            // Reset filter state to essential defaults
            _currentFilterState = new FilterState();
            _currentFilterState.SystemValue = defaultSystem;
            _currentFilterState.ShowDiscontinued = defaultShowDiscontinued;
            
            // DETAILED INFO LOGGING: - Complete Reset to Default Application State Success
            _logger.Info("FilterUIManager: Complete reset to default application state successful");
        }
        catch (Exception ex)
        {
            // DETAILED ERROR LOGGING: - Complete Reset to Default Application State Error
            _logger.Error($"FilterUIManager: Error during complete reset to default application state - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Clears the grid filters, resets filter state to defaults and applies the default system and discontinued filters.
    /// </summary>
    /// <param name="view">Grid view to reset and filter.</param>
    /// <param name="defaultSystem">Default automation system for new session</param>
    /// <param name="defaultShowDiscontinued">Default discontinued products visibility</param>
    public void ResetToDefaultApplicationStateAndApply(DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView view, string defaultSystem = "Automatic", bool defaultShowDiscontinued = false)
    {
        try
        {
            // DETAILED INFO LOGGING: - Starting Reset to Default Application State
            _logger.Info($"FilterUIManager: Resetting filters to default application state - System: {defaultSystem}, ShowDiscontinued: {defaultShowDiscontinued}");
            
            // First clear filters in the grid
            _filterService.ClearAllFilters(view);
            
            // Then reset UI filters to defaults
            ResetToDefaultApplicationState(defaultSystem, defaultShowDiscontinued);
            
            // Apply the default system filter (equivalent to PlugInForm_Load)
            _filterService.ApplySystemFilter(view, defaultSystem);
            // Only the system and discontinued filters are applied here. Temperature and property
            // filters stay off until ApplyFiltersToView is called.
            _filterService.ApplyDiscontinuedFilter(view, defaultShowDiscontinued);
            
            // DETAILED INFO LOGGING: - Complete Reset to Default Application State Success
            _logger.Info("FilterUIManager: Complete reset to default application state successful (equivalent to close/reopen)");
        }
        catch (Exception ex)
        {
            // DETAILED ERROR LOGGING: - Complete Reset to Default Application State Error
            _logger.Error($"FilterUIManager: Error during complete reset to default application state - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Resets filters using only data from loaded products.
    /// This method extracts unique values from loaded products to populate filter lists.
    /// </summary>
    /// <param name="products">The loaded product collection to extract data from.</param>
    public void ResetFiltersFromData(BindingList<ProductNew> products)
    {
        // With no products the lists are left as they are rather than emptied, so the previous
        // choices stay available.
        if (products == null || products.Count == 0)
        {
            // The warning uses a null-safe call even though the constructor requires a logger.
            _logger?.Warning("FilterUIManager: Cannot reset filters - no products loaded");
            return;
        }

        // Any exception is logged and swallowed. The lists may then be left cleared or only partly
        // filled.
        try
        {
            // Clear existing lists
            frmProductSelector.typeList.Clear();
            // The lists are static on frmProductSelector and are cleared first so repeated calls
            // do not add duplicates.
            frmProductSelector.seriesList.Clear();
            frmProductSelector.environmentsList.Clear();
            frmProductSelector.panoramicsList.Clear();
            frmProductSelector.analyticsComputeCapabilitiesList.Clear();
            frmProductSelector.resolutionsList.Clear();
            frmProductSelector.officialTypeList.Clear();

            // Extract data from loaded products
            var typeValues = products.Select(p => p.Series).Distinct().OrderBy(id => id).ToList();
            var featureGroupValues = products.Select(p => p.Category).Distinct().OrderBy(id => id).ToList();
            // Empty or missing camera types are dropped before sorting.
            var camValues = products.Select(p => p.Properties?.PanCameraType).Where(id => !string.IsNullOrEmpty(id)).Distinct().OrderBy(id => id).ToList();
            // Products with no OfficialCategories are skipped, and each product can add several
            // categories.
            var officialTypeValues = products.Where(p => p?.Properties?.OfficialCategories != null).SelectMany(p => p?.Properties?.OfficialCategories).Where(id => !string.IsNullOrEmpty(id)).Distinct().OrderBy(id => id).ToList();
            var analyticsValues = products.Where(p => p?.Properties?.AnalyticsComputeCapability != null).SelectMany(p => p?.Properties?.AnalyticsComputeCapability).Where(id => !string.IsNullOrEmpty(id)).Distinct().OrderBy(id => id).ToList();
            var resValues = products.Select(p => p.Properties?.MaxResolution).Where(id => !string.IsNullOrEmpty(id)).Distinct().OrderBy(id => id).ToList();

            // Add "All" options
            typeValues.Insert(0, "All");
            featureGroupValues.Insert(0, "All");
            officialTypeValues.Insert(0, "All");
            camValues.Insert(0, "All");
            // "None" is placed second, so it comes right after "All" and before the sorted camera
            // types.
            camValues.Insert(1, "None");
            analyticsValues.Insert(0, "All");
            resValues.Insert(0, "All");
            
            // Fix planar type naming
            FixupPlanarFiltersType(ref resValues);

            // Populate filter lists
            foreach (var value in officialTypeValues.Where(v => !string.IsNullOrEmpty(v)))
                frmProductSelector.officialTypeList.Add(new Types { value = value });
            foreach (var value in featureGroupValues)
                frmProductSelector.typeList.Add(new Types { value = value });
            foreach (var value in typeValues)
                frmProductSelector.seriesList.Add(new Series { value = value });
            foreach (var value in camValues.Where(v => !string.IsNullOrEmpty(v)))
                frmProductSelector.panoramicsList.Add(new Panoramics { value = value });
            foreach (var value in analyticsValues.Where(v => !string.IsNullOrEmpty(v)))
                frmProductSelector.analyticsComputeCapabilitiesList.Add(new GenericItem { value = value });
            foreach (var value in resValues.Where(v => !string.IsNullOrEmpty(v)))
                frmProductSelector.resolutionsList.Add(new GenericItem { value = value });

            // The labels in this log do not match the lists they count: "Series" prints the
            // category count and "CAM" prints the official type count.
            _logger?.Info($"FilterUIManager: Filters populated - Types: {typeValues.Count}, Series: {featureGroupValues.Count}, CAM: {officialTypeValues.Count}");
        }
        catch (Exception ex)
        {
            _logger?.Error("FilterUIManager: Error extracting filter data from loaded products: " + ex.Message);
        }
    }
    
    /// <summary>
    /// Adds programmatic naming for planar resolution types.
    /// </summary>
    /// <param name="list">Reference to resolution list to modify</param>
    private static void FixupPlanarFiltersType(ref List<string> list)
    {
        // Only the listed labels get a megapixel suffix. For example, "1080p" becomes "1080p
        // (2MP)". Other values, such as "All", pass through unchanged. Because the label changes,
        // the value shown in the list differs from the raw MaxResolution.
        for (int i = 0; i < list.Count; ++i)
        {
            var item = list[i];
            switch (item)
            {
                case "QXGA":
                    list[i] += " (8MP)";
                    break;
                case "1080p":
                    list[i] += " (2MP)";
                    break;
                case "QHD":
                    list[i] += " (4MP)";
                    break;
                case "5MP":
                    list[i] += " (5MP)";
                    break;
                case "4K":
                    list[i] += " (8.3MP)";
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Gets the current filter state as a FilterState model.
    /// </summary>
    /// <returns>The current filter state with all filter values.</returns>
    public FilterState GetCurrentFilterState()
    {
        try
        {
            // Sync current filter criteria into the filter state
            SyncFilterStateWithModels();
            
            // The live instance is returned, not a copy. Changes made by the caller change the
            // manager's state until the next sync overwrites them.
            return _currentFilterState;
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Error getting current filter state - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Applies a filter state to the filter models.
    /// </summary>
    /// <param name="filterState">The filter state to apply.</param>
    public void ApplyFilterState(FilterState filterState)
    {
        try
        {
            _logger.Info("FilterUIManager: Applying filter state to UI controls");

            if (filterState == null)
            {
                _logger.Warning("FilterUIManager: Cannot apply null filter state");
                return;
            }

            // Update current filter state
            _currentFilterState = filterState;
            
            // Sync filter criteria with the provided filter state
            SyncUIWithFilterState();
            
            _logger.Info("FilterUIManager: Filter state applied successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Error applying filter state - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Synchronizes the FilterState model with current filter criteria.
    /// </summary>
    private void SyncFilterStateWithModels()
    {
        _currentFilterState.SystemValue = _currentFilters.System;
        _currentFilterState.ShowDiscontinued = _currentFilters.ShowDiscontinued;
        _currentFilterState.EnvironmentValue = _currentFilters.Environment;
        _currentFilterState.VandalRating = _currentFilters.VandalRating;
        _currentFilterState.WideDynamicRange = _currentFilters.WideDynamicRange;
        _currentFilterState.SeriesValue = _currentFilters.Series;
        _currentFilterState.OfficialTypeValue = _currentFilters.OfficialType;
        _currentFilterState.PanoramicValue = _currentFilters.PanoramicValue;
        _currentFilterState.AnalyticsValue = _currentFilters.AnalyticsComputeCapability;
        _currentFilterState.ResolutionValue = _currentFilters.Resolution;
        _currentFilterState.MinTemperature = _currentFilters.Temperature.MinTemperature;
        _currentFilterState.MaxTemperature = _currentFilters.Temperature.MaxTemperature;
        _currentFilterState.UseMetricTemperature = _currentFilters.Temperature.IsMetricDisplay;
        _currentFilterState.TemperatureMinEnabled = _currentFilters.Temperature.IsMinEnabled;
        _currentFilterState.TemperatureMaxEnabled = _currentFilters.Temperature.IsMaxEnabled;
        
        // Sync property filters
        _currentFilterState.PropertyFilters[PropertyFilterType.AudioSupport] = _currentFilters.AudioSupport;
        _currentFilterState.PropertyFilters[PropertyFilterType.Lightfinder] = _currentFilters.Lightfinder;
        _currentFilterState.PropertyFilters[PropertyFilterType.Zipstream] = _currentFilters.Zipstream;
        _currentFilterState.PropertyFilters[PropertyFilterType.StainlessSteel] = _currentFilters.StainlessSteel;
        _currentFilterState.PropertyFilters[PropertyFilterType.PvcFree] = _currentFilters.PvcFree;
        _currentFilterState.PropertyFilters[PropertyFilterType.ReplaceableLens] = _currentFilters.ReplaceableLens;
        _currentFilterState.PropertyFilters[PropertyFilterType.DayAndNight] = _currentFilters.DayAndNight;
        _currentFilterState.PropertyFilters[PropertyFilterType.TPM] = _currentFilters.Tpm;
    }

    /// <summary>
    /// Synchronizes the filter criteria with the current filter state.
    /// </summary>
    private void SyncUIWithFilterState()
    {
        // Sync filter criteria with state
        _currentFilters.System = _currentFilterState.SystemValue ?? "Automatic";
        _currentFilters.ShowDiscontinued = _currentFilterState.ShowDiscontinued;
        _currentFilters.Environment = _currentFilterState.EnvironmentValue ?? "All";
        _currentFilters.VandalRating = _currentFilterState.VandalRating ?? "All";
        _currentFilters.WideDynamicRange = _currentFilterState.WideDynamicRange ?? "All";
        _currentFilters.Series = _currentFilterState.SeriesValue ?? "All";
        _currentFilters.OfficialType = _currentFilterState.OfficialTypeValue ?? "All";
        _currentFilters.PanoramicValue = _currentFilterState.PanoramicValue ?? "All";
        _currentFilters.AnalyticsComputeCapability = _currentFilterState.AnalyticsValue ?? "All";
        _currentFilters.Resolution = _currentFilterState.ResolutionValue ?? "All";
        _currentFilters.Temperature.MinTemperature = _currentFilterState.MinTemperature;
        _currentFilters.Temperature.MaxTemperature = _currentFilterState.MaxTemperature;
        _currentFilters.Temperature.IsMetricDisplay = _currentFilterState.UseMetricTemperature;
        _currentFilters.Temperature.IsMinEnabled = _currentFilterState.TemperatureMinEnabled;
        _currentFilters.Temperature.IsMaxEnabled = _currentFilterState.TemperatureMaxEnabled;
        
        // Sync property filters
        foreach (var propertyFilter in _currentFilterState.PropertyFilters)
        {
            switch (propertyFilter.Key)
            {
                case PropertyFilterType.AudioSupport:
                    _currentFilters.AudioSupport = propertyFilter.Value;
                    break;
                case PropertyFilterType.Lightfinder:
                    _currentFilters.Lightfinder = propertyFilter.Value;
                    break;
                case PropertyFilterType.Zipstream:
                    _currentFilters.Zipstream = propertyFilter.Value;
                    break;
                case PropertyFilterType.StainlessSteel:
                    _currentFilters.StainlessSteel = propertyFilter.Value;
                    break;
                case PropertyFilterType.PvcFree:
                    _currentFilters.PvcFree = propertyFilter.Value;
                    break;
                case PropertyFilterType.ReplaceableLens:
                    _currentFilters.ReplaceableLens = propertyFilter.Value;
                    break;
                case PropertyFilterType.DayAndNight:
                    _currentFilters.DayAndNight = propertyFilter.Value;
                    break;
                case PropertyFilterType.TPM:
                    _currentFilters.Tpm = propertyFilter.Value;
                    break;
            }
        }
    }

    /// <summary>
    /// Handles property filter changes from the UI.
    /// </summary>
    /// <param name="filterType">Type of property filter that changed.</param>
    /// <param name="enabled">Whether the filter is enabled.</param>
    public void OnPropertyFilterChanged(PropertyFilterType filterType, bool enabled)
    {
        try
        {
            _logger.Info($"FilterUIManager: Property filter {filterType} changed to {enabled}");
            
            // Update our internal filter criteria
            switch (filterType)
            {
                case PropertyFilterType.AudioSupport:
                    _currentFilters.AudioSupport = enabled;
                    break;
                case PropertyFilterType.Lightfinder:
                    _currentFilters.Lightfinder = enabled;
                    break;
                case PropertyFilterType.Zipstream:
                    _currentFilters.Zipstream = enabled;
                    break;
                case PropertyFilterType.StainlessSteel:
                    _currentFilters.StainlessSteel = enabled;
                    break;
                case PropertyFilterType.PvcFree:
                    _currentFilters.PvcFree = enabled;
                    break;
                case PropertyFilterType.ReplaceableLens:
                    _currentFilters.ReplaceableLens = enabled;
                    break;
                case PropertyFilterType.DayAndNight:
                    _currentFilters.DayAndNight = enabled;
                    break;
                case PropertyFilterType.TPM:
                    _currentFilters.Tpm = enabled;
                    break;
            }
            
            // Update FilterState to keep it in sync for automatic state preservation
            _currentFilterState.PropertyFilters[filterType] = enabled;
            
            _logger.Info($"FilterUIManager: Property filter {filterType} updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Error handling property filter change for {filterType} - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Handles temperature range changes from the UI.
    /// This method updates both currentFilters and currentFilterState to ensure filter state preservation.
    /// </summary>
    /// <param name="minTemp">Minimum temperature value.</param>
    /// <param name="maxTemp">Maximum temperature value.</param>
    /// <param name="useMetric">Whether to use metric temperature units.</param>
    public void OnTemperatureRangeChanged(int minTemp, int maxTemp, bool useMetric)
    {
        try
        {
            _logger.Info($"FilterUIManager: Temperature range changed - min:{minTemp}, max:{maxTemp}, metric:{(useMetric ? "Celsius" : "Fahrenheit")}");
            
            // Update our internal filter criteria
            _currentFilters.Temperature.MinTemperature = minTemp;
            _currentFilters.Temperature.MaxTemperature = maxTemp;
            _currentFilters.Temperature.IsMetricDisplay = useMetric;
            // Both bounds are switched on whenever a range arrives here, whatever the checkboxes
            // show. The checkbox handlers can turn them off again.
            _currentFilters.Temperature.IsMinEnabled = true;
            _currentFilters.Temperature.IsMaxEnabled = true;
            
            // Update FilterState to keep it in sync for automatic state preservation
            _currentFilterState.MinTemperature = minTemp;
            _currentFilterState.MaxTemperature = maxTemp;
            _currentFilterState.UseMetricTemperature = useMetric;
            _currentFilterState.TemperatureMinEnabled = true;
            _currentFilterState.TemperatureMaxEnabled = true;
            
            _logger.Info($"FilterUIManager: Temperature range updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Error handling temperature range change - {ex.Message}");
            throw;
        }
    }
}
