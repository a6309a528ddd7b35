/*
 * Turns the state of the product selector form's controls into DevExpress filter criteria on a
 * WinExplorerView. ApplyFiltersToGrid finds the form that hosts the grid and reads combo, lookup
 * and check edits by name through a recursive control search. It collects one ColumnFilterInfo per
 * active condition, adds temperature-range conditions, and SetCombinedFilter then writes them as a
 * single filter onto one column. The other public methods set or clear the filter on a single
 * column, report row counts, or filter a product list in memory. Every public method either
 * catches and logs its own exceptions or delegates to one that does, so failures do not propagate
 * to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PelteDex.RenraBex.RenraBex.Forms;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Forms.Components;
using TelnoBex.Classes;
using DevExpress.UnitConversion;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.Data.Filtering;
using System.ComponentModel;
using PelteDex.RenraBex.RenraBex.Core.Constants;

using Autodesk.Revit.DB;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    /// <summary>
    /// Service responsible for applying filter criteria from the product selector's controls to the product grid.
    /// </summary>
    public partial class FilterService : IFilterService
    {
        /// <summary>
        /// May be null: every use goes through the null-conditional operator, so a missing logger
        /// only silences logging and never throws. The constructor stores it without checking.
        /// </summary>
        private readonly ILogger _logger;

        public FilterService(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Gathers current filter values from the view's parent form and applies them to the grid.
        /// </summary>
        public void ApplyFiltersToGrid(WinExplorerView view)
        {
            try
            {
                // All conditions gathered below end up on this single column's FilterInfo. If the
                // column is absent, the method returns before any filter is touched. The object
                // casts compare references directly, bypassing any overloaded equality operator.
                DevExpress.XtraGrid.Columns.GridColumn filterColumn = view.Columns[StringTable.zs(-511032190)];
                if ((object)filterColumn == null)
                {
                    _logger?.Debug(StringTable.zs(-511032077));
                    return;
                }

                // FindForm climbs to the top-level form. The cast yields null when the grid sits
                // on a different form type, and every control lookup below needs this form, so the
                // method stops.
                var form = view.GridControl.FindForm() as frmProductSelector;
                if ((object)form == null)
                {
                    _logger?.Debug(StringTable.zs(-511032014));
                    return;
                }

                // Each entry is one condition. SetCombinedFilter joins them in the order they are
                // added here, so this order sets the order of terms in the final filter text.
                var filters = new List<ColumnFilterInfo>();
                // GetControlText returns an empty string for a missing control or an unsupported
                // control type. The comparisons below then fail and add nothing. The two branches
                // are exclusive, so this selection contributes at most one condition.
                string selection = GetControlText(form, StringTable.zs(-511031941));

                if (selection == StringTable.zs(-510958867))
                    filters.Add(new ColumnFilterInfo(StringTable.zs(-511031968)));
                else if (selection == StringTable.zs(-510958877))
                    filters.Add(new ColumnFilterInfo(StringTable.zs(-511031873)));

                string primaryValue = GetControlText(form, StringTable.zs(-511031913));
                // Empty text and one sentinel value add no condition. Any other value is placed
                // between a fixed prefix and suffix to form the criteria text. The secondary value
                // below follows the same rule with its own prefix.
                if (!string.IsNullOrEmpty(primaryValue) && primaryValue != StringTable.zs(-511043561))
                    filters.Add(new ColumnFilterInfo(StringTable.zs(-511031811) + primaryValue + StringTable.zs(-510974373)));

                string secondaryValue = GetControlText(form, StringTable.zs(-511031847));
                if (!string.IsNullOrEmpty(secondaryValue) && secondaryValue != StringTable.zs(-511043561))
                    filters.Add(new ColumnFilterInfo(StringTable.zs(-511031869) + secondaryValue + StringTable.zs(-510974373)));

                // Each checked box adds one fixed condition. IsChecked treats a missing or
                // non-check control as unchecked, so absent controls never add a term.
                if (IsChecked(form, StringTable.zs(-511032808))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032827)));
                if (IsChecked(form, StringTable.zs(-511032740))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032758)));
                if (IsChecked(form, StringTable.zs(-511032671))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032692)));
                if (IsChecked(form, StringTable.zs(-511032600))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032624)));
                if (IsChecked(form, StringTable.zs(-511032535))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032550)));
                if (IsChecked(form, StringTable.zs(-511032460))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032479)));
                if (IsChecked(form, StringTable.zs(-511032401))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032432)));
                if (IsChecked(form, StringTable.zs(-511032343))) filters.Add(new ColumnFilterInfo(StringTable.zs(-511032354)));

                // Only non-null ids are used, and Distinct keeps each id once. Each id is
                // formatted into criteria text and parsed through ColumnFilterInfo to get its
                // CriteriaOperator. For example, ids {5, null, 5, 9} give two criteria, one for 5
                // and one for 9. If no ids remain, the checked box adds nothing.
                if (IsChecked(form, StringTable.zs(-511033284)))
                {
                    var designerCriteria = new List<CriteriaOperator>();
                    foreach (long designerId in frmProductSelector.siteDesignerIds.Where(id => id.HasValue).Distinct())
                    {
                        designerCriteria.Add(new ColumnFilterInfo(string.Format(StringTable.zs(-511033302), designerId)).FilterCriteria);
                    }
                    if (designerCriteria.Count > 0)
                    {
                        // The OR group is turned back into text and wrapped in parentheses. That
                        // keeps the alternatives together as one unit when SetCombinedFilter joins
                        // it with the other conditions.
                        var groupedCriteria = CriteriaOperator.Or(designerCriteria.Select(c => c));
                        filters.Add(new ColumnFilterInfo("(" + groupedCriteria.ToString() + ")"));
                    }
                }

                // SetCombinedFilter must run last so that conditions appended by the two preceding
                // calls, which both receive the same list, are included.
                ApplyTemperatureRangeFilters(form, filters);
                gur(form, filters);
                SetCombinedFilter(view, filterColumn, filters);
            }
            catch (Exception ex)
            {
                // Because SetCombinedFilter is the final step, an exception raised while gathering
                // leaves the grid's current filter unchanged. The message is logged and also shown
                // to the user as a warning.
                _logger?.Error(StringTable.zs(-511033323) + ex.Message);
                XtraMessageBox.Show(ex.Message, StringTable.zs(-511033228), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Processes temperature range filters including unit conversion.
        /// </summary>
        private void ApplyTemperatureRangeFilters(frmProductSelector form, List<ColumnFilterInfo> filters)
        {
            try
            {
                // Conditions are added only when the range track bar exists and at least one of
                // the two check edits is checked. Otherwise the list is left as it was.
                var rangeTrackBar = FindControl(form, StringTable.zs(-511033264)) as RangeTrackBarControl;
                CheckEdit minCheck = FindControl(form, StringTable.zs(-511033163)) as CheckEdit;
                CheckEdit maxCheck = FindControl(form, StringTable.zs(-511033178)) as CheckEdit;
                
                if (rangeTrackBar != null && (minCheck?.Checked == true || maxCheck?.Checked == true))
                {
                    int minimum = rangeTrackBar.Value.Minimum;
                    int maximum = rangeTrackBar.Value.Maximum;
                    
                    // When the form's static metricDisplay flag is false, the track bar values are
                    // read as Fahrenheit and converted to Celsius, so the conditions are always
                    // built from Celsius numbers. The int cast truncates toward zero: 50 gives 10,
                    // -4 gives -20, and 33 gives 0.555…, which becomes 0.
                    if (!frmProductSelector.metricDisplay)
                    {
                        minimum = (int)minimum.Fahrenheit().ToCelsius().Value;
                        maximum = (int)maximum.Fahrenheit().ToCelsius().Value;
                    }
                    
                    // Each box adds its own bound independently, so checking only the minimum box
                    // gives an open-ended lower limit.
                    if (minCheck?.Checked == true)
                    {
                        filters.Add(new ColumnFilterInfo(string.Format(StringTable.zs(-511033193), minimum)));
                    }
                    if (maxCheck?.Checked == true)
                    {
                        filters.Add(new ColumnFilterInfo(string.Format(StringTable.zs(-511033113), maximum)));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here. The caller still applies the conditions it has
                // already collected.
                _logger?.Error(StringTable.zs(-511033033) + ex.Message);
            }
        }

        /// <summary>
        /// Finalizes filter application by setting the column's FilterInfo.
        /// </summary>
        private void SetCombinedFilter(WinExplorerView view, DevExpress.XtraGrid.Columns.GridColumn column, List<ColumnFilterInfo> filters)
        {
            // Zero conditions assign an empty ColumnFilterInfo, which removes the column's filter.
            // One condition is assigned as is. Several are joined by a fixed separator into one
            // criteria string: A, B and C become A, separator, B, separator, C. The column is
            // looked up again by name in each branch. filterText exists only for the debug log.
            try
            {
                string filterText;
                if (filters.Count == 0)
                {
                    view.Columns[StringTable.zs(-511032190)].FilterInfo = new ColumnFilterInfo();
                    filterText = StringTable.zs(-511025656);
                }
                else if (filters.Count == 1)
                {
                    view.Columns[StringTable.zs(-511032190)].FilterInfo = filters.First();
                    filterText = filters.First().FilterString;
                }
                else
                {
                    var filterStrings = filters.Select(c => c.FilterString).ToList();
                    string combined = string.Join(StringTable.zs(-511025551), filterStrings.ToArray());
                    view.Columns[StringTable.zs(-511032190)].FilterInfo = new ColumnFilterInfo(combined);
                    filterText = combined;
                }

                _logger?.Debug(StringTable.zs(-511025563) + filterText);
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511025593) + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the whole filter from the form's current control state by delegating to
        /// ApplyFiltersToGrid.
        /// </summary>
        public void ApplyFilterCriteria(WinExplorerView view, ProductFilterCriteria criteria)
        {
            ApplyFiltersToGrid(view);
        }

        /// <summary>
        /// Filters by measurement system (Imperial/Metric).
        /// </summary>
        public void ApplySystemFilter(WinExplorerView view, string system)
        {
            try
            {
                _logger?.Debug(StringTable.zs(-511025512) + system);

                var form = view.GridControl.FindForm() as frmProductSelector;
                if (form == null) return;

                string systemName = string.Empty;
                // One special system value is resolved through the active Revit document's
                // DisplayUnitSystem. IMPERIAL and METRIC map to two system names. Any other
                // display unit leaves systemName empty, which clears the filter below. Without
                // command data or an open document, the method returns and changes nothing.
                if (system == StringTable.zs(-511043077))
                {
                    Document document = form.CommandData?.Application?.ActiveUIDocument?.Document;
                    if (document == null) return;

                    DisplayUnit displayUnit = document.DisplayUnitSystem;
                    switch (displayUnit)
                    {
                        case DisplayUnit.IMPERIAL: systemName = StringTable.zs(-510983029); break;
                        case DisplayUnit.METRIC: systemName = StringTable.zs(-511025409); break;
                    }
                }
                else
                {
                    systemName = system;
                }

                var column = view.Columns[StringTable.zs(-511025426)];
                if (column != null)
                {
                    // Only the two recognised system names produce a filter. Anything else,
                    // including an empty name or an unknown string passed in directly, clears the
                    // column's filter. DisplayText mode makes the comparison run on the column's
                    // displayed text rather than on its underlying value.
                    if (!string.IsNullOrEmpty(systemName) && (systemName == StringTable.zs(-510983029) || systemName == StringTable.zs(-511025409)))
                    {
                        column.FilterMode = ColumnFilterMode.DisplayText;
                        column.FilterInfo = new ColumnFilterInfo(StringTable.zs(-511025446) + systemName + StringTable.zs(-510974373));
                        _logger?.Debug(StringTable.zs(-511025348) + systemName);
                    }
                    else
                    {
                        column.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug(StringTable.zs(-511025383));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511025292) + ex.Message);
            }
        }

        public void ApplyDiscontinuedFilter(WinExplorerView view, bool showDiscontinued)
        {
            try
            {
                _logger?.Debug(string.Format(StringTable.zs(-511025327), showDiscontinued));

                var column = view.Columns[StringTable.zs(-511025239)];
                if (column != null)
                {
                    // Showing discontinued products removes this column's filter, and hiding them
                    // applies one fixed condition. If the column is not found, nothing changes.
                    if (showDiscontinued)
                    {
                        column.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug(StringTable.zs(-511025251));
                    }
                    else
                    {
                        column.FilterInfo = new ColumnFilterInfo(StringTable.zs(-511025169));
                        _logger?.Debug(StringTable.zs(-511025196));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511026139) + ex.Message);
            }
        }

        /// <summary>
        /// Filters by product series name.
        /// </summary>
        public void ApplySeriesFilter(WinExplorerView view, string seriesValue)
        {
            try
            {
                _logger?.Debug(StringTable.zs(-511026056) + seriesValue);

                var column = view.Columns[StringTable.zs(-511026081)];
                if (column != null)
                {
                    // The same sentinel that ApplyFiltersToGrid ignores means no series
                    // restriction here, so an empty or sentinel value clears the column's filter.
                    if (!string.IsNullOrEmpty(seriesValue) && seriesValue != StringTable.zs(-511043561))
                    {
                        column.FilterMode = ColumnFilterMode.DisplayText;
                        column.FilterInfo = new ColumnFilterInfo(StringTable.zs(-511026000) + seriesValue + StringTable.zs(-510974373));
                        _logger?.Debug(StringTable.zs(-511026013) + seriesValue);
                    }
                    else
                    {
                        column.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug(StringTable.zs(-511026100));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511026047) + ex.Message);
            }
        }

        /// <summary>
        /// Filters for products where updates are available.
        /// </summary>
        public void ApplyUpdateAvailableFilter(WinExplorerView view, bool showUpdateAvailable)
        {
            try
            {
                _logger?.Debug(string.Format(StringTable.zs(-511025954), showUpdateAvailable));

                var column = view.Columns[StringTable.zs(-511025870)];
                if (column != null)
                {
                    // When enabled, a fixed condition is matched against the displayed text. When
                    // disabled, the column's filter is removed.
                    if (showUpdateAvailable)
                    {
                        column.FilterMode = ColumnFilterMode.DisplayText;
                        column.FilterInfo = new ColumnFilterInfo(StringTable.zs(-511025896));
                        _logger?.Debug(StringTable.zs(-511025799));
                    }
                    else
                    {
                        column.FilterInfo = new ColumnFilterInfo();
                        _logger?.Debug(StringTable.zs(-511025834));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511025741) + ex.Message);
            }
        }

        public void ApplyTemperatureFilter(WinExplorerView view, int minTemp, int maxTemp, bool useMetric)
        {
            try
            {
                // useMetric chooses which of two strings is passed as the third format argument to
                // the debug message.
                _logger?.Debug(string.Format(StringTable.zs(-511025790), minTemp, maxTemp, useMetric ? StringTable.zs(-511042506) : StringTable.zs(-511042499)));
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511025711) + ex.Message);
            }
        }

        public void ApplyPropertyFilters(WinExplorerView view, string environmentValue, string vandalRating,
            string wdrValue, bool useAudioSupport, bool useLightfinder, bool useZipstream,
            bool useStainlessSteel, bool usePvcFree, bool useReplaceableLens)
        {
            try
            {
                _logger?.Debug(StringTable.zs(-511026645));
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511026677) + ex.Message);
            }
        }

        public void ApplyAdvancedFilter(WinExplorerView view, ProductFilterCriteria criteria)
        {
            try
            {
                _logger?.Debug(StringTable.zs(-511026589));
                // Delegates to ApplyFiltersToGrid, which catches its own exceptions, so this catch
                // handles only failures in the debug call.
                ApplyFiltersToGrid(view);
                return;
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511026622) + ex.Message);
            }
        }

        public FilterStatistics GetFilterStatistics(WinExplorerView view, BindingList<ProductNew> allProducts)
        {
            try
            {
                var statistics = new FilterStatistics();
                // DataRowCount counts the rows that pass the view's current filter, while
                // allProducts.Count counts the whole list. With 120 products and 30 visible rows,
                // FilteredProducts is 30 and TotalProducts is 120, and the same pair is stored in
                // FilterCounts under two keys.
                statistics.FilterCounts[StringTable.zs(-511026535)] = view.DataRowCount;
                statistics.FilterCounts[StringTable.zs(-511026545)] = allProducts.Count;
                statistics.TotalProducts = allProducts.Count;
                statistics.FilteredProducts = view.DataRowCount;
                statistics.FiltersApplied = 1;
                return statistics;
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511026557) + ex.Message);
                // Returns an empty statistics object instead of null, so callers can read it
                // without a null check.
                return new FilterStatistics();
            }
        }

        /// <summary>
        /// Resets all filters on the provided view.
        /// </summary>
        public void ClearAllFilters(WinExplorerView view)
        {
            try
            {
                _logger?.Debug(StringTable.zs(-511026469));
                // Clearing ActiveFilter removes the view-level filter. The loop then resets each
                // column's FilterInfo with an empty instance, so filters set per column by the
                // other methods are dropped as well.
                view.ActiveFilter.Clear();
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
                _logger?.Error(StringTable.zs(-511026370) + ex.Message);
            }
        }

        /// <summary>
        /// Pure logic to filter a list of products by system and status.
        /// </summary>
        public List<ProductNew> GetProductsWithSystemFilter(BindingList<ProductNew> products, string systemValue, bool showDiscontinued)
        {
            try
            {
                _logger?.Debug(string.Format(StringTable.zs(-511026403), systemValue, showDiscontinued));
                var result = products.AsEnumerable();
                // When discontinued products are hidden, only products whose State is true are
                // kept.
                if (!showDiscontinued)
                {
                    result = result.Where(p => p.State);
                }

                // Two sentinel values skip the system check. Any other non-empty value must equal
                // ProductSystem exactly, using ordinal, case-sensitive string equality. For
                // example, showDiscontinued false with a system of "X" keeps only products that
                // have State true and ProductSystem "X".
                if (!string.IsNullOrEmpty(systemValue) && systemValue != StringTable.zs(-511026341) && systemValue != StringTable.zs(-511043077))
                {
                    result = result.Where(p => p.ProductSystem == systemValue);
                }

                // The Where chain is lazy. ToList runs it here, inside the try, so an exception
                // thrown by a predicate is caught and yields an empty list.
                return result.ToList();
            }
            catch (Exception ex)
            {
                _logger?.Error(StringTable.zs(-511026354) + ex.Message);
                return new List<ProductNew>();
            }
        }

        #region Private Helper Methods

        private string GetControlText(frmProductSelector form, string controlName)
        {
            try
            {
                Control control = FindControl(form, controlName);
                // ComboBoxEdit and LookUpEdit are both read through EditValue, and a null value
                // becomes an empty string. Any other type, or a missing control, returns an empty
                // string. The log then records the type name, which is null when the control was
                // not found.
                if (control is ComboBoxEdit comboBox)
                {
                    string value = comboBox.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug(StringTable.zs(-511026280) + controlName + StringTable.zs(-511026303) + value + StringTable.zs(-511026188));
                    return value;
                }

                if (control is LookUpEdit lookUpEdit)
                {
                    string value = lookUpEdit.EditValue?.ToString() ?? string.Empty;
                    _logger?.Debug(StringTable.zs(-511026280) + controlName + StringTable.zs(-511026303) + value + StringTable.zs(-511026205));
                    return value;
                }

                _logger?.Debug(StringTable.zs(-511026280) + controlName + StringTable.zs(-511026232) + control?.GetType().Name);
                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger?.Debug(StringTable.zs(-511027161) + controlName + StringTable.zs(-510947506) + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Like GetControlText, but returns the raw EditValue without converting it. It returns
        /// null for unsupported or missing controls and for exceptions.
        /// </summary>
        private object GetControlValue(frmProductSelector form, string controlName)
        {
            try
            {
                Control control = FindControl(form, controlName);
                if (control is ComboBoxEdit comboBox)
                {
                    return comboBox.EditValue;
                }

                if (control is LookUpEdit lookUpEdit)
                {
                    return lookUpEdit.EditValue;
                }

                _logger?.Debug(StringTable.zs(-511027199) + controlName + StringTable.zs(-511026232) + control?.GetType().Name);
                return null;
            }
            catch (Exception ex)
            {
                _logger?.Debug(StringTable.zs(-511027101) + controlName + StringTable.zs(-510947506) + ex.Message);
                return null;
            }
        }

        private bool IsChecked(frmProductSelector form, string controlName)
        {
            try
            {
                // A missing control or a control that is not a CheckEdit counts as unchecked.
                // Lookup errors also return false instead of throwing.
                var checkEdit = FindControl(form, controlName) as CheckEdit;
                bool value = checkEdit != null && checkEdit.Checked;
                _logger?.Debug(string.Format(StringTable.zs(-511027018), controlName, value));
                return value;
            }
            catch (Exception ex)
            {
                _logger?.Debug(StringTable.zs(-511027056) + controlName + StringTable.zs(-510947506) + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Recursively find a control by its Name in the form.
        /// </summary>
        private Control FindControl(Control parent, string controlName)
        {
            // A depth-first, pre-order search: the parent is checked before its children, and the
            // first match is returned. If two controls share a name, the one reached first wins.
            // It returns null when nothing matches. Each call walks the tree from the given root,
            // so ApplyFiltersToGrid repeats the walk for every control it reads.
            if (parent.Name == controlName)
            {
                return parent;
            }

            foreach (Control child in parent.Controls)
            {
                if (FindControl(child, controlName) is Control found)
                {
                    return found;
                }
            }

            return null;
        }

        #endregion
    }
}
