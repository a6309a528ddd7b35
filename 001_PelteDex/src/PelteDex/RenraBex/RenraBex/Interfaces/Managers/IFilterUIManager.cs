using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.WinExplorer;
using PelteDex.RenraBex.RenraBex.Core.Models;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Managers
{
    /// <summary>
    /// Interface for filter UI management operations
    /// Provides consistent interface for filter UI coordination
    /// </summary>
    internal interface IFilterUIManager
    {
        #region UI Control Operations

        /// <summary>
        /// Initialize UI controls for filtering
        /// </summary>
        /// <param name="temperatureRangeTrackBar">Temperature range track bar control</param>
        /// <param name="tempMinSpinEdit">Temperature min spin edit</param>
        /// <param name="tempMaxSpinEdit">Temperature max spin edit</param>
        /// <param name="tempMinCheckBox">Temperature min checkbox</param>
        /// <param name="tempMaxCheckBox">Temperature max checkbox</param>
        /// <param name="temperatureLayoutGroup">Temperature layout group for visibility</param>
        void InitializeTemperatureControls(RangeTrackBarControl temperatureRangeTrackBar, SpinEdit tempMinSpinEdit, SpinEdit tempMaxSpinEdit, CheckEdit tempMinCheckBox, CheckEdit tempMaxCheckBox, LayoutControlGroup temperatureLayoutGroup);

        /// <summary>
        /// Set temperature range with proper conversion and UI sync
        /// </summary>
        /// <param name="minTemp">Minimum temperature</param>
        /// <param name="maxTemp">Maximum temperature</param>
        /// <param name="useMetric">Whether using metric units</param>
        void SetTemperatureRange(int minTemp, int maxTemp, bool useMetric);

        #endregion

        #region Filter Operations

        /// <summary>
        /// Initialize filter controls and state
        /// </summary>
        void InitializeFilterControls();

        /// <summary>
        /// Reset all filters to default state (synchronized with ResetFilters method)
        /// </summary>
        void ResetAllFilters();

        /// <summary>
        /// Reset to default application state with optional parameters
        /// </summary>
        /// <param name="systemValue">System value to reset to (default: "Automatic")</param>
        /// <param name="showDiscontinued">Discontinued flag to reset to (default: false)</param>
        void ResetToDefaultApplicationState(string systemValue = "Automatic", bool showDiscontinued = false);

        /// <summary>
        /// Reset to default application state and apply filters using IFilterService
        /// </summary>
        /// <param name="gridView">The grid view to reset and apply filters to</param>
        /// <param name="systemValue">System value to reset to (default: "Automatic")</param>
        /// <param name="showDiscontinued">Discontinued flag to reset to (default: false)</param>
        void ResetToDefaultApplicationStateAndApply(WinExplorerView gridView, string systemValue = "Automatic", bool showDiscontinued = false);

        /// <summary>
        /// Reset filters based on data - populate filter lists from product data
        /// </summary>
        /// <param name="products">The product data to extract filter values from</param>
        void ResetFiltersFromData(BindingList<ProductNew> products);

        /// <summary>
        /// Update temperature range controls with new range and display mode
        /// </summary>
        /// <param name="isMetric">Whether to use metric (Celsius) or imperial (Fahrenheit)</param>
        /// <param name="minTemp">Minimum temperature</param>
        /// <param name="maxTemp">Maximum temperature</param>
        void UpdateTemperatureRangeControls(bool isMetric, int minTemp, int maxTemp);
        
        /// <summary>
        /// Update system filter state
        /// </summary>
        /// <param name="systemValue">New system value</param>
        void OnSystemFilterChanged(string systemValue);

        /// <summary>
        /// Update discontinued filter state
        /// </summary>
        /// <param name="showDiscontinued">Whether to show discontinued products</param>
        void OnDiscontinuedFilterChanged(bool showDiscontinued);

        /// <summary>
        /// Update environment filter state
        /// </summary>
        /// <param name="environmentValue">New environment value</param>
        void OnEnvironmentFilterChanged(string environmentValue);

        /// <summary>
        /// Update vandal rating filter state
        /// </summary>
        /// <param name="vandalRatingValue">New vandal rating value</param>
        void OnVandalRatingFilterChanged(string vandalRatingValue);

        /// <summary>
        /// Update wide dynamic range filter state
        /// </summary>
        /// <param name="wideDynamicRangeValue">New WDR value</param>
        void OnWideDynamicRangeFilterChanged(string wideDynamicRangeValue);

        /// <summary>
        /// Update series filter state
        /// </summary>
        /// <param name="seriesValue">New series value</param>
        void OnSeriesFilterChanged(string seriesValue);

        /// <summary>
        /// Update official type filter state
        /// </summary>
        /// <param name="officialTypeValue">New official type value</param>
        void OnOfficialTypeFilterChanged(string officialTypeValue);

        /// <summary>
        /// Update panoramic filter state
        /// </summary>
        /// <param name="panoramicValue">New panoramic value</param>
        void OnPanoramicFilterChanged(string panoramicValue);

        /// <summary>
        /// Update analytics filter state
        /// </summary>
        /// <param name="analyticsValue">New analytics value</param>
        void OnAnalyticsFilterChanged(string analyticsValue);

        /// <summary>
        /// Update resolution filter state
        /// </summary>
        /// <param name="resolutionValue">New resolution value</param>
        void OnResolutionFilterChanged(string resolutionValue);

        /// <summary>
        /// Trigger filter application and state synchronization
        /// </summary>
        /// <param name="gridView">Grid view to apply filters to</param>
        void TriggerFilterApplication(WinExplorerView gridView);

        /// <summary>
        /// Initialize temperature controls to proper range from actual data
        /// </summary>
        /// <param name="products">The product data to extract temperature values from</param>
        /// <param name="useMetric">Whether using metric temperature units</param>
        void ApplyProductTemperatureRange(BindingList<ProductNew> products, bool useMetric);

        /// <summary>
        /// Reset filter criteria, temperature range and grid column filters
        /// </summary>
        /// <param name="products">The product data for reset</param>
        /// <param name="gridView">The grid view containing columns</param>
        void ResetGridFilters(BindingList<ProductNew> products, WinExplorerView gridView);

        /// <summary>
        /// Store a copy of the given filter criteria
        /// </summary>
        /// <param name="criteria">The complete filter criteria to store</param>
        void ApplyFilterCriteria(ProductFilterCriteria criteria);

        /// <summary>
        /// Apply all current filters to the grid
        /// </summary>
        /// <param name="gridView">The grid view to apply filters to</param>
        void ApplyFiltersToView(WinExplorerView gridView);

        /// <summary>
        /// Apply the system filter to a list of products and log the result
        /// </summary>
        /// <param name="gridView">The grid view to read the visible row count from</param>
        /// <param name="filteredList">The product list to filter</param>
        /// <param name="systemValue">Current system filter value</param>
        /// <param name="discontinuedValue">Current discontinued filter value</param>
        void ApplySystemFilterAndLog(WinExplorerView gridView, BindingList<ProductNew> filteredList, string systemValue, bool discontinuedValue);

        /// <summary>
        /// Get a copy of the current filter criteria
        /// </summary>
        /// <returns>Copy of the current filter criteria</returns>
        ProductFilterCriteria GetFilterCriteria();

        /// <summary>
        /// Replace the current filter criteria with a copy of the given one
        /// </summary>
        /// <param name="criteria">Filter criteria to use, or null for defaults</param>
        void SetFilterCriteria(ProductFilterCriteria criteria);

        /// <summary>
        /// Get current filter state for reset or other operations
        /// </summary>
        /// <returns>Current filter state</returns>
        FilterState GetCurrentFilterState();

        /// <summary>
        /// Apply a complete filter state to the system
        /// </summary>
        /// <param name="filterState">Filter state to apply</param>
        void ApplyFilterState(FilterState filterState);

        /// <summary>
        /// Handle property filter changes
        /// </summary>
        /// <param name="filterType">Type of property filter that changed</param>
        /// <param name="filterValue">New filter value</param>
        void OnPropertyFilterChanged(PropertyFilterType filterType, bool filterValue);

        /// <summary>
        /// Handle temperature range changes with proper state sync
        /// </summary>
        /// <param name="minTemp">New minimum temperature</param>
        /// <param name="maxTemp">New maximum temperature</param>
        /// <param name="useMetric">Whether using metric units</param>
        void OnTemperatureRangeChanged(int minTemp, int maxTemp, bool useMetric);

        #endregion
    }
}
