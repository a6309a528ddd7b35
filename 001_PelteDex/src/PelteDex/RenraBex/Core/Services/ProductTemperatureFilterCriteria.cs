/*
 * Holds an optional temperature range for product filtering: each bound has its own enabled flag
 * next to an integer value, and IsMetricDisplay starts true. Reset restores these defaults in
 * place, and Clone returns a field-by-field copy.
 */
namespace PelteDex.RenraBex.Core.Services
{
    public class ProductTemperatureFilterCriteria
    {
        /// <summary>
        /// A bound keeps its stored value while its flag is off, and nothing here checks that
        /// MinTemperature is at most MaxTemperature.
        /// </summary>
        public bool IsMinEnabled { get; set; } = false;
        public bool IsMaxEnabled { get; set; } = false;
        public int MinTemperature { get; set; } = 0;
        public int MaxTemperature { get; set; } = 0;
        public bool IsMetricDisplay { get; set; } = true;

        public void Reset()
        {
            IsMinEnabled = false;
            IsMaxEnabled = false;
            MinTemperature = 0;
            MaxTemperature = 0;
            IsMetricDisplay = true;
        }

        public ProductTemperatureFilterCriteria Clone()
        {
            var clone = new ProductTemperatureFilterCriteria();
            clone.IsMinEnabled = this.IsMinEnabled;
            clone.IsMaxEnabled = this.IsMaxEnabled;
            clone.MinTemperature = this.MinTemperature;
            clone.MaxTemperature = this.MaxTemperature;
            clone.IsMetricDisplay = this.IsMetricDisplay;
            return clone;
        }
    }
}
