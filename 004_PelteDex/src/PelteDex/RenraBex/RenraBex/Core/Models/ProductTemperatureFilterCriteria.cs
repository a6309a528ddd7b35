/*
 * Stores an optional temperature range for filtering, where each bound is switched on separately,
 * plus a flag for how values are shown. Reset, Clone and HasActiveFilters mirror the matching
 * members of ProductFilterCriteria, which calls them.
 */
namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    public class ProductTemperatureFilterCriteria
    {
        public int MinTemperature { get; set; } = -40;
        public int MaxTemperature { get; set; } = 60;
        public bool IsMinEnabled { get; set; } = false;
        public bool IsMaxEnabled { get; set; } = false;
        public bool IsMetricDisplay { get; set; } = true;

        public void Reset()
        {
            MinTemperature = -40;
            MaxTemperature = 60;
            IsMinEnabled = false;
            IsMaxEnabled = false;
            IsMetricDisplay = true;
        }

        public ProductTemperatureFilterCriteria Clone()
        {
            return new ProductTemperatureFilterCriteria
            {
                MinTemperature = this.MinTemperature,
                MaxTemperature = this.MaxTemperature,
                IsMinEnabled = this.IsMinEnabled,
                IsMaxEnabled = this.IsMaxEnabled,
                IsMetricDisplay = this.IsMetricDisplay
            };
        }

        /// <summary>
        /// Only the enable flags matter here. For example, MinTemperature changed to -20 while
        /// IsMinEnabled is false, or a toggled IsMetricDisplay, still reports no active filter.
        /// </summary>
        public bool HasActiveFilters()
        {
            return IsMinEnabled || IsMaxEnabled;
        }
    }
}
