using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using PelteDex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using TelnoBex.Classes;

/// <summary>
/// Filter UI Manager implementation
/// Coordinates filter UI state with the filter service
/// </summary>
internal sealed class FilterUiManager : IFilterUIManager
{
    #region Private Fields

    private readonly IFilterService _filterService;
    private readonly ILogger _logger;
    private ProductFilterCriteria _currentCriteria;
    private FilterState _filterState;
    
    // UI Controls references
    private RangeTrackBarControl _temperatureRangeTrackBar;
    private SpinEdit _tempMinSpinEdit;
    private SpinEdit _tempMaxSpinEdit;
    private CheckEdit _tempMinCheckBox;
    private CheckEdit _tempMaxCheckBox;
    private LayoutControlGroup _temperatureLayoutGroup;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor for FilterUiManager
    /// </summary>
    /// <param name="filterService">Filter service for UI operations</param>
    /// <param name="logger">Logger for diagnostic messages</param>
    internal FilterUiManager(IFilterService filterService, ILogger logger)
    {
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _currentCriteria = new ProductFilterCriteria();
        _filterState = new FilterState();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Initialize UI controls for filtering
    /// </summary>
    /// <param name="temperatureRangeTrackBar">Temperature range track bar control</param>
    /// <param name="tempMinSpinEdit">Temperature min spin edit</param>
    /// <param name="tempMaxSpinEdit">Temperature max spin edit</param>
    /// <param name="tempMinCheckBox">Temperature min checkbox</param>
    /// <param name="tempMaxCheckBox">Temperature max checkbox</param>
    /// <param name="temperatureLayoutGroup">Temperature layout group for visibility</param>
    internal void BindTemperatureControls(
        RangeTrackBarControl temperatureRangeTrackBar,
        SpinEdit tempMinSpinEdit,
        SpinEdit tempMaxSpinEdit,
        CheckEdit tempMinCheckBox,
        CheckEdit tempMaxCheckBox,
        LayoutControlGroup temperatureLayoutGroup)
    {
        try
        {
            _logger.Debug("Initializing UI controls for filtering");

            _temperatureRangeTrackBar = temperatureRangeTrackBar;
            _tempMinSpinEdit = tempMinSpinEdit;
            _tempMaxSpinEdit = tempMaxSpinEdit;
            _tempMinCheckBox = tempMinCheckBox;
            _tempMaxCheckBox = tempMaxCheckBox;
            _temperatureLayoutGroup = temperatureLayoutGroup;

            // Wire up temperature range controls
            if (_temperatureRangeTrackBar != null)
            {
                // A null control is skipped, so any subset of the temperature controls may be
                // bound.
                _temperatureRangeTrackBar.EditValueChanged += TemperatureRangeTrackBar_EditValueChanged;
            }

            if (_tempMinSpinEdit != null)
            {
                _tempMinSpinEdit.EditValueChanged += TempMinSpinEdit_EditValueChanged;
            }

            if (_tempMaxSpinEdit != null)
            {
                _tempMaxSpinEdit.EditValueChanged += TempMaxSpinEdit_EditValueChanged;
            }

            if (_tempMinCheckBox != null)
            {
                _tempMinCheckBox.CheckedChanged += TempMinCheckBox_CheckedChanged;
            }

            if (_tempMaxCheckBox != null)
            {
                _tempMaxCheckBox.CheckedChanged += TempMaxCheckBox_CheckedChanged;
            }

            _logger.Info("UI controls initialized successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to initialize UI controls", ex);
            throw;
        }
    }

    /// <summary>
    /// Initialize UI controls for filtering
    /// </summary>
    /// <param name="temperatureRangeTrackBar">Temperature range track bar control</param>
    /// <param name="tempMinSpinEdit">Temperature min spin edit</param>
    /// <param name="tempMaxSpinEdit">Temperature max spin edit</param>
    /// <param name="tempMinCheckBox">Temperature min checkbox</param>
    /// <param name="tempMaxCheckBox">Temperature max checkbox</param>
    /// <param name="temperatureLayoutGroup">Temperature layout group for visibility</param>
    public void InitializeTemperatureControls(
        RangeTrackBarControl temperatureRangeTrackBar,
        SpinEdit tempMinSpinEdit,
        SpinEdit tempMaxSpinEdit,
        CheckEdit tempMinCheckBox,
        CheckEdit tempMaxCheckBox,
        LayoutControlGroup temperatureLayoutGroup)
    {
        // This public interface entry point delegates to BindTemperatureControls. Calling it twice
        // subscribes each handler again, so events would fire twice.
        BindTemperatureControls(temperatureRangeTrackBar, tempMinSpinEdit, tempMaxSpinEdit, tempMinCheckBox, tempMaxCheckBox, temperatureLayoutGroup);
    }

    /// <summary>
    /// Set temperature range with proper conversion and UI sync
    /// </summary>
    /// <param name="minTemp">Minimum temperature</param>
    /// <param name="maxTemp">Maximum temperature</param>
    /// <param name="useMetric">Whether using metric units</param>
    public void SetTemperatureRange(int minTemp, int maxTemp, bool useMetric)
    {
        ApplyTemperatureRange(minTemp, maxTemp, useMetric);
    }

    /// <summary>
    /// Apply a temperature range to the controls and the filter state
    /// </summary>
    /// <param name="minTemp">Minimum temperature</param>
    /// <param name="maxTemp">Maximum temperature</param>
    /// <param name="useMetric">Whether using metric units</param>
    internal void ApplyTemperatureRange(int minTemp, int maxTemp, bool useMetric)
    {
        try
        {
            _logger.Debug($"Setting temperature range: {minTemp} to {maxTemp} ({(useMetric ? "C" : "F")})");

            if (_temperatureRangeTrackBar != null)
            {
                // Minimum is set before Maximum and before EditValue so the new range fits the new
                // bounds. Assigning EditValue raises EditValueChanged once the handlers are bound,
                // which pushes the same values back into the spin edits and the criteria.
                _temperatureRangeTrackBar.Properties.Minimum = minTemp;
                _temperatureRangeTrackBar.Properties.Maximum = maxTemp;
                _temperatureRangeTrackBar.EditValue = new TrackBarRange(minTemp, maxTemp);
            }

            if (_tempMinSpinEdit != null)
            {
                // The spin edit bounds are set before Value so the new value is not rejected or
                // clamped by the old range. Setting Value raises TempMinSpinEdit_EditValueChanged,
                // which rewrites the track bar range with this minimum.
                _tempMinSpinEdit.Properties.MinValue = minTemp;
                _tempMinSpinEdit.Properties.MaxValue = maxTemp;
                _tempMinSpinEdit.Value = minTemp;
            }

            if (_tempMaxSpinEdit != null)
            {
                _tempMaxSpinEdit.Properties.MinValue = minTemp;
                _tempMaxSpinEdit.Properties.MaxValue = maxTemp;
                _tempMaxSpinEdit.Value = maxTemp;
            }

            // The enabled flags are not touched here, so applying a range leaves the minimum and
            // maximum filters in whatever on or off state they had.
            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            _currentCriteria.Temperature.IsMetricDisplay = useMetric;

            _filterState.MinTemperature = minTemp;
            _filterState.MaxTemperature = maxTemp;
            _filterState.UseMetricTemperature = useMetric;

            _logger.Info($"Temperature range set to {minTemp}° to {maxTemp}° ({(useMetric ? "C" : "F")})");
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to set temperature range", ex);
            throw;
        }
    }

    /// <summary>
    /// Initialize filter controls and state
    /// </summary>
    public void InitializeFilterControls()
    {
        try
        {
            _logger.Info("FilterUIManager: Initializing filter controls");

            // Reset to default state
            _currentCriteria.Reset();
            _filterState = new FilterState();

            _logger.Info("FilterUIManager: Filter controls initialized successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Failed to initialize filter controls - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Reset all filters to default state (synchronized with ResetFilters method)
    /// </summary>
    public void ResetAllFilters()
    {
        try
        {
            _logger.Info("FilterUIManager: Resetting all filters to default state");

            // Reset filter criteria
            _currentCriteria.Reset();

            // Reset filter state
            _filterState = new FilterState();

            _logger.Info("FilterUIManager: All filters reset successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Failed to reset all filters - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Reset to default application state with optional parameters
    /// </summary>
    /// <param name="systemValue">System value to reset to (default: "Automatic")</param>
    /// <param name="showDiscontinued">Discontinued flag to reset to (default: false)</param>
    public void ResetToDefaultApplicationState(string systemValue = "Automatic", bool showDiscontinued = false)
    {
        try
        {
            _logger.Info($"FilterUIManager: Resetting to default application state (System: {systemValue}, Discontinued: {showDiscontinued})");

            // Reset filter criteria with specified defaults
            _currentCriteria.Reset();
            _currentCriteria.System = systemValue;
            _currentCriteria.ShowDiscontinued = showDiscontinued;

            // Reset filter state with specified defaults
            _filterState = new FilterState();
            _filterState.SystemValue = systemValue;
            _filterState.ShowDiscontinued = showDiscontinued;

            _logger.Info("FilterUIManager: Successfully reset to default application state");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Failed to reset to default application state - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Reset to default application state and apply filters using IFilterService
    /// </summary>
    /// <param name="gridView">The grid view to reset and apply filters to</param>
    /// <param name="systemValue">System value to reset to (default: "Automatic")</param>
    /// <param name="showDiscontinued">Discontinued flag to reset to (default: false)</param>
    public void ResetToDefaultApplicationStateAndApply(WinExplorerView gridView, string systemValue = "Automatic", bool showDiscontinued = false)
    {
        try
        {
            _logger.Info($"FilterUIManager: Resetting to default application state and applying to grid (System: {systemValue}, Discontinued: {showDiscontinued})");

            // Clear all existing filters from the grid
            _filterService.ClearAllFilters(gridView);

            // Reset to default application state with the specified parameters
            ResetToDefaultApplicationState(systemValue, showDiscontinued);

            // Apply the reset filters to the grid
            _filterService.ApplySystemFilter(gridView, systemValue);
            _filterService.ApplyDiscontinuedFilter(gridView, showDiscontinued);

            _logger.Info("FilterUIManager: Successfully reset to default application state and applied filters to grid");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Failed to reset to default application state and apply: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Reset filters based on data - populate filter lists from product data
    /// </summary>
    /// <param name="products">The product data to extract filter values from</param>
    public void ResetFiltersFromData(BindingList<ProductNew> products)
    {
        // When the list is null or empty, the existing option lists are left as they were rather
        // than cleared.
        if (products == null || products.Count == 0)
        {
            _logger?.Warning("FilterUIManager: No data available to reset filters from");
            return;
        }

        try
        {
            // Clear existing lists
            frmProductSelector.typeList.Clear();
            frmProductSelector.seriesList.Clear();
            frmProductSelector.environmentsList.Clear();
            frmProductSelector.panoramicsList.Clear();
            frmProductSelector.analyticsComputeCapabilitiesList.Clear();
            frmProductSelector.resolutionsList.Clear();
            frmProductSelector.officialTypeList.Clear();

            // Extract unique filter values from the data
            List<string> productCodes = products.Select(fps => fps.Series).Distinct().OrderBy(fi => fi).ToList();
            List<string> products1 = products.Select(fps => fps.Category).Distinct().OrderBy(fi => fi).ToList();
            // Panoramic options come from PanCameraType, with empty values dropped. The "-" entry
            // inserted at index 1 below is an explicit option placed after "(no filter)".
            List<string> environments1 = products.Select(fps => fps.Properties?.PanCameraType).Where(fi => !string.IsNullOrEmpty(fi)).Distinct().OrderBy(fi => fi).ToList();
            List<string> officialCategories = products
                .Where(fps => fps.Properties?.OfficialCategories != null)
                .SelectMany(fps => fps.Properties?.OfficialCategories ?? new List<string>())
                .Where(fi => !string.IsNullOrEmpty(fi))
                .Distinct()
                .OrderBy(fi => fi)
                .ToList();
            List<string> analyticsComputeCapabilities = products
                .Where(fps => fps.Properties?.AnalyticsComputeCapability != null)
                .SelectMany(fps => fps.Properties?.AnalyticsComputeCapability ?? new List<string>())
                .Where(fi => !string.IsNullOrEmpty(fi))
                .Distinct()
                .OrderBy(fi => fi)
                .ToList();
            // Labels are appended after sorting and after "(no filter)" is inserted, so the
            // display text is changed but the order is based on the raw resolution strings.
            List<string> resolutions = products
                .Where(fps => !string.IsNullOrEmpty(fps.Properties?.MaxResolution))
                .Select(fps => fps.Properties?.MaxResolution ?? string.Empty)
                .Distinct()
                .OrderBy(fi => fi)
                .ToList();

            // Add distinct values to the global lists
            productCodes.Insert(0, "(no filter)");
            products1.Insert(0, "(no filter)");
            officialCategories.Insert(0, "(no filter)");
            environments1.Insert(0, "(no filter)");
            environments1.Insert(1, "-");
            analyticsComputeCapabilities.Insert(0, "(no filter)");
            resolutions.Insert(0, "(no filter)");
            // The list is replaced in place through ref. Only exact matches of the listed values
            // get a suffix, and any other value is left unchanged.
            AppendResolutionLabels(ref resolutions);

            // Populate official types from OfficialCategories (actual categories from server DB)
            foreach (string category in officialCategories.Where(fps => !string.IsNullOrEmpty(fps)))
            {
                frmProductSelector.officialTypeList.Add(new Types { value = category });
            }

            foreach (string item in products1)
            {
                frmProductSelector.typeList.Add(new Types { value = item });
            }

            foreach (string item in productCodes)
            {
                frmProductSelector.seriesList.Add(new PelteDex.Series { value = item });
            }

            foreach (string item in environments1.Where(fps => !string.IsNullOrEmpty(fps)))
            {
                frmProductSelector.panoramicsList.Add(new Panoramics { value = item });
            }

            foreach (string item in analyticsComputeCapabilities.Where(fps => !string.IsNullOrEmpty(fps)))
            {
                frmProductSelector.analyticsComputeCapabilitiesList.Add(new PelteDex.GenericItem { value = item });
            }

            foreach (string item in resolutions.Where(fps => !string.IsNullOrEmpty(fps)))
            {
                frmProductSelector.resolutionsList.Add(new PelteDex.GenericItem { value = item });
            }

            // Log summary
            _logger?.Info($"FilterUIManager: Filters reset from data - Series: {productCodes.Count}, Categories: {products1.Count}, Official Types: {officialCategories.Count}");
        }
        catch (Exception ex)
        {
            _logger?.Error($"FilterUIManager: Failed to reset filters from data - {ex.Message}");
        }
    }

    /// <summary>
    /// Update temperature range controls with new range and display mode
    /// </summary>
    /// <param name="isMetric">Whether to use metric (Celsius) or imperial (Fahrenheit)</param>
    /// <param name="minTemp">Minimum temperature</param>
    /// <param name="maxTemp">Maximum temperature</param>
    public void UpdateTemperatureRangeControls(bool isMetric, int minTemp, int maxTemp)
    {
        try
        {
            _logger.Info($"FilterUIManager: Updating temperature range to {minTemp}-{maxTemp}, isMetric: {isMetric}");

            // Update filter criteria
            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            _currentCriteria.Temperature.IsMetricDisplay = isMetric;

            // Update filter state
            _filterState.MinTemperature = minTemp;
            _filterState.MaxTemperature = maxTemp;
            _filterState.UseMetricTemperature = isMetric;

            // Use helper method to initialize temperature controls
            SetTemperatureRange(minTemp, maxTemp, isMetric);

            _logger.Info("FilterUIManager: Temperature range controls updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Failed to update temperature range controls - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Update system filter state
    /// </summary>
    /// <param name="systemValue">New system value</param>
    public void OnSystemFilterChanged(string systemValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: System filter changed to: '{systemValue}'");
            
            // Update our internal state
            _currentCriteria.System = systemValue ?? "Automatic";
            // The criteria receive "Automatic" on null while the state keeps the raw null.
            // SyncCriteriaFromState maps null back to the same default, so the two stay
            // equivalent.
            _filterState.SystemValue = systemValue;

            _logger.Info("FilterUIManager: System filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle system filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update discontinued filter state
    /// </summary>
    /// <param name="showDiscontinued">Whether to show discontinued products</param>
    public void OnDiscontinuedFilterChanged(bool showDiscontinued)
    {
        try
        {
            _logger.Info($"FilterUIManager: Discontinued filter changed to: {showDiscontinued}");
            
            // Update our internal state
            _currentCriteria.ShowDiscontinued = showDiscontinued;
            _filterState.ShowDiscontinued = showDiscontinued;

            _logger.Info("FilterUIManager: Discontinued filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle discontinued filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update environment filter state
    /// </summary>
    /// <param name="environmentValue">New environment value</param>
    public void OnEnvironmentFilterChanged(string environmentValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Environment filter changed to: '{environmentValue}'");
            
            // Update our internal state
            _currentCriteria.Environment = environmentValue ?? "(no filter)";
            // The state stores the raw null here, and the criteria use "(no filter)" instead.
            _filterState.EnvironmentValue = environmentValue;

            _logger.Info("FilterUIManager: Environment filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle environment filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update vandal rating filter state
    /// </summary>
    /// <param name="vandalRatingValue">New vandal rating value</param>
    public void OnVandalRatingFilterChanged(string vandalRatingValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Vandal rating filter changed to: '{vandalRatingValue}'");
            
            // Update our internal state
            _currentCriteria.VandalRating = vandalRatingValue ?? "(no filter)";
            _filterState.VandalRating = vandalRatingValue;

            _logger.Info("FilterUIManager: Vandal rating filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle vandal rating filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update wide dynamic range filter state
    /// </summary>
    /// <param name="wideDynamicRangeValue">New WDR value</param>
    public void OnWideDynamicRangeFilterChanged(string wideDynamicRangeValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Wide dynamic range filter changed to: '{wideDynamicRangeValue}'");
            
            // Update our internal state
            _currentCriteria.WideDynamicRange = wideDynamicRangeValue ?? "(no filter)";
            _filterState.WideDynamicRange = wideDynamicRangeValue;

            _logger.Info("FilterUIManager: Wide dynamic range filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle WDR filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update series filter state
    /// </summary>
    /// <param name="seriesValue">New series value</param>
    public void OnSeriesFilterChanged(string seriesValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Series filter changed to: '{seriesValue}'");
            
            // Update our internal state
            _currentCriteria.Series = seriesValue ?? "(no filter)";
            _filterState.SeriesValue = seriesValue;

            _logger.Info("FilterUIManager: Series filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle series filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update official type filter state  
    /// </summary>
    /// <param name="officialTypeValue">New official type value</param>
    public void OnOfficialTypeFilterChanged(string officialTypeValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Official type filter changed to: '{officialTypeValue}'");
            
            // Update our internal state
            _currentCriteria.OfficialType = officialTypeValue ?? "(no filter)";
            _filterState.OfficialTypeValue = officialTypeValue;

            _logger.Info("FilterUIManager: Official type filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle official type filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update panoramic filter state
    /// </summary>
    /// <param name="panoramicValue">New panoramic value</param>
    public void OnPanoramicFilterChanged(string panoramicValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Panoramic filter changed to: '{panoramicValue}'");
            
            // Update our internal state
            _currentCriteria.PanoramicValue = panoramicValue ?? "(no filter)";
            _filterState.PanoramicValue = panoramicValue;

            _logger.Info("FilterUIManager: Panoramic filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle panoramic filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update analytics filter state
    /// </summary>
    /// <param name="analyticsValue">New analytics value</param>
    public void OnAnalyticsFilterChanged(string analyticsValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Analytics filter changed to: '{analyticsValue}'");
            
            // Update our internal state
            _currentCriteria.AnalyticsComputeCapability = analyticsValue ?? "(no filter)";
            _filterState.AnalyticsValue = analyticsValue;

            _logger.Info("FilterUIManager: Analytics filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle analytics filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Update resolution filter state
    /// </summary>
    /// <param name="resolutionValue">New resolution value</param>
    public void OnResolutionFilterChanged(string resolutionValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Resolution filter changed to: '{resolutionValue}'");
            
            // Update our internal state
            _currentCriteria.Resolution = resolutionValue ?? "(no filter)";
            _filterState.ResolutionValue = resolutionValue;

            _logger.Info("FilterUIManager: Resolution filter state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle resolution filter change - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Trigger filter application and state synchronization
    /// </summary>
    /// <param name="gridView">Grid view to apply filters to</param>
    public void TriggerFilterApplication(WinExplorerView gridView)
    {
        try
        {
            _logger.Info("FilterUIManager: Triggering filter application and state synchronization");
            
            // Apply current filters using the filter service
            _filterService.ApplyFiltersToGrid(gridView);

            _logger.Info("FilterUIManager: Filter application triggered successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to trigger filter application - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Initialize temperature controls to proper range from actual data
    /// </summary>
    /// <param name="products">The product data to extract temperature values from</param>
    /// <param name="useMetric">Whether using metric temperature units</param>
    public void ApplyProductTemperatureRange(BindingList<ProductNew> products, bool useMetric)
    {
        InitializeTemperatureControlsFromData(products, useMetric);
    }

    /// <summary>
    /// Reset filter criteria, temperature range and grid column filters
    /// </summary>
    /// <param name="products">The product data for reset</param>
    /// <param name="gridView">The grid view containing columns</param>
    public void ResetGridFilters(BindingList<ProductNew> products, WinExplorerView gridView)
    {
        ClearSettingsWithOptionalReset(products, gridView);
    }

    /// <summary>
    /// Store a copy of the given filter criteria
    /// </summary>
    /// <param name="criteria">The complete filter criteria to store</param>
    public void ApplyFilterCriteria(ProductFilterCriteria criteria)
    {
        StoreFilterCriteria(criteria);
    }

    /// <summary>
    /// Apply all current filters to the grid
    /// </summary>
    /// <param name="gridView">The grid view to apply filters to</param>
    public void ApplyFiltersToView(WinExplorerView gridView)
    {
        ApplyFiltersToGrid(gridView);
    }

    /// <summary>
    /// Apply the system filter to a list of products and log the result
    /// </summary>
    /// <param name="gridView">The grid view to read the visible row count from</param>
    /// <param name="filteredList">The product list to filter</param>
    /// <param name="systemValue">Current system filter value</param>
    /// <param name="discontinuedValue">Current discontinued filter value</param>
    public void ApplySystemFilterAndLog(WinExplorerView gridView, BindingList<ProductNew> filteredList, string systemValue, bool discontinuedValue)
    {
        ApplyDynamicFiltersFromList(gridView, filteredList, systemValue, discontinuedValue);
    }

    /// <summary>
    /// Get a copy of the current filter criteria
    /// </summary>
    /// <returns>Copy of the current filter criteria</returns>
    public ProductFilterCriteria GetFilterCriteria()
    {
        // A copy is returned so that callers cannot change the stored criteria.
        return _currentCriteria.Clone();
    }

    /// <summary>
    /// Replace the current filter criteria with a copy of the given one
    /// </summary>
    /// <param name="criteria">Filter criteria to use, or null for defaults</param>
    public void SetFilterCriteria(ProductFilterCriteria criteria)
    {
        // A copy is stored so that later changes the caller makes to its own object do not reach
        // this manager.
        _currentCriteria = criteria?.Clone() ?? new ProductFilterCriteria();
    }

    /// <summary>
    /// Get current filter state for reset or other operations
    /// </summary>
    /// <returns>Current filter state</returns>
    public FilterState GetCurrentFilterState()
    {
        try
        {
            _logger.Info("FilterUIManager: Getting current filter state");
            
            // The state is refreshed from the criteria before it is returned, since criteria-only
            // changes such as SetFilterCriteria or ApplyFilterCriteria do not touch it. The same
            // instance is returned, not a copy, so caller edits to it alter this manager's state.
            SyncStateFromCriteria();
            
            return _filterState;
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to get current filter state - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Apply a complete filter state to the system
    /// </summary>
    /// <param name="filterState">Filter state to apply</param>
    public void ApplyFilterState(FilterState filterState)
    {
        try
        {
            _logger.Info("FilterUIManager: Applying filter state");
            
            if (filterState == null)
            {
                _logger.Warning("FilterUIManager: Attempted to apply null filter state");
                return;
            }

            // The caller's instance is kept by reference, not copied. Later handler updates will
            // therefore mutate the object that the caller passed in.
            _filterState = filterState;
            SyncCriteriaFromState();
            
            _logger.Info("FilterUIManager: Filter state applied successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to apply filter state - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Handle property filter changes
    /// </summary>
    /// <param name="filterType">Type of property filter that changed</param>
    /// <param name="filterValue">New filter value</param>
    public void OnPropertyFilterChanged(PropertyFilterType filterType, bool filterValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Property filter {filterType} changed to: {filterValue}");

            switch (filterType)
            {
                case PropertyFilterType.AudioSupport:
                    _currentCriteria.AudioSupport = filterValue;
                    break;
                case PropertyFilterType.Lightfinder:
                    _currentCriteria.Lightfinder = filterValue;
                    break;
                case PropertyFilterType.Zipstream:
                    _currentCriteria.Zipstream = filterValue;
                    break;
                case PropertyFilterType.StainlessSteel:
                    _currentCriteria.StainlessSteel = filterValue;
                    break;
                case PropertyFilterType.PvcFree:
                    _currentCriteria.PvcFree = filterValue;
                    break;
                case PropertyFilterType.ReplaceableLens:
                    _currentCriteria.ReplaceableLens = filterValue;
                    break;
                case PropertyFilterType.DayAndNight:
                    _currentCriteria.DayAndNight = filterValue;
                    break;
                case PropertyFilterType.TPM:
                    _currentCriteria.Tpm = filterValue;
                    break;
                // SiteDesigner has no criteria field and is recorded only in the filter state.
                // SyncCriteriaFromState ignores it for the same reason.
                case PropertyFilterType.SiteDesigner:
                    break;
            }

            // The indexer adds the key when it is missing, so the first change to a filter type
            // creates its entry.
            _filterState.PropertyFilters[filterType] = filterValue;

            _logger.Info($"FilterUIManager: Property filter {filterType} state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle property filter change for {filterType} - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Handle temperature range changes with proper state sync
    /// </summary>
    /// <param name="minTemp">New minimum temperature</param>
    /// <param name="maxTemp">New maximum temperature</param>
    /// <param name="useMetric">Whether using metric units</param>
    public void OnTemperatureRangeChanged(int minTemp, int maxTemp, bool useMetric)
    {
        try
        {
            _logger.Info($"FilterUIManager: Temperature range changed to {minTemp}° to {maxTemp}° ({(useMetric ? "C" : "F")})");

            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            _currentCriteria.Temperature.IsMetricDisplay = useMetric;
            // An explicit range change switches both bounds on in the criteria and in the state,
            // whatever the checkboxes currently show.
            _currentCriteria.Temperature.IsMinEnabled = true;
            _currentCriteria.Temperature.IsMaxEnabled = true;

            _filterState.MinTemperature = minTemp;
            _filterState.MaxTemperature = maxTemp;
            _filterState.UseMetricTemperature = useMetric;
            _filterState.TemperatureMinEnabled = true;
            _filterState.TemperatureMaxEnabled = true;

            _logger.Info("FilterUIManager: Temperature range state updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to handle temperature range change - {ex.Message}");
            throw;
        }
    }

    #endregion

    #region Event Handlers

    private void TemperatureRangeTrackBar_EditValueChanged(object sender, EventArgs e)
    {
        try
        {
            if (sender is RangeTrackBarControl trackBar && trackBar.EditValue is TrackBarRange range)
            {
                _logger.Debug($"Temperature range track bar changed: {range.Minimum} to {range.Maximum}");

                _currentCriteria.Temperature.MinTemperature = range.Minimum;
                _currentCriteria.Temperature.MaxTemperature = range.Maximum;
                _filterState.MinTemperature = range.Minimum;
                _filterState.MaxTemperature = range.Maximum;

                // The inequality checks stop the spin and track bar handlers from endlessly
                // re-triggering each other. A spin edit is written only when its value actually
                // differs from the track bar.
                if (_tempMinSpinEdit != null && _tempMinSpinEdit.Value != range.Minimum)
                {
                    _tempMinSpinEdit.Value = range.Minimum;
                }

                if (_tempMaxSpinEdit != null && _tempMaxSpinEdit.Value != range.Maximum)
                {
                    _tempMaxSpinEdit.Value = range.Maximum;
                }

                // The enabled flags are refreshed from the checkboxes here, but only in the
                // criteria. The filter state flags are updated only by the checkbox handlers.
                _currentCriteria.Temperature.IsMinEnabled = _tempMinCheckBox?.Checked ?? false;
                _currentCriteria.Temperature.IsMaxEnabled = _tempMaxCheckBox?.Checked ?? false;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to handle temperature range track bar change", ex);
        }
    }

    private void TempMinSpinEdit_EditValueChanged(object sender, EventArgs e)
    {
        try
        {
            if (sender is SpinEdit spinEdit)
            {
                // SpinEdit.Value is a decimal, so the cast drops any fractional part, for example
                // 12.7 becomes 12.
                int minTemp = (int)spinEdit.Value;
                _logger.Debug($"Temperature minimum changed: {minTemp}");

                _currentCriteria.Temperature.MinTemperature = minTemp;
                _filterState.MinTemperature = minTemp;

                // When the track bar has no TrackBarRange value yet, it is left unchanged and only
                // the criteria and state are updated.
                if (_temperatureRangeTrackBar?.EditValue is TrackBarRange range)
                {
                    // Assigning a new range raises the track bar handler. That handler finds the
                    // minimum spin edit already equal and skips it, so the cycle stops after one
                    // round.
                    _temperatureRangeTrackBar.EditValue = new TrackBarRange(minTemp, range.Maximum);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to handle temperature minimum change", ex);
        }
    }

    private void TempMaxSpinEdit_EditValueChanged(object sender, EventArgs e)
    {
        try
        {
            if (sender is SpinEdit spinEdit)
            {
                int maxTemp = (int)spinEdit.Value;
                _logger.Debug($"Temperature maximum changed: {maxTemp}");

                _currentCriteria.Temperature.MaxTemperature = maxTemp;
                _filterState.MaxTemperature = maxTemp;

                if (_temperatureRangeTrackBar?.EditValue is TrackBarRange range)
                {
                    _temperatureRangeTrackBar.EditValue = new TrackBarRange(range.Minimum, maxTemp);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to handle temperature maximum change", ex);
        }
    }

    private void TempMinCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (sender is CheckEdit checkEdit)
            {
                bool isChecked = checkEdit.Checked;
                _logger.Debug($"Temperature minimum filter enabled: {isChecked}");

                _currentCriteria.Temperature.IsMinEnabled = isChecked;
                _filterState.TemperatureMinEnabled = isChecked;
                UpdateTemperatureControlsEnabledState();
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to handle temperature minimum checkbox change", ex);
        }
    }

    private void TempMaxCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (sender is CheckEdit checkEdit)
            {
                bool isChecked = checkEdit.Checked;
                _logger.Debug($"Temperature maximum filter enabled: {isChecked}");

                _currentCriteria.Temperature.IsMaxEnabled = isChecked;
                _filterState.TemperatureMaxEnabled = isChecked;
                UpdateTemperatureControlsEnabledState();
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to handle temperature maximum checkbox change", ex);
        }
    }

    #endregion

    #region Private Methods

    private void UpdateTemperatureControlsEnabledState()
    {
        try
        {
            bool minEnabled = _tempMinCheckBox?.Checked ?? false;
            bool maxEnabled = _tempMaxCheckBox?.Checked ?? false;
            // The track bar and the layout group stay usable while either bound is enabled. Each
            // spin edit follows only its own checkbox.
            bool anyEnabled = minEnabled | maxEnabled;

            if (_temperatureRangeTrackBar != null)
            {
                _temperatureRangeTrackBar.Enabled = anyEnabled;
            }

            if (_tempMinSpinEdit != null)
            {
                _tempMinSpinEdit.Enabled = minEnabled;
            }

            if (_tempMaxSpinEdit != null)
            {
                _tempMaxSpinEdit.Enabled = maxEnabled;
            }

            if (_temperatureLayoutGroup != null)
            {
                // When both checkboxes are cleared the whole temperature group is hidden. If the
                // checkboxes sit inside this group, they disappear along with it.
                _temperatureLayoutGroup.Visibility = anyEnabled ? LayoutVisibility.Always : LayoutVisibility.Never;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to update temperature control state", ex);
        }
    }

    /// <summary>
    /// Initialize temperature controls to proper range from actual data
    /// </summary>
    /// <param name="products">The product data to extract temperature values from</param>
    /// <param name="useMetric">Whether using metric temperature units</param>
    private void InitializeTemperatureControlsFromData(BindingList<ProductNew> products, bool useMetric)
    {
        try
        {
            // This line dereferences products before any null check, so a null list throws here
            // rather than falling through to the empty-list path.
            _logger.Info($"FilterUIManager: Initializing temperature controls from actual data ({products.Count} products, metric: {useMetric})...");

            // Both bounds stay 0 when the list is empty, so an empty list yields a 0..0 range,
            // which becomes 32..32 after the Fahrenheit conversion below.
            int maxTemp = 0;
            int minTemp = 0;

            // Extract min and max temperatures from the loaded data
            if (products.Count > 0)
            {
                // The maximum and minimum are taken independently across all products, so the
                // range spans the widest envelope, not any single product's rating. Products with
                // null Properties are skipped, and 0 is used when none remain.
                maxTemp = products.Where(fps => fps.Properties != null).Select(fps => fps.Properties.DisplayTemperatureMax).DefaultIfEmpty().Max();
                minTemp = products.Where(fps => fps.Properties != null).Select(fps => fps.Properties.DisplayTemperatureMin).DefaultIfEmpty().Min();
            }

            // Convert temperature range to match display unit if metric is not used
            if (!useMetric)
            {
                // Convert to Fahrenheit
                minTemp = (int)((minTemp * 9.0 / 5.0) + 32);
                // The cast truncates toward zero rather than rounding. For example, -40 °C gives
                // -40 °F exactly, 55 °C gives 131 °F, and -25 °C gives -13 °F, but -17 °C gives
                // 1.4 and becomes 1.
                maxTemp = (int)((maxTemp * 9.0 / 5.0) + 32);
            }

            // These assignments are repeated by ApplyTemperatureRange through SetTemperatureRange,
            // which also writes the same values into the filter state.
            _currentCriteria.Temperature.MinTemperature = minTemp;
            _currentCriteria.Temperature.MaxTemperature = maxTemp;
            _currentCriteria.Temperature.IsMetricDisplay = useMetric;

            // Use helper method to initialize temperature controls
            SetTemperatureRange(minTemp, maxTemp, useMetric);

            _logger.Info($"FilterUIManager: Temperature controls initialized to actual data range: {minTemp}° to {maxTemp}° ({(useMetric ? "C" : "F")})");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to initialize temperature controls from data - {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Clear settings with optional temperature reset and clear the grid's column filters
    /// </summary>
    /// <param name="products">The product data for reset</param>
    /// <param name="gridView">The grid view containing columns</param>
    private void ClearSettingsWithOptionalReset(BindingList<ProductNew> products, WinExplorerView gridView)
    {
        try
        {
            _logger.Info($"FilterUIManager: Clearing settings with products available: {products != null}");

            // Reset filter state to defaults first, keeping the current display unit
            bool useMetric = _currentCriteria.Temperature.IsMetricDisplay;
            _currentCriteria.Reset();
            _currentCriteria.Temperature.IsMetricDisplay = useMetric;

            // Reset temperature range to actual data bounds
            if (products != null)
            {
                // The display unit kept across the reset decides the unit that
                // ResetTemperatureToActualData passes on, so the range is rebuilt in the unit
                // previously shown.
                ResetTemperatureToActualData(products);
            }

            if (gridView != null)
            {
                // Clear all filter criteria from the view
                gridView.ActiveFilter.Clear();

                // Clear filter info on all columns
                for (int i = 0; i < gridView.Columns.Count; i++)
                {
                    GridColumn column = gridView.Columns[i];
                    if (column != null)
                    {
                        column.FilterInfo = new ColumnFilterInfo();
                    }
                }
            }
            
            _logger.Info("FilterUIManager: Settings cleared successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to clear settings with optional reset: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Store a copy of the filter criteria, or defaults when none is given
    /// </summary>
    /// <param name="criteria">The complete filter criteria to store</param>
    private void StoreFilterCriteria(ProductFilterCriteria criteria)
    {
        try
        {
            _logger.Info("FilterUIManager: Storing filter criteria");

            if (criteria != null)
            {
                // The criteria are cloned so that the stored state is isolated from the caller's
                // object.
                _currentCriteria = criteria.Clone();
                _logger.Info("FilterUIManager: Filter criteria stored successfully");
            }
            else
            {
                _logger.Warning("FilterUIManager: No filter criteria given - using defaults");
                _currentCriteria = new ProductFilterCriteria();
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to store filter criteria: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Apply all filters to grid with proper error handling and UI sync
    /// </summary>
    /// <param name="gridView">The grid view to apply filters to</param>
    private void ApplyFiltersToGrid(WinExplorerView gridView)
    {
        try
        {
            _logger.Info("FilterUIManager: Applying comprehensive filters to grid...");

            // Apply system filter through filter service
            _filterService.ApplySystemFilter(gridView, _currentCriteria.System);

            // Apply discontinued filter through filter service  
            _filterService.ApplyDiscontinuedFilter(gridView, _currentCriteria.ShowDiscontinued);

            // Apply temperature filter through filter service
            if (_currentCriteria.Temperature.IsMinEnabled || _currentCriteria.Temperature.IsMaxEnabled)
            {
                // A bound whose checkbox is cleared is widened to the full range of the track bar.
                int minTemp = _currentCriteria.Temperature.IsMinEnabled
                    ? _currentCriteria.Temperature.MinTemperature
                    : _temperatureRangeTrackBar?.Properties.Minimum ?? _currentCriteria.Temperature.MinTemperature;
                int maxTemp = _currentCriteria.Temperature.IsMaxEnabled
                    ? _currentCriteria.Temperature.MaxTemperature
                    : _temperatureRangeTrackBar?.Properties.Maximum ?? _currentCriteria.Temperature.MaxTemperature;
                _filterService.ApplyTemperatureFilter(
                    gridView,
                    minTemp,
                    maxTemp,
                    _currentCriteria.Temperature.IsMetricDisplay);
            }

            // Apply property filters through filter service
            _filterService.ApplyPropertyFilters(
                gridView,
                _currentCriteria.Environment,
                _currentCriteria.VandalRating,
                _currentCriteria.WideDynamicRange,
                _currentCriteria.AudioSupport,
                _currentCriteria.Lightfinder,
                _currentCriteria.Zipstream,
                _currentCriteria.StainlessSteel,
                _currentCriteria.PvcFree,
                _currentCriteria.ReplaceableLens);

            // The service applies its own combined filter last, after the individual filters have
            // been set.
            _filterService.ApplyFiltersToGrid(gridView);

            _logger.Info("FilterUIManager: Comprehensive filters applied successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to apply filters to grid: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Apply dynamic filters based on a list of products (bulk operation)
    /// </summary>
    /// <param name="gridView">The grid view to apply filters to</param>
    /// <param name="filteredList">The filtered product list to apply dynamic filters from</param>
    /// <param name="systemValue">Current system filter value</param>
    /// <param name="discontinuedValue">Current discontinued filter value</param>
    private void ApplyDynamicFiltersFromList(WinExplorerView gridView, BindingList<ProductNew> filteredList, string systemValue, bool discontinuedValue)
    {
        try
        {
            _logger.Info($"FilterUIManager: Applying dynamic filters for {systemValue} and discontinued {discontinuedValue}");

            // Get filtered products from database (respecting system and discontinued filters)
            List<ProductNew> filteredByDatabase = _filterService.GetProductsWithSystemFilter(filteredList, systemValue, discontinuedValue);

            int totalCount = filteredByDatabase.Count;
            // This reads the grid's current row count and does not change the grid. The list
            // returned by the service is used only for its count.
            int visibleRowCount = gridView.DataRowCount;
            string resultMessage = $"Returned rows {visibleRowCount} out of {totalCount} total";
            _logger.Info("FilterUIManager: " + resultMessage);
        }
        catch (Exception ex)
        {
            _logger.Error("FilterUIManager: Failed to apply dynamic filters from list - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Reset temperature range to actual data bounds rather than hardcoded defaults
    /// </summary>
    /// <param name="products">The product data</param>
    private void ResetTemperatureToActualData(BindingList<ProductNew> products)
    {
        try
        {
            _logger.Info("FilterUIManager: Resetting temperature range to actual data bounds...");
            
            // Calculate actual temperature range from current product data
            if (products?.Count > 0)
            {
                // The current display unit is kept when the range is rebuilt from the data.
                InitializeTemperatureControlsFromData(products, _currentCriteria.Temperature.IsMetricDisplay);
            }

            _logger.Info("FilterUIManager: Temperature range reset to actual data bounds");
        }
        catch (Exception ex)
        {
            _logger.Error($"FilterUIManager: Failed to reset temperature to actual data - {ex.Message}");
            throw;
        }
    }

    private void SyncStateFromCriteria()
    {
        _filterState.SystemValue = _currentCriteria.System;
        _filterState.ShowDiscontinued = _currentCriteria.ShowDiscontinued;
        _filterState.EnvironmentValue = _currentCriteria.Environment;
        _filterState.VandalRating = _currentCriteria.VandalRating;
        _filterState.WideDynamicRange = _currentCriteria.WideDynamicRange;
        _filterState.SeriesValue = _currentCriteria.Series;
        _filterState.OfficialTypeValue = _currentCriteria.OfficialType;
        _filterState.PanoramicValue = _currentCriteria.PanoramicValue;
        _filterState.AnalyticsValue = _currentCriteria.AnalyticsComputeCapability;
        _filterState.ResolutionValue = _currentCriteria.Resolution;
        _filterState.MinTemperature = _currentCriteria.Temperature.MinTemperature;
        _filterState.MaxTemperature = _currentCriteria.Temperature.MaxTemperature;
        _filterState.UseMetricTemperature = _currentCriteria.Temperature.IsMetricDisplay;
        _filterState.TemperatureMinEnabled = _currentCriteria.Temperature.IsMinEnabled;
        _filterState.TemperatureMaxEnabled = _currentCriteria.Temperature.IsMaxEnabled;
        _filterState.PropertyFilters[PropertyFilterType.AudioSupport] = _currentCriteria.AudioSupport;
        _filterState.PropertyFilters[PropertyFilterType.Lightfinder] = _currentCriteria.Lightfinder;
        _filterState.PropertyFilters[PropertyFilterType.Zipstream] = _currentCriteria.Zipstream;
        _filterState.PropertyFilters[PropertyFilterType.StainlessSteel] = _currentCriteria.StainlessSteel;
        _filterState.PropertyFilters[PropertyFilterType.PvcFree] = _currentCriteria.PvcFree;
        _filterState.PropertyFilters[PropertyFilterType.ReplaceableLens] = _currentCriteria.ReplaceableLens;
        _filterState.PropertyFilters[PropertyFilterType.DayAndNight] = _currentCriteria.DayAndNight;
        _filterState.PropertyFilters[PropertyFilterType.TPM] = _currentCriteria.Tpm;
    }

    private void SyncCriteriaFromState()
    {
        // Null state values map back to the same defaults that the filter-changed handlers use.
        _currentCriteria.System = _filterState.SystemValue ?? "Automatic";
        _currentCriteria.ShowDiscontinued = _filterState.ShowDiscontinued;
        _currentCriteria.Environment = _filterState.EnvironmentValue ?? "(no filter)";
        _currentCriteria.VandalRating = _filterState.VandalRating ?? "(no filter)";
        _currentCriteria.WideDynamicRange = _filterState.WideDynamicRange ?? "(no filter)";
        _currentCriteria.Series = _filterState.SeriesValue ?? "(no filter)";
        _currentCriteria.OfficialType = _filterState.OfficialTypeValue ?? "(no filter)";
        _currentCriteria.PanoramicValue = _filterState.PanoramicValue ?? "(no filter)";
        _currentCriteria.AnalyticsComputeCapability = _filterState.AnalyticsValue ?? "(no filter)";
        _currentCriteria.Resolution = _filterState.ResolutionValue ?? "(no filter)";
        _currentCriteria.Temperature.MinTemperature = _filterState.MinTemperature;
        _currentCriteria.Temperature.MaxTemperature = _filterState.MaxTemperature;
        _currentCriteria.Temperature.IsMetricDisplay = _filterState.UseMetricTemperature;
        _currentCriteria.Temperature.IsMinEnabled = _filterState.TemperatureMinEnabled;
        _currentCriteria.Temperature.IsMaxEnabled = _filterState.TemperatureMaxEnabled;

        // Only the property filters present in the dictionary are copied back. Criteria flags
        // whose keys are missing keep their previous values.
        foreach (KeyValuePair<PropertyFilterType, bool> propertyFilter in _filterState.PropertyFilters)
        {
            switch (propertyFilter.Key)
            {
                case PropertyFilterType.AudioSupport:
                    _currentCriteria.AudioSupport = propertyFilter.Value;
                    break;
                case PropertyFilterType.Lightfinder:
                    _currentCriteria.Lightfinder = propertyFilter.Value;
                    break;
                case PropertyFilterType.Zipstream:
                    _currentCriteria.Zipstream = propertyFilter.Value;
                    break;
                case PropertyFilterType.StainlessSteel:
                    _currentCriteria.StainlessSteel = propertyFilter.Value;
                    break;
                case PropertyFilterType.PvcFree:
                    _currentCriteria.PvcFree = propertyFilter.Value;
                    break;
                case PropertyFilterType.ReplaceableLens:
                    _currentCriteria.ReplaceableLens = propertyFilter.Value;
                    break;
                case PropertyFilterType.DayAndNight:
                    _currentCriteria.DayAndNight = propertyFilter.Value;
                    break;
                case PropertyFilterType.TPM:
                    _currentCriteria.Tpm = propertyFilter.Value;
                    break;
            }
        }
    }

    private static void AppendResolutionLabels(ref List<string> resolutions)
    {
        for (int i = 0; i < resolutions.Count; i++)
        {
            switch (resolutions[i])
            {
                case "<resolution 1>":
                    resolutions[i] += " <label 1>";
                    break;
                case "<resolution 2>":
                    resolutions[i] += " <label 2>";
                    break;
                case "<resolution 3>":
                    resolutions[i] += " <label 3>";
                    break;
                case "<resolution 4>":
                    resolutions[i] += " <label 4>";
                    break;
                case "<resolution 5>":
                    resolutions[i] += " <label 5>";
                    break;
            }
        }
    }

    #endregion
}
