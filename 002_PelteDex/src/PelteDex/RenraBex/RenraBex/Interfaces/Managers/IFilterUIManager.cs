using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using DevExpress.Utils;
using TelnoBex.Classes;
using PelteDex.AxisWareHouse;
using PelteDex.AxisWareHouse.Services;
using PelteDex.RenraBex.RenraBex.Core;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Core.Enums;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.Utils;


namespace PelteDex.RenraBex.RenraBex.Interfaces.Managers

{   
    /// <summary>
    /// Boolean property filters set through OnPropertyFilterChanged; values are implicit, so
    /// reordering changes any stored integer value.
    /// </summary>
    public enum PropertyFilterType
    {
        AudioSupport,
        Lightfinder,
        Zipstream,
        StainlessSteel,
        PvcFree,
        ReplaceableLens,
        DayAndNight,
        TPM,
        SiteDesigner
    }

    /// <summary>
    /// Defines the contract for filter UI management operations
    /// </summary>
    public interface IFilterUIManager
    {
        /// <summary>
        /// Initializes all filter controls with data sources
        /// </summary>
        void InitializeFilterControls();

        /// <summary>
        /// Resets all filters to default state
        /// </summary>
        void ResetAllFilters();

        /// <summary>
        /// Resets all filters to the application's default state: 
        /// - System filter: Automatic
        /// - Discontinued products: hidden
        /// - All other filters: no filters
        /// This is typically used when first launching the Product Browser
        /// </summary>
        /// <param name="defaultSystem">Default system filter (usually "Automatic")</param>
        /// <param name="defaultShowDiscontinued">Default discontinued visibility (usually false)</param>
        void ResetToDefaultApplicationState(string defaultSystem = "Automatic", bool defaultShowDiscontinued = false);

        /// <summary>
        /// Resets filter controls based on current product data
        /// This updates available filter options based on the actual products loaded
        /// </summary>
        /// <param name="products">Current product list to base filter options on</param>
        void ResetFiltersFromData(BindingList<ProductNew> products);

        /// <summary>
        /// Updates temperature range controls based on unit preference
        /// </summary>
        /// <param name="useMetric">True for Celsius, false for Fahrenheit</param>
        /// <param name="minTemp">Minimum temperature value</param>
        /// <param name="maxTemp">Maximum temperature value</param>
        void UpdateTemperatureRangeControls(bool useMetric, int minTemp, int maxTemp);

        /// <summary>
        /// Handles system filter selection changes
        /// </summary>
        /// <param name="systemValue">Selected system value</param>
        void OnSystemFilterChanged(string systemValue);

        /// <summary>
        /// Handles discontinued products filter change
        /// </summary>
        /// <param name="showDiscontinued">Whether to show discontinued products</param>
        void OnDiscontinuedFilterChanged(bool showDiscontinued);

        /// <summary>
        /// Handles environmental rating filter changes
        /// </summary>
        /// <param name="environmentValue">Selected environment rating</param>
        void OnEnvironmentFilterChanged(string environmentValue);

        /// <summary>
        /// Handles vandal rating filter changes
        /// </summary>
        /// <param name="vandalRating">Selected vandal rating</param>
        void OnVandalRatingFilterChanged(string vandalRating);

        /// <summary>
        /// Handles wide dynamic range filter changes
        /// </summary>
        /// <param name="wdrValue">Selected WDR value</param>
        void OnWideDynamicRangeFilterChanged(string wdrValue);

        /// <summary>
        /// Handles series filter changes
        /// </summary>
        /// <param name="seriesValue">Selected series value</param>
        void OnSeriesFilterChanged(string seriesValue);

        /// <summary>
        /// Handles official type filter changes (Indoor/Outdoor)
        /// </summary>
        /// <param name="typeValue">Selected type filter value</param>
        void OnOfficialTypeFilterChanged(string typeValue);

        /// <summary>
        /// Handles panoramic features filter changes
        /// </summary>
        /// <param name="panoramicValue">Selected panoramic filter value</param>
        void OnPanoramicFilterChanged(string panoramicValue);

        /// <summary>
        /// Handles analytics filter changes
        /// </summary>
        /// <param name="analyticsValue">Selected analytics filter value</param>
        void OnAnalyticsFilterChanged(string analyticsValue);

        /// <summary>
        /// Handles resolution filter changes
        /// </summary>
        /// <param name="resolutionValue">Selected resolution filter value</param>
        void OnResolutionFilterChanged(string resolutionValue);

        /// <summary>
        /// Handles individual property filter changes (checkboxes)
        /// </summary>
        /// <param name="filterType">Type of property filter</param>
        /// <param name="isChecked">Whether the filter is checked</param>
        void OnPropertyFilterChanged(PropertyFilterType filterType, bool isChecked);

        /// <summary>
        /// Handles temperature range filter changes
        /// </summary>
        /// <param name="minTemp">Minimum temperature</param>
        /// <param name="maxTemp">Maximum temperature</param>
        /// <param name="useMetric">Whether using Celsius (false for Fahrenheit)</param>
        void OnTemperatureRangeChanged(int minTemp, int maxTemp, bool useMetric);

        /// <summary>
        /// Gets current filter state
        /// </summary>
        /// <returns>Current filter state object</returns>
        FilterState GetCurrentFilterState();

        /// <summary>
        /// Applies a filter state to the controls
        /// </summary>
        /// <param name="filterState">Filter state to apply</param>
        void ApplyFilterState(FilterState filterState);

        /// <summary>
        /// Triggers the application of all current filters to the grid
        /// This method is called after filter controls are updated
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        void TriggerFilterApplication(WinExplorerView view);

        /// <summary>
        /// Resets all filters and applies the reset to the view
        /// This ensures the grid view is immediately updated to show the reset filters
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="defaultSystem">Default system filter (usually "Automatic")</param>
        /// <param name="defaultShowDiscontinued">Default discontinued visibility (usually false)</param>
        void ResetToDefaultApplicationStateAndApply(WinExplorerView view, string defaultSystem = "Automatic", bool defaultShowDiscontinued = false);

        /// <summary>
        /// Initializes temperature range controls with UI components
        /// </summary>
        /// <param name="rangeMinMaxTemperature">Range trackbar control</param>
        /// <param name="spinMinTemp">Minimum temperature spin edit</param>
        /// <param name="spinMaxTemp">Maximum temperature spin edit</param>
        /// <param name="chkTempMin">Minimum temperature checkbox</param>
        /// <param name="chkTempMax">Maximum temperature checkbox</param>
        /// <param name="layoutControlGroupTemperature">Temperature layout control group</param>
        void InitializeTemperatureControls(RangeTrackBarControl rangeMinMaxTemperature, 
                                          SpinEdit spinMinTemp, 
                                          SpinEdit spinMaxTemp, 
                                          CheckEdit chkTempMin, 
                                          CheckEdit chkTempMax, 
                                          LayoutControlGroup layoutControlGroupTemperature);

        /// <summary>
        /// Programmatically sets the temperature range values
        /// </summary>
        /// <param name="minTemp">Minimum temperature value</param>
        /// <param name="maxTemp">Maximum temperature value</param>
        /// <param name="useMetric">True for Celsius, false for Fahrenheit</param>
        void SetTemperatureRange(int minTemp, int maxTemp, bool useMetric);
    }
}
