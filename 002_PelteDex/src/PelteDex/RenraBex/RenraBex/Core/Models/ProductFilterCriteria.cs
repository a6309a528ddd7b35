/*
 * Holds the settings of a product filter: text criteria, which count as active when not equal to
 * "", on/off flags, and a nested temperature range. Reset puts every value back to the same
 * defaults the property initializers give. Clone copies each value and clones the temperature
 * part, so the copy and the original can be edited separately. HasActiveFilters reports whether
 * any criterion, including an enabled temperature bound, differs from its default state.
 */
namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    public class ProductFilterCriteria
    {
        public string System { get; set; } = "";
        public bool ShowDiscontinued { get; set; } = false;
        public string Environment { get; set; } = "";
        public string VandalRating { get; set; } = "";
        public string WideDynamicRange { get; set; } = "";
        public string Series { get; set; } = "";
        public string OfficialType { get; set; } = "";
        public string PanoramicValue { get; set; } = "";
        public string AnalyticsComputeCapability { get; set; } = "";
        public string Resolution { get; set; } = "";
        public bool AudioSupport { get; set; } = false;
        public bool Lightfinder { get; set; } = false;
        public bool Zipstream { get; set; } = false;
        public bool StainlessSteel { get; set; } = false;
        public bool PvcFree { get; set; } = false;
        public bool ReplaceableLens { get; set; } = false;
        public bool DayAndNight { get; set; } = false;
        public bool Tpm { get; set; } = false;
        /// <summary>
        /// Starts as a new instance because Reset, Clone and HasActiveFilters all call into it
        /// without a null check, so setting it to null makes each of them throw.
        /// </summary>
        public ProductTemperatureFilterCriteria Temperature { get; set; } = new ProductTemperatureFilterCriteria();

        /// <summary>
        /// Temperature is reset in place rather than replaced, so any code holding a reference to
        /// that object sees its values change too.
        /// </summary>
        public void Reset()
        {
            System = "";
            ShowDiscontinued = false;
            Environment = "";
            VandalRating = "";
            WideDynamicRange = "";
            Series = "";
            OfficialType = "";
            PanoramicValue = "";
            AnalyticsComputeCapability = "";
            Resolution = "";
            AudioSupport = false;
            Lightfinder = false;
            Zipstream = false;
            StainlessSteel = false;
            PvcFree = false;
            ReplaceableLens = false;
            DayAndNight = false;
            Tpm = false;
            Temperature.Reset();
        }

        /// <summary>
        /// Strings are immutable, so sharing them is harmless, but Temperature is cloned so that
        /// changing the copy's range leaves this instance's range untouched.
        /// </summary>
        public ProductFilterCriteria Clone()
        {
            return new ProductFilterCriteria
            {
                System = this.System,
                ShowDiscontinued = this.ShowDiscontinued,
                Environment = this.Environment,
                VandalRating = this.VandalRating,
                WideDynamicRange = this.WideDynamicRange,
                Series = this.Series,
                OfficialType = this.OfficialType,
                PanoramicValue = this.PanoramicValue,
                AnalyticsComputeCapability = this.AnalyticsComputeCapability,
                Resolution = this.Resolution,
                AudioSupport = this.AudioSupport,
                Lightfinder = this.Lightfinder,
                Zipstream = this.Zipstream,
                StainlessSteel = this.StainlessSteel,
                PvcFree = this.PvcFree,
                ReplaceableLens = this.ReplaceableLens,
                DayAndNight = this.DayAndNight,
                Tpm = this.Tpm,
                Temperature = this.Temperature.Clone()
            };
        }

        /// <summary>
        /// A null string also counts as active, because null != "" is true, and ShowDiscontinued
        /// being true counts as well.
        /// </summary>
        public bool HasActiveFilters()
        {
            return System != "" ||
                   ShowDiscontinued ||
                   Environment != "" ||
                   VandalRating != "" ||
                   WideDynamicRange != "" ||
                   Series != "" ||
                   OfficialType != "" ||
                   PanoramicValue != "" ||
                   AnalyticsComputeCapability != "" ||
                   Resolution != "" ||
                   AudioSupport ||
                   Lightfinder ||
                   Zipstream ||
                   StainlessSteel ||
                   PvcFree ||
                   ReplaceableLens ||
                   DayAndNight ||
                   Tpm ||
                   Temperature.HasActiveFilters();
        }
    }

    public class ProductTemperatureFilterCriteria
    {
        /// <summary>
        /// The two bounds keep their values even while disabled; only the enable flags decide
        /// whether a bound filters.
        /// </summary>
        public int MinTemperature { get; set; } = -40;
        public int MaxTemperature { get; set; } = 60;
        public bool IsMinEnabled { get; set; } = false;
        public bool IsMaxEnabled { get; set; } = false;
        /// <summary>
        /// This flag takes no part in HasActiveFilters, so switching it alone leaves the criteria
        /// inactive.
        /// </summary>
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
        /// Example: MinTemperature set to -10 with both enable flags false returns false, while
        /// IsMaxEnabled true returns true even at the default 60.
        /// </summary>
        public bool HasActiveFilters()
        {
            return IsMinEnabled || IsMaxEnabled;
        }
    }
}
