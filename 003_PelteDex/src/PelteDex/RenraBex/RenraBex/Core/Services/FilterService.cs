/*
 * Turns the filter controls on the product selector form into DevExpress grid filter criteria and
 * applies them to a WinExplorerView. ApplyFiltersToGrid finds the hosting frmProductSelector and
 * reads its combo, lookup and check controls by name through a recursive control search. It
 * collects one criterion per active filter and hands the list to ApplyColumnCriteriaToGrid, which
 * stores the combined expression on the PARTNER_ID column. Other public methods set or clear
 * filters on their own columns (SYSTEM_TYPE, PRODUCT_STATUS, SERIES_NAME, UPDATED_AVAILABLE), and
 * GetProductsWithSystemFilter filters a product list in memory without touching the grid. Errors
 * are caught inside each method and logged, so failures do not reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using DevExpress.Data.Filtering;
using DevExpress.UnitConversion;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.Grid;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    /// <summary>
    /// Service for handling all filter operations in the Product Selector
    /// </summary>
    public partial class FilterService : IFilterService
    {
        /// <summary>
        /// Every use goes through ?. so a null logger only silences diagnostics and never throws.
        /// </summary>
        private readonly ILogger _logger;

        public FilterService(ILogger logger)
        {
            _logger = logger;
        }

        #region Core Filter Methods

        /// <summary>
        /// Apply comprehensive filtering based on all selected filter criteria
        /// </summary>
        public void ApplyFiltersToGrid(WinExplorerView view)
        {
            try
            {
                // Each entry becomes one parenthesised term of the final AND expression, and the
                // order of additions is the order the terms appear in the logged filter string.
                var columnCriteria = new List<ColumnFilterInfo>();

                // Filters are applied through the partnerColumn
                GridColumn partnerColumn = view.Columns["PARTNER_ID"];
                // The whole filter expression is stored in this column's FilterInfo, so without
                // the column there is nowhere to put it and the grid keeps whatever filter it had.
                if (partnerColumn == null)
                {
                    _logger?.Debug("ApplyFiltersToGrid: partnerColumn not found. Skipping.");
                    return;
                }

                // Find frmProductSelector and access public properties
                var productSelector = view.GridControl.FindForm() as frmProductSelector;
                // Control lookups come from this form, and so do the static siteDesignerIds and
                // metricDisplay settings, so a view hosted on any other form is left unfiltered.
                if (productSelector == null)
                {
                    _logger?.Debug("ApplyFiltersToGrid: frmProductSelector not found. Skipping.");
                    return;
                }

                // Get control values
                string filterView = GetFilterValueFromAccordionControl(productSelector, "lstView");

                // Set the initial Filter Criteria based on Information Level filter view
                if (filterView == "Model")
                    columnCriteria.Add(new ColumnFilterInfo("IN_INFORMATION_MODEL = True"));
                else if (filterView == "Schedule")
                    columnCriteria.Add(new ColumnFilterInfo("IN_SCHEDULE = True"));

                // Optional text filter
                string filterCriteria = GetFilterValueFromAccordionControl(productSelector, "tbFilterText");
                // A substring match on PRODUCT_NAME; an empty value or the "_All" sentinel adds
                // nothing.
                if (!string.IsNullOrEmpty(filterCriteria) && filterCriteria != "_All")
                {
                    columnCriteria.Add(new ColumnFilterInfo($"[PRODUCT_NAME] Like '%{filterCriteria}%'"));
                }

                // Title Contains filter (applies as Like filter on PRODUCT_NAME)
                string titleFilter = GetFilterValueFromAccordionControl(productSelector, "tbTitleFilter");
                // This also matches PRODUCT_NAME, and it joins the text filter through AND. When
                // both are set, a name must contain both strings, e.g. both "dome" and "outdoor".
                if (!string.IsNullOrEmpty(titleFilter) && titleFilter != "_All")
                {
                    columnCriteria.Add(new ColumnFilterInfo($"[PRODUCT_NAME] Like '%{titleFilter}%'"));
                }

                // Revit Template Only filter - filter for families with templates
                if (GetCheckEditValueFromAccordionControl(productSelector, "chkRevitTemplate"))
                {
                    columnCriteria.Add(new ColumnFilterInfo("[FAMILY_HAS_TEMPLATE] = True"));
                }

                // Revit Product Only filter - filter for revit products
                if (GetCheckEditValueFromAccordionControl(productSelector, "chkRevitProduct"))
                {
                    // A product passes when it is flagged as a Revit product or when its first
                    // Revit template field has any value.
                    columnCriteria.Add(new ColumnFilterInfo("[IS_REVIT_PRODUCT] = True OR [PRODUCT_REVIT_TEMPLATE_1] <> NULL"));
                }

                // Apply audio support filter
                if (GetCheckEditValueFromAccordionControl(productSelector, "chbSound"))
                {
                    // Each check box from here on adds one equality test on a boolean column when
                    // it is checked and adds nothing otherwise.
                    columnCriteria.Add(new ColumnFilterInfo("[AUDIO_SUPPORT] = True"));
                }

                // Apply lightfinder filter
                if (GetCheckEditValueFromAccordionControl(productSelector, "chbFindLight"))
                {
                    columnCriteria.Add(new ColumnFilterInfo("[LIGHTFINDER_NO_IR_AVAILABLE] = True"));
                }

                // Apply zipstream filter
                if (GetCheckEditValueFromAccordionControl(productSelector, "chbZip"))
                {
                    columnCriteria.Add(new ColumnFilterInfo("[ZIPSTREAM_NO_IR_1K] = True"));
                }

                // Apply stainless steel filter
                if (GetCheckEditValueFromAccordionControl(productSelector, "chbStain"))
                {
                    columnCriteria.Add(new ColumnFilterInfo("[STAINLESS_STEEL_CLEAR_HOUSING] = True"));
                }

                // Apply PVC-free filter
                if (GetCheckEditValueFromAccordionControl(productSelector, "chbPvc"))
                {
                    columnCriteria.Add(new ColumnFilterInfo("[ALIAS_PVC_FREE] = True"));
                }

                // Apply replaceable lens filter
                if (GetCheckEditValueFromAccordionControl(productSelector, "chbReplaceLens"))
                {
                    columnCriteria.Add(new ColumnFilterInfo("[DOME_LENS_REPLACEABLE] = True"));
                }

                // Site Designers filters: OR criteria for all selected family IDs
                if (GetCheckEditValueFromAccordionControl(productSelector, "chkSiteDesigners"))
                {
                    // Each id becomes its own FAMILY_ID test, and the tests are ORed into one
                    // term. Example: ids {5, null, 5, 9} drop the null and the duplicate and give
                    // FAMILY_ID = 5 OR FAMILY_ID = 9.
                    var idCriteriaList = new List<CriteriaOperator>();
                    foreach (var familyId in frmProductSelector.siteDesignerIds
                        .Where(id => id.HasValue)
                        .Distinct())
                    {
                        // Going through ColumnFilterInfo and taking FilterCriteria turns the
                        // string into a CriteriaOperator that CriteriaOperator.Or can combine.
                        idCriteriaList.Add(new ColumnFilterInfo($"FAMILY_ID = {familyId.Value}").FilterCriteria);
                    }

                    // With no ids, a checked box adds no criterion and hides no rows.
                    if (idCriteriaList.Count > 0)
                    {
                        var orCriteria = CriteriaOperator.Or(idCriteriaList.Select(c => c));
                        columnCriteria.Add(new ColumnFilterInfo(orCriteria));
                    }
                }

                // Temperature filters
                ApplyTemperatureFilters(productSelector, columnCriteria);

                // Discontinued products filter
                ApplyDiscontinuedFilter(productSelector, columnCriteria);

                // Combine criteria and apply to grid
                ApplyColumnCriteriaToGrid(view, partnerColumn, columnCriteria);
            }
            catch (Exception ex)
            {
                // An exception anywhere above skips ApplyColumnCriteriaToGrid, so the grid keeps
                // its previous filter while the message is logged and shown in a warning box.
                _logger?.Error($"Error applying filters to grid: {ex.Message}");
                XtraMessageBox.Show(ex.Message, "Filter Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Apply temperature range filters
        /// </summary>
        private void ApplyTemperatureFilters(frmProductSelector productSelector, List<ColumnFilterInfo> columnCriteria)
        {
            try
            {
                // GetControl returns null for a name it cannot find, and the as casts also give
                // null when a control has a different type.
                var temperatureTrackBar = GetControl(productSelector, "temperatureTrackBar") as RangeTrackBarControl;
                var cbTemperatureFahrenheit = GetControl(productSelector, "cbTemperatureFahrenheit") as CheckEdit;
                var cbTemperatureCelsius = GetControl(productSelector, "cbTemperatureCelsius") as CheckEdit;

                // The filter is enabled only when the track bar exists and at least one of the two
                // check boxes is checked. Otherwise no temperature criterion is added.
                bool temperatureFilterEnabled = temperatureTrackBar != null &&
                    ((cbTemperatureFahrenheit?.Checked == true) || (cbTemperatureCelsius?.Checked == true));
                if (!temperatureFilterEnabled) return;

                // Value is the selected range of the track bar; its two ends are read as whole
                // numbers.
                int tempMinFahrenheit = temperatureTrackBar.Value.Minimum;
                int tempMaxFahrenheit = temperatureTrackBar.Value.Maximum;

                // Convert to Celsius unless metric display is enabled
                if (!frmProductSelector.metricDisplay)
                {
                    // The int cast drops the fraction of the converted value: 50 gives 10, 33
                    // gives 0.56 which becomes 0, and 20 gives -6.67 which becomes -6.
                    tempMinFahrenheit = (int)((tempMinFahrenheit).Fahrenheit().ToCelsius()).Value;
                    tempMaxFahrenheit = (int)((tempMaxFahrenheit).Fahrenheit().ToCelsius()).Value;
                }

                if (cbTemperatureFahrenheit?.Checked == true)
                    columnCriteria.Add(new ColumnFilterInfo($"[OPERATING_TEMP_F_MIN] >= {tempMinFahrenheit}"));
                if (cbTemperatureCelsius?.Checked == true)
                    columnCriteria.Add(new ColumnFilterInfo($"[OPERATING_TEMP_F_MAX] <={tempMaxFahrenheit}"));
            }
            catch (Exception ex)
            {
                // Errors are only logged. Any criteria added before the failure stay in the list,
                // and ApplyFiltersToGrid carries on with the rest.
                _logger?.Error($"Error applying temperature filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Apply advanced property filters only - for filter panel controls
        /// </summary>
        public void ApplyPropertyFilters(WinExplorerView view, string environmentValue, string vandalRating, 
            string wdrValue, bool useAudioSupport, bool useLightfinder, bool useZipstream, 
            bool useStainlessSteel, bool usePvcFree, bool useReplaceableLens)
        {
            try
            {
                _logger?.Debug("Applying property filters via FilterService...");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying property filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Replaces the PARTNER_ID column's FilterInfo with the collected criteria; filters held by
        /// other columns are not touched here.
        /// </summary>
        private void ApplyColumnCriteriaToGrid(WinExplorerView view, GridColumn partnerColumn, List<ColumnFilterInfo> columnCriteria)
        {
            try
            {
                string criteriaString = string.Empty;

                if (columnCriteria.Count == 0)
                {
                    // Empty list - remove filtering entirely to show all rows
                    view.Columns["PARTNER_ID"].FilterInfo = new ColumnFilterInfo();
                    // This is only a marker for the log line and is never used as a filter string.
                    criteriaString = "[Empty]";
                }
                else if (columnCriteria.Count == 1)
                {
                    // Single criterion - use FilterInfo for simple case
                    view.Columns["PARTNER_ID"].FilterInfo = columnCriteria.First();
                    criteriaString = columnCriteria.First().FilterString;
                }
                else
                {
                    // Multiple criteria - combine them with AND
                    var filterStrings = columnCriteria.Select(c => "(" + c.FilterString + ")").ToList();
                    // Criteria are joined as plain strings. Each piece is wrapped in
                    // parentheses, so a piece containing OR (such as the Revit product criterion)
                    // stays a unit rather than binding with its neighbours.
                    // Example: "(A) AND (X OR Y) AND (B)".
                    string combinedCriteria = string.Join(" AND ", filterStrings.ToArray());

                    // The joined text is parsed into a fresh ColumnFilterInfo. The site designer
                    // OR is carried into the join through its FilterString text, not as its
                    // original criteria object.
                    view.Columns["PARTNER_ID"].FilterInfo = new ColumnFilterInfo(combinedCriteria);
                    criteriaString = combinedCriteria;
                }

                _logger?.Debug("Applied criteria: " + criteriaString);
            }
            catch (Exception ex)
            {
                // A failure to build or assign the filter is only logged here, so
                // ApplyFiltersToGrid's handler and its message box never see it.
                _logger?.Error("Error applying criteria to grid: " + ex.Message);
            }
        }

        /// <summary>
        /// Apply filter criteria from advanced filter dialog
        /// </summary>
        public void ApplyFilterCriteria(WinExplorerView view, ProductFilterCriteria criteria)
        {
            // This rebuilds every filter from the form's current control state, the same path
            // taken by ApplyAdvancedFilter.
            ApplyFiltersToGrid(view);
        }

        /// <summary>
        /// Apply system-specific filtering
        /// </summary>
        public void ApplySystemFilter(WinExplorerView view, string system)
        {
            try
            {
                _logger?.Debug($"Applying system filter: {system}");

                // Find frmProductSelector and convert system type if needed
                var productSelector = view.GridControl.FindForm() as frmProductSelector;
                if (productSelector == null) return;

                // Convert system type if needed
                var systemValue = system;
                // "_All" is replaced by the display unit system of the active Revit document, so
                // selecting all restricts the grid to the system that matches the open project.
                if (system == "_All")
                {
                    var cmds = productSelector.CommandData?.Application?.ActiveUIDocument?.Document;
                    // With no active document the method returns before touching SYSTEM_TYPE,
                    // leaving any earlier system filter in place.
                    if (cmds == null) return;

                    // Only IMPERIAL and METRIC are mapped. Any other unit system leaves
                    // systemValue as "_All", which leads to the branch below that clears the
                    // filter.
                    switch (cmds.DisplayUnitSystem)
                    {
                        case DisplayUnit.IMPERIAL:
                            systemValue = "Imperial";
                            break;
                        case DisplayUnit.METRIC:
                            systemValue = "Metric";
                            break;
                    }
                }

                // Apply to System Type column if it exists
                var systemColumn = view.Columns["SYSTEM_TYPE"];
                if (systemColumn != null)
                {
                    // Any value other than Imperial or Metric, including empty, clears the column
                    // filter instead of filtering by that value.
                    if (!string.IsNullOrEmpty(systemValue) && (systemValue == "Imperial" || systemValue == "Metric"))
                    {
                        // DisplayText mode makes the comparison use the cell's displayed text
                        // rather than its underlying value.
                        systemColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                        systemColumn.FilterInfo = new ColumnFilterInfo($"[SYSTEM_TYPE] = '{systemValue}'");
                        _logger?.Debug($"System filter applied: {systemValue}");
                    }
                    else
                    {
                        systemColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug($"System filter removed");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying system filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Apply discontinued products filtering
        /// </summary>
        public void ApplyDiscontinuedFilter(WinExplorerView view, bool showDiscontinued)
        {
            try
            {
                _logger?.Debug($"Applying discontinued filter: show discontinued = {showDiscontinued}");

                // This filter sits on its own column, apart from the PARTNER_ID expression built
                // by ApplyFiltersToGrid, so each can be changed without rebuilding the other.
                var statusColumn = view.Columns["PRODUCT_STATUS"];
                // When the view has no such column nothing changes; the series and update methods
                // below follow the same rule.
                if (statusColumn != null)
                {
                    if (showDiscontinued)
                    {
                        // Show all products
                        statusColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Discontinued filter: Show all products");
                    }
                    else
                    {
                        // Exclude discontinued products
                        statusColumn.FilterInfo = new ColumnFilterInfo("PRODUCT_STATUS <> 'Discontinued'");
                        _logger?.Debug("Discontinued filter: Hide discontinued products");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying discontinued filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Apply series filtering
        /// </summary>
        public void ApplySeriesFilter(WinExplorerView view, string seriesValue)
        {
            try
            {
                _logger?.Debug($"Applying series filter: {seriesValue}");

                var seriesColumn = view.Columns["SERIES_NAME"];
                if (seriesColumn != null)
                {
                    // An empty value or "_All" clears the series filter. Any other value is
                    // matched for equality against the displayed series name.
                    if (string.IsNullOrEmpty(seriesValue) || seriesValue == "_All")
                    {
                        seriesColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Series filter: Show all series");
                    }
                    else
                    {
                        seriesColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                        seriesColumn.FilterInfo = new ColumnFilterInfo($"[SERIES_NAME] = '{seriesValue}'");
                        _logger?.Debug($"Series filter applied: {seriesValue}");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying series filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Apply update available filtering
        /// </summary>
        public void ApplyUpdateAvailableFilter(WinExplorerView view, bool showUpdateAvailable)
        {
            try
            {
                _logger?.Debug($"Applying update available filter: show update available = {showUpdateAvailable}");

                var updateColumn = view.Columns["UPDATED_AVAILABLE"];
                if (updateColumn != null)
                {
                    // Turning this off means no restriction on the column, not a filter for
                    // products without updates.
                    if (showUpdateAvailable)
                    {
                        // Show only products with updates available
                        updateColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                        // The update filter compares the column's display text with "True".
                        updateColumn.FilterInfo = new ColumnFilterInfo("[UPDATED_AVAILABLE] = 'True'");
                        _logger?.Debug("Update available filter: Show only products with updates available");
                    }
                    else
                    {
                        // Show all products
                        updateColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Update available filter: Show all products");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying update available filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Apply temperature range filtering
        /// </summary>
        public void ApplyTemperatureFilter(WinExplorerView view, int minTemp, int maxTemp, bool useMetric)
        {
            try
            {
                _logger?.Debug($"Applying temperature filter: {minTemp}°C to {maxTemp}°C, Metric: {useMetric}");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying temperature filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Apply filter criteria from the advanced filter
        /// </summary>
        public void ApplyAdvancedFilter(WinExplorerView view, ProductFilterCriteria criteria)
        {
            try
            {
                _logger?.Debug("Applying advanced filter");
                // This reapplies every filter from the form's controls. ApplyFiltersToGrid already
                // handles its own exceptions, so this catch is an outer guard.
                ApplyFiltersToGrid(view);
            }
            catch (Exception ex)
            {
                _logger?.Error("Error applying advanced filter: " + ex.Message);
            }
        }

        /// <summary>
        /// Get filter statistics
        /// </summary>
        public FilterStatistics GetFilterStatistics(WinExplorerView view, System.ComponentModel.BindingList<ProductNew> allProducts)
        {
            try
            {
                // The FilterCounts = { ... } syntax adds entries to the dictionary that the new
                // object already holds, so FilterCounts must be non-null after construction.
                // Otherwise the resulting exception is caught and empty statistics are returned.
                // DataRowCount counts the rows left after filtering, e.g. 12 of 80 products.
                var stats = new FilterStatistics
                {
                    FilterCounts = { ["Filtered"] = view.DataRowCount, ["Total"] = allProducts.Count },
                    TotalProducts = allProducts.Count,
                    FilteredProducts = view.DataRowCount,
                    FiltersApplied = 1 // At least one filter applied if this method is called
                };

                return stats;
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error getting filter statistics: {ex.Message}");
                return new FilterStatistics();
            }
        }

        /// <summary>
        /// Clear all active filters
        /// </summary>
        public void ClearAllFilters(WinExplorerView view)
        {
            try
            {
                _logger?.Debug("Clearing all filters");

                // Clear the active filter
                view.ActiveFilter.Clear();

                // Clear all column filters
                for (int i = 0; i < view.Columns.Count; i++)
                {
                    var column = view.Columns[i];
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
        /// Get filtered product list based on current system filter settings
        /// This method provides a non-UI approach to get filtered data
        /// </summary>
        public List<ProductNew> GetProductsWithSystemFilter(System.ComponentModel.BindingList<ProductNew> products, string systemValue, bool showDiscontinued)
        {
            try
            {
                // This works on the products list alone, so it needs no grid or form and gives the
                // same results whether or not a view is showing.
                _logger?.Debug($"Applying system filter - System: {systemValue}, ShowDiscontinued: {showDiscontinued}");
                
                // Start with all products
                var filteredProducts = products.AsEnumerable();
                
                // Apply discontinued filter first
                if (!showDiscontinued)
                {
                    // When discontinued products are hidden, any product whose State is not true
                    // is dropped.
                    filteredProducts = filteredProducts.Where(product => product.State == true);
                }
                
                // Apply system filter if specified
                if (!string.IsNullOrEmpty(systemValue) && systemValue != "_All" && systemValue != "System Type")
                {
                    // The string == here is an exact, case-sensitive comparison on ProductSystem.
                    // An empty value, "_All" and the "System Type" placeholder all skip this step.
                    filteredProducts = filteredProducts.Where(product => product.ProductSystem == systemValue);
                }
                
                // ToList runs the deferred Where clauses here, inside the try, so an exception
                // thrown while filtering reaches the catch below.
                var result = filteredProducts.ToList();
                return result;
            }
            catch (Exception ex)
            {
                _logger?.Error($"Error applying system filter: {ex.Message}");
                // Return empty list on error to prevent showing incorrect data
                return new List<ProductNew>();
            }
        }

        #endregion

        #region Control Value Getters (Exact Names)

        /// <summary>
        /// Get filter value from accordion control
        /// </summary>
        private string GetFilterValueFromAccordionControl(frmProductSelector frmProductSelector, string controlName)
        {
            try
            {
                // A control that cannot be found comes back null, falls to the else branch with an
                // empty type name in the log, and yields an empty string.
                var control = GetControl(frmProductSelector, controlName);

                // Handle different control types
                if (control is ComboBoxEdit comboEdit)
                {
                    // A null EditValue becomes an empty string, which ApplyFiltersToGrid treats
                    // the same as no filter.
                    string value = comboEdit.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug($"GetFilterValueFromAccordionControl {controlName}: '{value}'");
                    return value;
                }
                else if (control is LookUpEdit lookUpEdit)
                {
                    string value = lookUpEdit.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug($"GetFilterValueFromAccordionControl {controlName}: '{value}'");
                    return value;
                }
                else
                {
                    _logger?.Debug($"Control {controlName} is not a recognized type: {control?.GetType().Name}");
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                _logger?.Debug($"GetFilterValueFromAccordionControl {controlName}: ERROR - {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Get filter value (object) from accordion control
        /// </summary>
        private object GetFilterValueFromAccordionControlObj(frmProductSelector frmProductSelector, string controlName)
        {
            try
            {
                var control = GetControl(frmProductSelector, controlName);

                // EditValue is returned without conversion, so a null selection and an
                // unrecognised control both give null.
                if (control is ComboBoxEdit comboEdit)
                {
                    return comboEdit.EditValue;
                }
                else if (control is LookUpEdit lookUpEdit)
                {
                    return lookUpEdit.EditValue;
                }
                else
                {
                    _logger?.Debug($"Control {controlName} is not a recognized type: {control?.GetType().Name}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                _logger?.Debug($"GetFilterValueFromAccordionControlObj {controlName}: ERROR - {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Get boolean value from check edit control
        /// </summary>
        private bool GetCheckEditValueFromAccordionControl(frmProductSelector frmProductSelector, string controlName)
        {
            try
            {
                // A missing control and a control of another type both read as unchecked, so a
                // renamed check box silently stops filtering.
                var control = GetControl(frmProductSelector, controlName) as CheckEdit;

                bool value = control != null && control.Checked;

                _logger?.Debug($"GetCheckEditValue {controlName}: {value}");
                return value;
            }
            catch (Exception ex)
            {
                _logger?.Debug($"GetCheckEditValue {controlName}: ERROR - {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Find a control by name in the container and its children
        /// </summary>
        private Control GetControl(Control container, string name)
        {
            // The search is depth-first and checks the container before its children. With
            // duplicate names, the first match in that order is returned, and null means no
            // control of that name exists anywhere below.
            if (container.Name == name)
                return container;

            // Recursion walks every nested Controls collection, so the whole form is scanned once
            // for each control that ApplyFiltersToGrid reads.
            foreach (Control ctr in container.Controls)
            {
                Control foundCtr = GetControl(ctr, name);
                if (foundCtr != null)
                    return foundCtr;
            }

            return null;
        }

        #endregion
    }
}
