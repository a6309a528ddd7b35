using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using Autodesk.Revit.DB;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    /// <summary>
    /// Service for managing filtering operations in the Axis Product Browser
    /// </summary>
    public partial class FilterService : IFilterService
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the FilterService class
        /// </summary>
        /// <param name="logger">Logger instance for debugging</param>
        public FilterService(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Applies all active filters to the grid view
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        public void ApplyFiltersToGrid(WinExplorerView view)
        {
            try
            {
                // Every filter built below ends up on this one column. Without it, nothing is
                // applied and any existing filter stays as it was.
                GridColumn filterColumn = view.Columns["JSONModel"];
                
                if (filterColumn == null)
                {
                    _logger?.Debug("Filter column not found");
                    return;
                }

                // The control lookups need the frmProductSelector that hosts the grid. If the grid
                // sits in some other form, the method returns and changes nothing.
                var parentForm = view.GridControl.FindForm() as frmProductSelector;
                if (parentForm == null)
                {
                    _logger?.Debug("Parent form not found");
                    return;
                }

                // Filters are collected in a list and applied in one assignment at the end, so the
                // grid refilters only once.
                var filters = new List<ColumnFilterInfo>();

                // Apply Imperial/Metric filters FIRST
                string displayUnitSystem = GetControlValue(parentForm, "DisplayUnitSystem")?.ToString();
                // Only these two unit-system codes add a filter. Any other value, including an
                // empty one, leaves units unfiltered.
                if (displayUnitSystem == "DUT_FEET_FRACTIONAL_INCHES")
                {
                    filters.Add(new ColumnFilterInfo("IsDisplayUnitSystem[Display Units] = 'Imperial'"));
                }
                else if (displayUnitSystem == "DUT_METERS")
                {
                    filters.Add(new ColumnFilterInfo("IsDisplayUnitSystem[Display Units] = 'Metric'"));
                }

                // Apply other filters
                string system = GetControlValue(parentForm, "SystemChecked")?.ToString();
                // "All" or an empty selection means no system filter is added.
                if (!string.IsNullOrEmpty(system) && system != SystemType.All)
                {
                    // The value is placed inside single quotes in the criteria text. A quote
                    // character inside it would change how the string parses.
                    filters.Add(new ColumnFilterInfo($"IsType[ProductSystem] = '{system}'"));
                }

                // Series filter
                string seriesValue = GetControlValue(parentForm, "SeriesValue")?.ToString();
                if (!string.IsNullOrEmpty(seriesValue) && seriesValue != SystemType.All)
                {
                    filters.Add(new ColumnFilterInfo($"CONTAINSIGNORECASE([Series], '{seriesValue}')"));
                }

                // IncludeDiscontinued filter
                bool includeDiscontinued = GetControlCheckedState(parentForm, "IncludeDiscontinued");
                // When this box is not ticked, only rows with Discontinued = 0 are kept.
                if (!includeDiscontinued)
                {
                    filters.Add(new ColumnFilterInfo("[Discontinued] = 0"));
                }

                // Property filters
                bool environmentChecked = GetControlCheckedState(parentForm, "EnvironmentalNA");
                // Ticking this box keeps only rows whose Environment text contains "Indoor",
                // compared case-insensitively.
                if (environmentChecked)
                {
                    filters.Add(new ColumnFilterInfo("CONTAINSIGNORECASE([Environment], 'Indoor')"));
                }

                bool vandalChecked = GetControlCheckedState(parentForm, "VandalMin20");
                if (vandalChecked)
                {
                    // Null and empty vandal ratings are both treated as blank and excluded. Any
                    // non-blank rating passes.
                    filters.Add(new ColumnFilterInfo("ISNULL([VandalRating],'')  <> ''"));
                }

                bool wdrChecked = GetControlCheckedState(parentForm, "WDRNA");
                if (wdrChecked)
                {
                    // A null WDR counts as 'NA', so only rows with the exact value 'WDR' pass.
                    filters.Add(new ColumnFilterInfo("ISNULL([WDR],'NA') = 'WDR'"));
                }

                bool audioSupportChecked = GetControlCheckedState(parentForm, "AudioSupportNA");
                if (audioSupportChecked)
                {
                    // Rows with no Audio_Support value are kept as well as those flagged 1.
                    filters.Add(new ColumnFilterInfo("[Audio_Support] = 1 OR [Audio_Support] IS NULL"));
                }

                bool lightfinderChecked = GetControlCheckedState(parentForm, "LightfinderNA");
                if (lightfinderChecked)
                {
                    // The bracketed group keeps this OR together when the filters are joined. A
                    // row passes if its text mentions either term or its value is 1.
                    filters.Add(new ColumnFilterInfo("(ISNULL([Lightfinder],'') LIKE '%Lightfinder%' OR ISNULL([Lightfinder],'') LIKE '%Gallagher%' OR [Lightfinder] = 1)"));
                }

                bool zipstreamChecked = GetControlCheckedState(parentForm, "ZipstreamNA");
                if (zipstreamChecked)
                {
                    filters.Add(new ColumnFilterInfo("[Zipstream] = 1"));
                }

                bool stainlessSteelChecked = GetControlCheckedState(parentForm, "StainlessSteelNA");
                if (stainlessSteelChecked)
                {
                    filters.Add(new ColumnFilterInfo("[Stainless_Steel] = 1"));
                }

                bool useSiteDesigner = GetControlCheckedState(parentForm, "UseSiteDesigner");
                if (useSiteDesigner)
                {
                    var mountFilters = new List<DevExpress.Data.Filtering.CriteriaOperator>();
                    // Null ids are skipped and duplicates are removed, so each mount id appears
                    // only once in the OR.
                    foreach (var mountId in frmProductSelector.siteDesignerIds.Where(x => x.HasValue).Distinct())
                    {
                        long mountIdNotNull = mountId.Value;
                        // Each distinct id becomes one equality criterion. The ids are longs, so
                        // they are written into the criteria text as bare numbers without quotes.
                        mountFilters.Add(new ColumnFilterInfo($"[MountID]= {mountIdNotNull}").FilterCriteria);
                    }
                    // If no id has a value, no mount filter is added at all. This avoids an empty
                    // OR, so ticking the box with no ids leaves the grid unfiltered by mount.
                    if (mountFilters.Count > 0)
                    {
                        // The mount criteria are ORed, so any matching mount keeps a row. The
                        // result is then ANDed with the other filters in ApplyCombinedFilter.
                        var combinedMountFilter = DevExpress.Data.Filtering.CriteriaOperator.Or(mountFilters.Select(x => x));
                        filters.Add(new ColumnFilterInfo(combinedMountFilter));
                    }
                }

                // Temperature filters
                ApplyTemperatureFilters(parentForm, filters);
                ApplyMinMaxTemperatureFilters(parentForm, filters);

                // Apply the combined filter
                ApplyCombinedFilter(view, filterColumn, filters);
            }
            catch (Exception ex)
            {
                // Errors are logged and also shown to the user, unlike the other methods in this
                // class, which only log them.
                _logger?.Error($"Error applying filters to grid: {ex.Message}");
                XtraMessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds zero, one or two temperature bounds to the filters list. Any exception here is
        /// logged and swallowed, so the filters added before it are still applied.
        /// </summary>
        private void ApplyTemperatureFilters(frmProductSelector parentForm, List<ColumnFilterInfo> filters)
        {
            try
            {
                // Find temperature tracking bar directly
                var trackTemp = FindControl(parentForm, "TrackTempRange") as RangeTrackBarControl;
                
                if (trackTemp != null)
                {
                    // Direct checkbox access instead of using GetControlCheckedState
                    var celsiusType1 = FindControl(parentForm, "chkCelsius1") as CheckEdit;
                    var fahrenheitType1 = FindControl(parentForm, "chkFahrenheit1") as CheckEdit;
                    
                    // Temperature filtering happens only when at least one of the two checkboxes
                    // is ticked. If either box or the slider is missing from the form, it counts
                    // as unticked and nothing is added.
                    bool isTempTypeChecked = (celsiusType1 != null && celsiusType1.Checked) || 
                                            (fahrenheitType1 != null && fahrenheitType1.Checked);
                    
                    if (isTempTypeChecked)
                    {
                        // Get track temperature range
                        int trackMin = trackTemp.Value.Minimum;
                        int trackMax = trackTemp.Value.Maximum;
                        
                        // ALWAYS ensure we're working with Celsius values for filtering
                        // The actual values stored in the product lists are in Celsius
                        if (!frmProductSelector.metricDisplay)
                        {
                            // Convert from Fahrenheit to Celsius using UnitConversion
                            trackMin = (int)DevExpress.UnitConversion.TemperatureExtensions.ToCelsius(
                                DevExpress.UnitConversion.TemperatureExtensions.Fahrenheit(trackMin)).Value;
                            trackMax = (int)DevExpress.UnitConversion.TemperatureExtensions.ToCelsius(
                                DevExpress.UnitConversion.TemperatureExtensions.Fahrenheit(trackMax)).Value;
                        }
                        
                        // Apply filter using proper comparison operators - ALWAYS using Celsius values for filtering
                        if (celsiusType1 != null && celsiusType1.Checked)
                        {
                            // Keeps products whose highest operating temperature is above the
                            // slider's lower bound, in Celsius. For example, a Fahrenheit slider
                            // at 14 becomes -10 after conversion, and the filter reads
                            // [MaximumHighOperatingTemperature] > -10.
                            filters.Add(new ColumnFilterInfo($"[MaximumHighOperatingTemperature] > {trackMin}"));
                        }
                        
                        if (fahrenheitType1 != null && fahrenheitType1.Checked)
                        {
                            // Keeps products whose lowest operating temperature is below the
                            // slider's upper bound. Each checkbox adds one side of the range on
                            // its own, so with both ticked the product's range must overlap the
                            // slider range.
                            filters.Add(new ColumnFilterInfo($"[MinimumLowOperatingTemperature] < {trackMax}"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying temperature filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Turns the collected filters into a single FilterInfo on the JSONModel column.
        /// </summary>
        private void ApplyCombinedFilter(WinExplorerView view, GridColumn filterColumn, List<ColumnFilterInfo> filters)
        {
            try
            {
                string filterString = string.Empty;

                // With no filters, the column filter is reset to empty, so the view shows every
                // row. The result is always written to the JSONModel column, so it replaces
                // whatever that column held before.
                if (filters.Count == 0)
                {
                    // No filters, clear existing filters
                    view.Columns["JSONModel"].FilterInfo = new ColumnFilterInfo();
                    filterString = "No Filters";
                }
                else if (filters.Count == 1)
                {
                    // Single filter, apply it directly
                    view.Columns["JSONModel"].FilterInfo = filters.First();
                    filterString = filters.First().FilterString;
                }
                else
                {
                    // For multiple filters, combine with the proper syntax
                    var filterStrings = filters.Select(f => "(" + f.FilterString + ")").ToList();
                    // Each filter's text is wrapped in parentheses and joined with AND. A piece
                    // containing a top-level OR, such as the Audio_Support filter, therefore
                    // stays grouped as one unit.
                    string combinedFilterString = string.Join(" AND ", filterStrings.ToArray());
                    view.Columns["JSONModel"].FilterInfo = new ColumnFilterInfo(combinedFilterString);
                    filterString = combinedFilterString;
                }
                _logger?.Debug($"Applied combined filter: {filterString}");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying combined filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies comprehensive filters based on the provided filter criteria
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="criteria">The filter criteria to apply</param>
        public void ApplyFilterCriteria(WinExplorerView view, ProductFilterCriteria criteria)
        {
            // The criteria argument is not read. Every filter comes from the current state of the
            // form's controls.
            ApplyFiltersToGrid(view);
        }

        /// <summary>
        /// Applies system-specific filtering based on display units
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="system">The system filter value</param>
        public void ApplySystemFilter(WinExplorerView view, string system)
        {
            try
            {
                _logger?.Debug($"Applying system filter: {system}");
                
                var parentForm = view.GridControl.FindForm() as frmProductSelector;
                if (parentForm == null)
                    return;

                string displayUnits = string.Empty;
                // For "All", the unit filter comes from the active Revit document. If no document
                // is open, the method returns and leaves the existing filter in place.
                if (system == "All")
                {
                    // Take the display units from the active Revit document
                    var revitApp = parentForm.CommandData?.Application;
                    if (revitApp == null)
                        return;
                        
                    var revitDoc = revitApp.ActiveUIDocument?.Document;
                    if (revitDoc == null)
                        return;
                        
                    var unitSystem = revitDoc.DisplayUnitSystem;

                    // Apply the correct display format filter
                    if (unitSystem == Autodesk.Revit.DB.DisplayUnit.IMPERIAL)
                    {
                        displayUnits = "Imperial";
                    }
                    else if (unitSystem == Autodesk.Revit.DB.DisplayUnit.METRIC)
                    {
                        displayUnits = "Metric";
                    }
                }
                else
                {
                    displayUnits = system;
                }
                
                var displayUnitsColumn = view.Columns["IsDisplayUnitSystem"];
                if (displayUnitsColumn != null)
                {
                    // Apply Metric/Imperial filter
                    if (!string.IsNullOrEmpty(displayUnits) && (displayUnits == "Imperial" || displayUnits == "Metric"))
                    {
                        displayUnitsColumn.FilterMode = ColumnFilterMode.DisplayText;
                        displayUnitsColumn.FilterInfo = new ColumnFilterInfo($"[Display Units] = '{displayUnits}'");
                        _logger?.Debug($"Applied Display Units filter in grid: [Display Units] = '{displayUnits}'");
                    }
                    else
                    {
                        // Clear the filter if no display units are specified
                        displayUnitsColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Cleared Display Units filter in the grid");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying system filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies handling for discontinued products
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="showDiscontinued">Whether to show discontinued products</param>
        public void ApplyDiscontinuedFilter(WinExplorerView view, bool showDiscontinued)
        {
            try
            {
                _logger?.Debug($"Applying discontinued filter: {showDiscontinued}");
                
                // Get the column used for discontinued filtering
                GridColumn statusColumn = view.Columns["Discontinued"];
                if (statusColumn != null)
                {
                    if (showDiscontinued)
                    {
                        // If showing discontinued, don't apply filter
                        statusColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Cleared discontinued filter - showing all products");
                    }
                    else
                    {
                        // Otherwise, hide discontinued products
                        statusColumn.FilterInfo = new ColumnFilterInfo("Discontinued = 0");
                        _logger?.Debug("Applied filter to hide discontinued products");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying discontinued filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies filter based on selected series
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="seriesValue">The selected series value</param>
        public void ApplySeriesFilter(WinExplorerView view, string seriesValue)
        {
            try
            {
                _logger?.Debug($"Applying series filter: {seriesValue}");
                
                // Get the Series column
                GridColumn seriesColumn = view.Columns["Series"];
                if (seriesColumn != null)
                {
                    // Apply the selected series as a filter
                    if (string.IsNullOrEmpty(seriesValue) || seriesValue == SystemType.All)
                    {
                        // Clear filter if no series selected or "All" is selected
                        seriesColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Cleared series filter - showing all series");
                    }
                    else
                    {
                        // Apply filter for selected series
                        seriesColumn.FilterMode = ColumnFilterMode.DisplayText;
                        // This matches a substring without regard to case, so one series name can
                        // match several series that contain it.
                        seriesColumn.FilterInfo = new ColumnFilterInfo($"CONTAINSIGNORECASE([Series], '{seriesValue}')");
                        _logger?.Debug($"Applied series filter: Series = '{seriesValue}'");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying series filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies update available filtering
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="showUpdateAvailable">Whether to filter to products with updates available</param>
        public void ApplyUpdateAvailableFilter(WinExplorerView view, bool showUpdateAvailable)
        {
            try
            {
                _logger?.Debug($"Applying update available filter: {showUpdateAvailable}");
                
                // Get the column that contains the UpdateAvailable flag
                GridColumn updateColumn = view.Columns["HasUpdates"];
                if (updateColumn != null)
                {
                    // Apply or clear filter based on toggle state
                    if (showUpdateAvailable)
                    {
                        // Show only products with updates available
                        updateColumn.FilterMode = ColumnFilterMode.DisplayText;
                        // Only rows whose HasUpdates is true pass, while the filter is on.
                        updateColumn.FilterInfo = new ColumnFilterInfo($"[HasUpdates] = TRUE");
                        _logger?.Debug("Applied filter to show only products with updates available");
                    }
                    else
                    {
                        // Clear filter to show all products
                        updateColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Cleared update available filter - showing all products");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying update available filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Logs a temperature filter request; temperature filtering is done by ApplyFiltersToGrid
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="minTemp">Minimum temperature value</param>
        /// <param name="maxTemp">Maximum temperature value</param>
        /// <param name="useMetric">Whether to use metric (Celsius) or imperial (Fahrenheit)</param>
        public void ApplyTemperatureFilter(WinExplorerView view, int minTemp, int maxTemp, bool useMetric)
        {
            // This only logs the request. The view is left unchanged.
            try
            {
                _logger?.Debug($"Applying temperature filter: min={minTemp}, max={maxTemp}, useMetric={useMetric}");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying temperature filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Logs a property filter request; property filtering is done by ApplyFiltersToGrid
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="environmentValue">Environment filter value</param>
        /// <param name="vandalRating">Vandal rating filter value</param>
        /// <param name="wdrValue">WDR rating filter value</param>
        /// <param name="useAudioSupport">Whether to filter for audio support</param>
        /// <param name="useLightfinder">Whether to filter for lightfinder generation</param>
        /// <param name="useZipstream">Whether to filter for zipstream technology</param>
        /// <param name="useStainlessSteel">Whether to filter for stainless steel</param>
        /// <param name="usePvcFree">Whether to filter for PVC free materials</param>
        /// <param name="useReplaceableLens">Whether to filter for replaceable lens</param>
        public void ApplyPropertyFilters(
            WinExplorerView view,
            string environmentValue,
            string vandalRating,
            string wdrValue,
            bool useAudioSupport,
            bool useLightfinder,
            bool useZipstream,
            bool useStainlessSteel,
            bool usePvcFree,
            bool useReplaceableLens)
        {
            // This only logs the request and ignores every argument.
            try
            {
                _logger?.Debug("Applying property filters");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying property filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies advanced filter combinations (OR logic, exact matches, etc.)
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="criteria">The filter criteria with advanced options</param>
        public void ApplyAdvancedFilter(WinExplorerView view, ProductFilterCriteria criteria)
        {
            try
            {
                _logger?.Debug("Applying advanced filter combination");
                
                // Advanced filtering logic is handled in ApplyFiltersToGrid
                ApplyFiltersToGrid(view);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying advanced filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Gets filter status and statistics for optimization
        /// </summary>
        /// <param name="view">The WinExplorerView to get statistics for</param>
        /// <param name="allProducts">The full product dataset for comparison</param>
        /// <returns>Filter statistics including counts before/after filtering</returns>
        public FilterStatistics GetFilterStatistics(WinExplorerView view, System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew> allProducts)
        {
            try
            {
                // FiltersApplied is always 1, and Unfiltered holds the view's current row count.
                var stats = new FilterStatistics()
                {
                    FilterCounts =
                    {
                        ["Unfiltered"] = view.DataRowCount,
                        ["Total"] = allProducts.Count
                    },
                    TotalProducts = allProducts.Count,
                    FilteredProducts = view.DataRowCount,
                    FiltersApplied = 1
                };
                
                return stats;
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error getting filter statistics: {ex.Message}");
                // On failure, an empty statistics object is returned instead of rethrowing.
                return new FilterStatistics();
            }
        }

        /// <summary>
        /// Clears all applied filters from the view
        /// </summary>
        /// <param name="view">The WinExplorerView to clear filters from</param>
        public void ClearAllFilters(WinExplorerView view)
        {
            try
            {
                _logger?.Debug("Clearing all filters");
                
                // Clear the view's overall filter
                view.ActiveFilter.Clear();
                
                // Clear individual column filters
                for (int i = 0; i < view.Columns.Count; i++)
                {
                    GridColumn column = view.Columns[i];
                    if (column != null)
                    {
                        column.FilterInfo = new ColumnFilterInfo();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error clearing filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Filters products based on system type and display preferences
        /// </summary>
        /// <param name="products">The collection of products to filter</param>
        /// <param name="systemValue">The selected system value</param>
        /// <param name="showDiscontinued">Whether to include discontinued products</param>
        /// <returns>List of filtered products</returns>
        public List<ProductNew> GetProductsWithSystemFilter(
            BindingList<ProductNew> products, 
            string systemValue, 
            bool showDiscontinued)
        {
            try
            {
                _logger?.Debug($"Filtering products with system={systemValue}, showDiscontinued={showDiscontinued}");
                
                // Start with all products
                var filteredProducts = products.AsEnumerable();
                
                // Apply discontinued filter first
                if (!showDiscontinued)
                {
                    // p.State being true means the product is kept when discontinued products are
                    // hidden.
                    filteredProducts = filteredProducts.Where(p => p.State);
                }
                
                // Apply system filter (but NOT for metric display - that's handled by column filtering)
                if (!string.IsNullOrEmpty(systemValue) && systemValue != "" && systemValue != "All")
                {
                    filteredProducts = filteredProducts.Where(p => p.ProductSystem == systemValue);
                }
                
                return filteredProducts.ToList();
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error filtering products with system filter: {ex.Message}");
                // On error, an empty list is returned, not the unfiltered products.
                return new List<ProductNew>();
            }
        }

        #region Helper Methods

        /// <summary>
        /// Returns the edit value as a string, or an empty string if the control is missing, is
        /// another type, or has a null value. Callers therefore never get null.
        /// </summary>
        private string GetControlValue(frmProductSelector form, string controlName)
        {
            try
            {
                var control = FindControl(form, controlName);
                if (control is ComboBoxEdit comboBox)
                {
                    var result = comboBox.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug($"Control {controlName} value: {result}");
                    return result;
                }
                else if (control is LookUpEdit lookUpEdit)
                {
                    var result = lookUpEdit.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug($"Control {controlName} value: {result}");
                    return result;
                }
                else
                {
                    _logger?.Debug($"Control not found: {controlName} or is not the expected control type. Type: {control?.GetType().Name}");
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                _logger?.Debug($"Error getting control value for {controlName}: {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Like GetControlValue, but returns the raw edit value, or null for a missing control or
        /// one of another type.
        /// </summary>
        private object GetControlEditValue(frmProductSelector form, string controlName)
        {
            try
            {
                var control = FindControl(form, controlName);
                if (control is ComboBoxEdit comboBox)
                {
                    return comboBox.EditValue;
                }
                else if (control is LookUpEdit lookUpEdit)
                {
                    return lookUpEdit.EditValue;
                }
                else
                {
                    _logger?.Debug($"Edit value control not found: {controlName} or is not the expected control type. Type: {control?.GetType().Name}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Debug($"Error getting edit value for {controlName}: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// A missing control, or one that is not a CheckEdit, reads as unchecked.
        /// </summary>
        private bool GetControlCheckedState(frmProductSelector form, string controlName)
        {
            try
            {
                var control = FindControl(form, controlName) as CheckEdit;
                bool isChecked = control != null && control.Checked;
                _logger?.Debug($"Control {controlName} checked state: {isChecked}");
                return isChecked;
            }
            catch (Exception ex)
            {
                _logger?.Debug($"Error getting checked state for {controlName}: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Searches the whole control tree depth-first and returns the first control with a
        /// matching name, testing the parent before its children. Names are compared exactly, and
        /// null is returned if nothing matches.
        /// </summary>
        private Control FindControl(Control parent, string name)
        {
            if (parent.Name == name)
                return parent;

            foreach (Control child in parent.Controls)
            {
                var found = FindControl(child, name);
                if (found != null)
                    return found;
            }

            return null;
        }
        #endregion
    }
}
