using System.Collections.Generic;

namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    /// <summary>
    /// Contains statistics about current product filtering operations.
    /// </summary>
    public class FilterStatistics
    {
        /// <summary>
        /// Gets or sets the total number of products available.
        /// </summary>
        public int TotalProducts { get; set; }

        /// <summary>
        /// Gets or sets the number of products after filtering.
        /// </summary>
        public int FilteredProducts { get; set; }

        /// <summary>
        /// Gets or sets the number of filters currently applied.
        /// </summary>
        public int FiltersApplied { get; set; }

        /// <summary>
        /// Gets or sets the count breakdown by filter type.
        /// </summary>
        public Dictionary<string, int> FilterCounts { get; set; } = new Dictionary<string, int>();

        /// <summary>
        /// Gets the percentage of products remaining after filtering.
        /// </summary>
        public double FilterEfficiency
        {
            get
            {
                // The cast to double avoids integer division, which would give 0 for any partial
                // share. TotalProducts of 0 or less returns 0 instead of dividing by zero.
                // Example: 37 of 120 gives 30.83. Values are not clamped, so FilteredProducts
                // above TotalProducts gives over 100.
                return this.TotalProducts > 0 ? this.FilteredProducts / (double)this.TotalProducts * 100.0 : 0.0;
            }
        }

        /// <summary>
        /// Gets whether any filtering is currently active.
        /// </summary>
        public bool HasActiveFilters => this.FiltersApplied > 0;

        /// <summary>
        /// Gets a summary description of the filtering results.
        /// </summary>
        /// <returns>A formatted string describing the filtering results.</returns>
        public string GetSummary()
        {
            // F1 rounds the share to one decimal using the current culture, so the decimal
            // separator can differ, e.g. "37/120 products (30.8%) with 2 filters applied".
            return $"{this.FilteredProducts}/{this.TotalProducts} products ({this.FilterEfficiency:F1}%) with {this.FiltersApplied} filters applied";
        }
    }
}
