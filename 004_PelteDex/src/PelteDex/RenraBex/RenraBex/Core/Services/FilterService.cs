/*
 * Builds DevExpress grid filters for the product selector from the state of controls on its form,
 * and also filters an in-memory product list with LINQ. ApplyFiltersToGrid is the main path: it
 * finds the hosting frmProductSelector, reads its combo boxes and check boxes through a recursive
 * name lookup, turns each active choice into a criterion string, adds temperature and designer
 * criteria, and writes the AND of all of them into the ProductFilter column's filter. The
 * single-purpose Apply methods each set or clear the filter on one column on their own. Failures
 * are caught and logged instead of being thrown to callers; only ApplyFiltersToGrid also shows a
 * message box.
 */
#pragma warning disable // Disable all warnings
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.UnitConversion;
using System.Collections.Generic;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    public partial class FilterService : IFilterService
    {
        /// <summary>
        /// May be null; every use goes through ?. so the service works without logging.
        /// </summary>
        private readonly ILogger _logger;

        public FilterService(ILogger logger)
        {
            _logger = logger;
        }

        public void ApplyFiltersToGrid(WinExplorerView view)
        {
            try
            {
                // All combined criteria are stored on this column's FilterInfo, so without it
                // there is nowhere to put the filter and the grid is left unchanged.
                var productFilterColumn = view.Columns["ProductFilter"];
                if (productFilterColumn == null)
                {
                    _logger?.Debug("ProductFilter column not found, skipping");
                    return;
                }

                // Get the parent dialog
                var form = view.GridControl.FindForm() as frmProductSelector;
                // FindForm walks up to the containing form; if the grid sits on any other form
                // type the cast gives null and no filter is changed.
                if (form == null)
                {
                    _logger?.Debug("Form is null in ApplyFiltersToGrid");
                    return;
                }

                // Collect all filter criteria
                var filterCriteria = new List<ColumnFilterInfo>();

                // 1. Handle radio button mode (LuminaireType vs WallPackType)
                var selectedMode = GetControlText(form, "rgMode");
                // Exact string match; any other value, including the empty string returned when
                // the control can't be read, adds no product-type criterion.
                if (selectedMode == "LuminaireType")
                {
                    filterCriteria.Add(new ColumnFilterInfo("ProductType != 'WPK'"));
                }
                else if (selectedMode == "WallPackType")
                {
                    filterCriteria.Add(new ColumnFilterInfo("ProductType = 'WPK'"));
                }

                // 2. Add system filter if not ALL/All Systems
                var systemValue = GetControlText(form, "cbSystem");
                // "ALL" is the no-selection sentinel. Single quotes are doubled to stay inside the
                // quoted literal, e.g. O'Neil becomes 'O''Neil'.
                if (!string.IsNullOrEmpty(systemValue) && systemValue != "ALL")
                {
                    filterCriteria.Add(new ColumnFilterInfo($"ProductSystem = '{systemValue.Replace("'", "''")}'"));
                }

                // 3. Add series filter if selected
                var seriesValue = GetControlText(form, "cbSeries");
                if (!string.IsNullOrEmpty(seriesValue) && seriesValue != "ALL")
                {
                    filterCriteria.Add(new ColumnFilterInfo($"ProductSeries = '{seriesValue.Replace("'", "''")}'"));
                }

                // 4. Add discontinued filter
                var showDiscontinued = GetCheckEditValue(form, "ckbShowDiscontinued");
                if (!showDiscontinued)
                {
                    // This criterion goes on the State column and is added only when the box is
                    // not checked.
                    filterCriteria.Add(new ColumnFilterInfo($"State = True"));
                }

                // 5. Add update available filter
                var showUpdateAvailable = GetCheckEditValue(form, "ckbShowUpdateAvailable");
                if (showUpdateAvailable)
                {
                    // Only narrows when checked; unchecked adds nothing rather than excluding
                    // updated products.
                    filterCriteria.Add(new ColumnFilterInfo($"Status = 'UPDATE AVAILABLE'"));
                }

                // 6. Add property-based filters
                var useAudioSupport = GetCheckEditValue(form, "ckbAudioSupport");
                // Each property box works the same way: checked requires the flag to be True,
                // unchecked puts no condition on that property.
                if (useAudioSupport)
                {
                    filterCriteria.Add(new ColumnFilterInfo("AudioSupport = True"));
                }

                var useLightfinder = GetCheckEditValue(form, "ckbLightfinder");
                if (useLightfinder)
                {
                    filterCriteria.Add(new ColumnFilterInfo("Lightfinder = True"));
                }

                var useZipstream = GetCheckEditValue(form, "ckbZipstream");
                if (useZipstream)
                {
                    filterCriteria.Add(new ColumnFilterInfo("Zipstream = True"));
                }

                var useStainlessSteel = GetCheckEditValue(form, "ckbStainlessSteel");
                if (useStainlessSteel)
                {
                    filterCriteria.Add(new ColumnFilterInfo("StainlessSteel = True"));
                }

                var usePvcFree = GetCheckEditValue(form, "ckbPvcFree");
                if (usePvcFree)
                {
                    filterCriteria.Add(new ColumnFilterInfo("PvcFree = True"));
                }

                var useReplaceableLens = GetCheckEditValue(form, "ckbReplaceableLens");
                if (useReplaceableLens)
                {
                    filterCriteria.Add(new ColumnFilterInfo("ReplaceableLens = True"));
                }

                // 7. Add design project filter
                var useSiteDesigner = GetCheckEditValue(form, "ckbSiteDesigner");
                if (useSiteDesigner)
                {
                    var projectFilters = new List<DevExpress.Data.Filtering.CriteriaOperator>();
                    // Null ids are skipped and duplicates removed, so each project id produces
                    // exactly one OR branch.
                    foreach (var siteDesignerId in frmProductSelector.siteDesignerIds.Where(id => id.HasValue).Distinct())
                    {
                        long projectId = siteDesignerId.Value;
                        // The pattern needs a dot right before the id at the end of ProductIDs: id
                        // 42 matches "7.42" but not "7.142" or "42".
                        projectFilters.Add(new ColumnFilterInfo($"ProductIDs LIKE '%.{projectId}'").FilterCriteria);
                    }

                    // If the box is checked but no ids remain, no project criterion is added and
                    // the box has no effect.
                    if (projectFilters.Count > 0)
                    {
                        // Combines the project matches with OR, so a product in any listed project
                        // passes; this group is later ANDed with the rest.
                        var orFilter = DevExpress.Data.Filtering.CriteriaOperator.Or(projectFilters.Select(a => a));
                        filterCriteria.Add(new ColumnFilterInfo(orFilter));
                    }
                }

                // Apply the filter
                ApplyTemperatureRangeFilter(form, filterCriteria);
                ApplyDesignerFilter(form, filterCriteria);
                // Runs last because it reads the list once; both helpers above must have appended
                // their criteria first or those criteria never reach the grid.
                ApplyGridFilter(view, productFilterColumn, filterCriteria);
            }
            catch (System.Exception ex)
            {
                // This catch wraps the whole build, so an exception before ApplyGridFilter leaves
                // the previous filter in place and nothing new is written.
                _logger?.Error($"Error applying filters to grid: {ex.Message}");
                XtraMessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Appends up to two bounds read from the range track bar. The bounds are converted to
        /// Celsius when the form shows imperial units. Errors are logged here and not rethrown, so
        /// a failure drops only the temperature criteria and the other filters still apply.
        /// </summary>
        private void ApplyTemperatureRangeFilter(frmProductSelector form, List<ColumnFilterInfo> filterCriteria)
        {
            try
            {
                var minTempTrackBar = FindControlByName(form, "tbc_OpTemp") as RangeTrackBarControl;
                var cbUseDefaultLow = FindControlByName(form, "ckbUseDefaultLow") as CheckEdit;
                var cbUseDefaultHigh = FindControlByName(form, "ckbUseDefaultHigh") as CheckEdit;

                // Requires the track bar to exist and at least one of the two boxes to be checked;
                // otherwise the slider position is ignored.
                var hasTemperatureFilter = minTempTrackBar != null && ((cbUseDefaultLow?.Checked ?? false) || (cbUseDefaultHigh?.Checked ?? false));

                if (hasTemperatureFilter)
                {
                    var minTemp = minTempTrackBar.Value.Minimum;
                    var maxTemp = minTempTrackBar.Value.Maximum;

                    // Convert from current display units to Celsius for comparison
                    if (!frmProductSelector.metricDisplay)
                    {
                        // The cast truncates toward zero: 100°F is 37.78°C and becomes 37, 0°F is
                        // -17.78°C and becomes -17.
                        minTemp = (int)minTemp.Fahrenheit().ToCelsius().Value;
                        maxTemp = (int)maxTemp.Fahrenheit().ToCelsius().Value;
                    }

                    if (cbUseDefaultLow?.Checked == true) // Low temp checkbox checked (temp >= min)
                    {
                        // The two boxes are independent: the low box bounds MinTemperature from
                        // below, the high box bounds MaxTemperature from above, and both bounds
                        // are inclusive.
                        filterCriteria.Add(new ColumnFilterInfo($"MinTemperature >= {minTemp}"));
                    }
                    if (cbUseDefaultHigh?.Checked == true) // High temp checkbox checked (temp <= max)
                    {
                        filterCriteria.Add(new ColumnFilterInfo($"MaxTemperature <= {maxTemp}"));
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying temperature range filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Writes the final filter onto the one column, replacing whatever was there, so every call
        /// rebuilds the full filter from the list instead of adding to the old one.
        /// </summary>
        private void ApplyGridFilter(WinExplorerView view, GridColumn productFilterColumn, List<ColumnFilterInfo> filterCriteria)
        {
            try
            {
                string combinedFilter = string.Empty;

                // An empty ColumnFilterInfo removes the column's filter, so with no active choices
                // every product shows.
                if (filterCriteria.Count == 0)
                {
                    // Clear existing filter
                    productFilterColumn.FilterInfo = new ColumnFilterInfo();
                    combinedFilter = "Filter cleared - showing all products";
                }
                else if (filterCriteria.Count == 1)
                {
                    // Single filter - apply directly
                    productFilterColumn.FilterInfo = filterCriteria.First();
                    // Assigned as-is, which keeps criteria built from CriteriaOperator objects,
                    // such as the project OR, without reparsing them.
                    combinedFilter = filterCriteria.First().FilterString;
                }
                else
                {
                    // Combine multiple filters with AND
                    var filterStrings = filterCriteria.Select(f => $"({f.FilterString})").ToList();
                    // The criteria are joined as plain strings. Each criterion is wrapped in
                    // parentheses, so one that is itself an OR, such as the project filter, keeps
                    // its own grouping and AND cannot bind tighter than its OR. For example,
                    // "A AND B" with "X OR Y" gives "(A) AND (B) AND (X OR Y)".
                    var combinedFilterString = string.Join(" AND ", filterStrings.ToArray());
                    productFilterColumn.FilterInfo = new ColumnFilterInfo(combinedFilterString);
                    combinedFilter = combinedFilterString;
                }

                // combinedFilter exists only for this log line; it plays no part in filtering.
                _logger?.Debug($"Applied grid filter: {combinedFilter}");
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying number of filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Rebuilds everything from the form's controls, the same as ApplyFiltersToGrid.
        /// </summary>
        public void ApplyFilterCriteria(WinExplorerView view, ProductFilterCriteria criteria)
        {
            ApplyFiltersToGrid(view);
        }

        /// <summary>
        /// Sets the ProductSystem column on its own. "All Systems" is resolved to Imperial or
        /// Metric from the active Revit document's display units; any other value is used as given.
        /// With no form or no open document it returns without changing the filter.
        /// </summary>
        public void ApplySystemFilter(WinExplorerView view, string system)
        {
            try
            {
                _logger?.Debug($"Applying system filter: {system}");
                var form = view.GridControl.FindForm() as frmProductSelector;
                if (form == null) return;

                var unitSystem = string.Empty;
                // Resolve Imperial/Metric from the active document's display units
                if (system == "All Systems")
                {
                    var doc = form.CommandData?.Application?.ActiveUIDocument?.Document;
                    if (doc == null) return;
                    // A unit system other than the two handled leaves unitSystem empty, which
                    // clears the column filter below.
                    switch (doc.DisplayUnitSystem)
                    {
                        case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                            unitSystem = "Imperial";
                            break;
                        case Autodesk.Revit.DB.DisplayUnit.METRIC:
                            unitSystem = "Metric";
                            break;
                    }
                }
                else
                {
                    unitSystem = system;
                }

                var systemColumn = view.Columns["ProductSystem"];
                if (systemColumn != null)
                {
                    // Only the two literal values filter; anything else, such as "ALL", clears the
                    // column's filter.
                    if (!string.IsNullOrEmpty(unitSystem) && (unitSystem == "Imperial" || unitSystem == "Metric"))
                    {
                        // DisplayText mode compares against the text the grid shows rather than
                        // the underlying cell value.
                        systemColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                        systemColumn.FilterInfo = new ColumnFilterInfo($"[ProductSystem] = '{unitSystem}'");
                        _logger?.Debug($"System filter applied: {unitSystem}");
                    }
                    else
                    {
                        systemColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("System filter cleared - showing all systems");
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying system filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Checking "show discontinued" removes the filter from the ProductState column; unchecking
        /// sets a criterion on IsDiscontinued. Nothing happens if the column is absent.
        /// </summary>
        public void ApplyDiscontinuedFilter(WinExplorerView view, bool showDiscontinued)
        {
            try
            {
                _logger?.Debug($"Applying discontinued filter: {showDiscontinued}");

                // Get the ProductState column
                var stateColumn = view.Columns["ProductState"];
                if (stateColumn != null)
                {
                    if (showDiscontinued)
                    {
                        // Clear filter - show all products including discontinued
                        stateColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Discontinued filter cleared - showing all products");
                    }
                    else
                    {
                        // Filter to show only non-discontinued products (IsDiscontinued = false)
                        stateColumn.FilterInfo = new ColumnFilterInfo("IsDiscontinued = false");
                        _logger?.Debug("Discontinued filter applied - hiding discontinued products");
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying discontinued filter: {ex.Message}");
            }
        }

        /// <summary>
        /// Empty or "ALL" clears the ProductSeries filter; any other value filters on the displayed
        /// text, with single quotes doubled inside the literal.
        /// </summary>
        public void ApplySeriesFilter(WinExplorerView view, string seriesValue)
        {
            try
            {
                _logger?.Debug($"Applying series filter: {seriesValue}");

                // Get the ProductSeries column
                var seriesColumn = view.Columns["ProductSeries"];
                if (seriesColumn != null)
                {
                    if (string.IsNullOrEmpty(seriesValue) || seriesValue == "ALL")
                    {
                        // Clear filter - show all series
                        seriesColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug($"Series filter cleared - showing all series");
                    }
                    else
                    {
                        // Filter to show only selected series
                        seriesColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                        seriesColumn.FilterInfo = new ColumnFilterInfo($"[ProductSeries] = '{seriesValue.Replace("'", "''")}'");
                        _logger?.Debug($"Series filter applied: {seriesValue}");
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying series filter: {ex.Message}");
            }
        }

        /// <summary>
        /// True restricts the Status column to exactly 'UPDATE AVAILABLE' by display text; false
        /// clears that column's filter.
        /// </summary>
        public void ApplyUpdateAvailableFilter(WinExplorerView view, bool showUpdateAvailable)
        {
            try
            {
                _logger?.Debug($"Applying update available filter: {showUpdateAvailable}");

                // Use the actual column name "Status" based on existing patterns
                var statusColumn = view.Columns["Status"];
                if (statusColumn != null)
                {
                    if (showUpdateAvailable)
                    {
                        // Filter to show only products with "UPDATE AVAILABLE" status
                        statusColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                        statusColumn.FilterInfo = new ColumnFilterInfo("Status = 'UPDATE AVAILABLE'");
                        _logger?.Debug("Update available filter applied: showing Status = 'UPDATE AVAILABLE'");
                    }
                    else
                    {
                        // Clear filter - show all products
                        statusColumn.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug("Update available filter cleared - showing all products");
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying update available filter: {ex.Message}");
            }
        }

        public void ApplyTemperatureFilter(WinExplorerView view, int minTemp, int maxTemp, bool useMetric)
        {
            try
            {
                _logger?.Debug($"Applying temperature filter: {minTemp} to {maxTemp} {(useMetric ? "°C" : "°F")}");
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying temperature filter: {ex.Message}");
            }
        }

        public void ApplyPropertyFilters(WinExplorerView view,
            string environmentValue, string vandalRating, string wdrValue,
            bool useAudioSupport, bool useLightfinder, bool useZipstream,
            bool useStainlessSteel, bool usePvcFree, bool useReplaceableLens)
        {
            try
            {
                _logger?.Debug("Applying property filters");
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying property filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Logs the criteria summary, then rebuilds the filter from the form controls.
        /// </summary>
        public void ApplyAdvancedFilter(WinExplorerView view, ProductFilterCriteria criteria)
        {
            try
            {
                _logger?.Debug($"Applying advanced filter criteria: {criteria.GetFilterSummary()}");
                // The advanced filter is applied through the main ApplyFiltersToGrid method
                ApplyFiltersToGrid(view);
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error applying advanced filter: {ex.Message}");
            }
        }

        /// <summary>
        /// "Total" and FilteredProducts hold the rows the view currently shows; "Available" and
        /// TotalProducts hold the size of the whole list. On error an empty statistics object is
        /// returned.
        /// </summary>
        public FilterStatistics GetFilterStatistics(WinExplorerView view, BindingList<ProductNew> allProducts)
        {
            try
            {
                var stats = new FilterStatistics();

                stats.FilterCounts["Total"] = view.DataRowCount;
                stats.FilterCounts["Available"] = allProducts.Count;
                stats.TotalProducts = allProducts.Count;
                stats.FilteredProducts = view.DataRowCount;
                stats.FiltersApplied = 1;

                return stats;
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error getting filter statistics: {ex.Message}");
                return new FilterStatistics();
            }
        }

        /// <summary>
        /// Clears the view-level filter first, then resets each column's own FilterInfo, so filters
        /// from this service and from the grid's UI are both removed.
        /// </summary>
        public void ClearAllFilters(WinExplorerView view)
        {
            try
            {
                _logger?.Debug("Clearing all filters");

                // Clear ActiveFilter
                view.ActiveFilter.Clear();

                // Clear individual column filters
                for (int i = 0; i < view.Columns.Count; i++)
                {
                    var column = view.Columns[i];
                    if (column != null)
                    {
                        column.FilterInfo = new ColumnFilterInfo();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error clearing all filters: {ex.Message}");
            }
        }

        /// <summary>
        /// Returns a new list: discontinued products are dropped unless showDiscontinued is set,
        /// and the system filter applies only to a concrete system name. Any error yields an empty
        /// list.
        /// </summary>
        public List<ProductNew> GetProductsWithSystemFilter(BindingList<ProductNew> products, string systemValue, bool showDiscontinued)
        {
            try
            {
                _logger?.Debug($"GetProductsWithSystemFilter called with systemValue: '{systemValue}', showDiscontinued: {showDiscontinued}");

                // Start with all products
                var filteredProducts = products.AsEnumerable();

                // Apply discontinued filter first
                if (!showDiscontinued)
                {
                    // Products whose State is true are kept; this matches the "State = True"
                    // criterion the grid path uses for hiding discontinued items.
                    filteredProducts = filteredProducts.Where(p => p.State);
                }

                // Apply system filter if specific system selected (and not ALL/All Systems)
                if (!string.IsNullOrEmpty(systemValue) && systemValue != "ALL" && systemValue != "All Systems")
                {
                    // Exact, case-sensitive match; both "ALL" and "All Systems" mean no system
                    // restriction, so either sentinel returns all systems.
                    filteredProducts = filteredProducts.Where(p =>
                        p.ProductSystem == systemValue);
                }

                // ToList runs the deferred Where clauses now, so later changes to the source list
                // don't change the result.
                var result = filteredProducts.ToList();

                return result;
            }
            catch (System.Exception ex)
            {
                _logger?.Error($"Error filtering by system: {ex.Message}");
                return new List<ProductNew>();
            }
        }

        /// <summary>
        /// Reads EditValue as a string from a ComboBoxEdit or LookUpEdit found by name. A missing
        /// control, any other control type, a null value or an error all give an empty string,
        /// which the filter steps treat as no selection.
        /// </summary>
        private string GetControlText(frmProductSelector form, string controlName)
        {
            try
            {
                var control = FindControlByName(form, controlName);

                if (control is ComboBoxEdit comboBoxEdit)
                {
                    var text = comboBoxEdit.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug($"Text control {controlName} value: '{text}' (ComboBoxEdit)");
                    return text;
                }
                else if (control is LookUpEdit lookUpEdit)
                {
                    var text = lookUpEdit.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug($"Text control {controlName} value: '{text}' (LookUpEdit)");
                    return text;
                }
                else
                {
                    _logger?.Debug($"Text control {controlName} not found or not a ComboBox/LookUpEdit: {control?.GetType().Name}");
                    return string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Debug($"Error reading text of {controlName}: {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Like GetControlText but returns the raw EditValue, or null when the control is missing,
        /// of another type, or can't be read.
        /// </summary>
        private object GetControlEditValue(frmProductSelector form, string controlName)
        {
            try
            {
                var control = FindControlByName(form, controlName);
                
                if (control is ComboBoxEdit comboBoxEdit)
                {
                    return comboBoxEdit.EditValue;
                }
                else if (control is LookUpEdit lookUpEdit)
                {
                    return lookUpEdit.EditValue;
                }
                else
                {
                    _logger?.Debug($"Control {controlName} not found or not a ComboBox/LookUpEdit: {control?.GetType().Name}");
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                _logger?.Debug($"Error reading {controlName}: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Returns false when the control is missing or not a CheckEdit, so an absent box never
        /// adds a criterion.
        /// </summary>
        private bool GetCheckEditValue(frmProductSelector form, string controlName)
        {
            try
            {
                var checkEdit = FindControlByName(form, controlName) as CheckEdit;
                var result = checkEdit?.Checked ?? false;
                _logger?.Debug($"CheckEdit {controlName}: {result}");
                return result;
            }
            catch (System.Exception ex)
            {
                _logger?.Debug($"Error reading check box {controlName}: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Depth-first search that checks the parent first, then each child subtree in Controls
        /// order, and returns the first control whose Name matches; if two controls share a name,
        /// the first one found wins. Returns null when nothing matches.
        /// </summary>
        private Control FindControlByName(Control parent, string name)
        {
            if (parent.Name == name)
                return parent;

            foreach (Control child in parent.Controls)
            {
                var found = FindControlByName(child, name);
                if (found != null)
                    return found;
            }

            return null;
        }
    }
}
