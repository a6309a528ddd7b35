/*
 * Models an optional temperature range filter, with a minimum and a maximum bound that each have a
 * value and their own enable switch. Only the switches decide whether the range filters anything,
 * so values can be edited while inactive. `Reset` and `Clone` mirror the initializers and copy
 * every field.
 */
namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    public class ProductTemperatureFilterCriteria
    {
        /// <summary>
        /// The defaults -40 and 60 only matter once the matching `Is*Enabled` switch is on. The
        /// setters accept any int and never compare the minimum with the maximum, so a minimum
        /// above the maximum can be stored.
        /// </summary>
        private int _minTemperature = -40;

        private int _maxTemperature = 60;

        private bool _isMinEnabled = false;

        private bool _isMaxEnabled = false;

        /// <summary>
        /// Display setting only: `HasActiveFilters` ignores it, and `Reset` puts it back to true.
        /// </summary>
        private bool _isMetricDisplay = true;

        public ProductTemperatureFilterCriteria()
        {
        }

        public int MinTemperature
        {
            get
            {
                return _minTemperature;
            }
            set
            {
                _minTemperature = value;
            }
        }

        public int MaxTemperature
        {
            get
            {
                return _maxTemperature;
            }
            set
            {
                _maxTemperature = value;
            }
        }

        public bool IsMinEnabled
        {
            get
            {
                return _isMinEnabled;
            }
            set
            {
                _isMinEnabled = value;
            }
        }

        public bool IsMaxEnabled
        {
            get
            {
                return _isMaxEnabled;
            }
            set
            {
                _isMaxEnabled = value;
            }
        }

        public bool IsMetricDisplay
        {
            get
            {
                return _isMetricDisplay;
            }
            set
            {
                _isMetricDisplay = value;
            }
        }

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
                MinTemperature = MinTemperature,
                MaxTemperature = MaxTemperature,
                IsMinEnabled = IsMinEnabled,
                IsMaxEnabled = IsMaxEnabled,
                IsMetricDisplay = IsMetricDisplay
            };
        }

        /// <summary>
        /// Only the enable switches count. `MinTemperature = -10` with `IsMinEnabled` false still
        /// gives false, and turning on either switch gives true whatever the bound values are.
        /// </summary>
        public bool HasActiveFilters()
        {
            return IsMinEnabled || IsMaxEnabled;
        }
    }
}
