using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Concurrent;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using TelnoBex.Classes;
using PelteDex.RenraBex.RenraBex.Core.Models;


namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for filtering services, providing methods for filtering products in the grid view
    /// </summary>
    public interface IFilterService
    {
        /// <summary>
        /// Applies filters to the grid based on current criteria
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        void ApplyFiltersToGrid(WinExplorerView view);
        
        /// <summary>
        /// Applies a system filter to the grid
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filter to</param>
        /// <param name="system">The system filter to apply</param>
        void ApplySystemFilter(WinExplorerView view, string system);
        
        /// <summary>
        /// Applies discontinued filter to show/hide products
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filter to</param>
        /// <param name="showDiscontinued">Whether to show discontinued products</param>
        void ApplyDiscontinuedFilter(WinExplorerView view, bool showDiscontinued);



        /// <summary>
        /// Applies series filter based on series value
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filter to</param>
        /// <param name="seriesValue">Series value to filter by</param>
        void ApplySeriesFilter(WinExplorerView view, string seriesValue);
        
        /// <summary>
        /// Applies update available filter
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filter to</param>
        /// <param name="showUpdateAvailable">Whether to show products with updates</param>
        void ApplyUpdateAvailableFilter(WinExplorerView view, bool showUpdateAvailable);
        
        /// <summary>
        /// Applies temperature range filter based on product specification
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filter to</param>
        /// <param name="minTemp">Minimum temperature value</param>
        /// <param name="maxTemp">Maximum temperature value</param>
        /// <param name="useMetric">Whether to use Celsius (true) or Fahrenheit (false)</param>
        void ApplyTemperatureFilter(WinExplorerView view, int minTemp, int maxTemp, bool useMetric);

        /// <summary>
        /// Applies property filters (environment, vandal rating, boolean properties)
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filter to</param>
        /// <param name="environmentValue">Environment rating filter</param>
        /// <param name="vandalRating">Vandal rating filter</param>
        /// <param name="wdrValue">Wide Dynamic Rating filter</param>
        /// <param name="useAudioSupport">Audio support filter</param>
        /// <param name="useLightfinder">Lightfinder filter</param>
        /// <param name="useZipstream">Zipstream filter</param>
        /// <param name="useStainlessSteel">Stainless steel filter</param>
        /// <param name="usePvcFree">PVC free filter</param>
        /// <param name="useReplaceableLens">Replaceable lens filter</param>
        void ApplyPropertyFilters(WinExplorerView view, string environmentValue, string vandalRating,
            string wdrValue, bool useAudioSupport, bool useLightfinder, bool useZipstream,
            bool useStainlessSteel, bool usePvcFree, bool useReplaceableLens);

        /// <summary>
        /// Applies filter criteria to the grid view
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="criteria">The filter criteria to apply</param>
        void ApplyFilterCriteria(WinExplorerView view, ProductFilterCriteria criteria);
        
        /// <summary>
        /// Applies advanced filtering with New OR Discontinued logic
        /// </summary>
        /// <param name="view">The WinExplorerView to apply filters to</param>
        /// <param name="criteria">The filter criteria to apply</param>
        void ApplyAdvancedFilter(WinExplorerView view, ProductFilterCriteria criteria);
        
        /// <summary>
        /// Gets filter statistics for current view
        /// </summary>
        /// <param name="view">The WinExplorerView to analyze</param>
        /// <param name="allProducts">All products in the data source</param>
        /// <returns>Filter statistics</returns>
        FilterStatistics GetFilterStatistics(WinExplorerView view, BindingList<ProductNew> allProducts);
        
        /// <summary>
        /// Clears all filters from the view
        /// </summary>
        /// <param name="view">The WinExplorerView to clear filters from</param>
        void ClearAllFilters(WinExplorerView view);

        /// <summary>
        /// Works on the supplied list rather than the grid view, so it can be used without a
        /// WinExplorerView.
        /// </summary>
        List<ProductNew> GetProductsWithSystemFilter(BindingList<ProductNew> products, string systemValue, bool showDiscontinued);
    }
}
