/*
 * Holds the user's product filter choices as plain settable values, with a nested
 * temperature-range block. Reset clears every choice in place, and Clone makes an independent
 * copy. Nothing here applies the filter. Callers keep one instance and either reset it or clone it
 * to snapshot the current choices.
 */
using System.Collections.Generic;

namespace PelteDex.RenraBex.Core.Services
{
    public class ProductFilterCriteria
    {
        /// <summary>
        /// The text criteria start as empty strings rather than null, and Reset puts them back to
        /// empty, so callers can compare them without null checks.
        /// </summary>
        public string Environment { get; set; } = "";

        public string VandalRating { get; set; } = "";

        public string WideDynamicRange { get; set; } = "";

        public string Series { get; set; } = "";

        public string System { get; set; } = "";

        public string OfficialType { get; set; } = "";

        public string PanoramicValue { get; set; } = "";

        public string AnalyticsComputeCapability { get; set; } = "";

        public string Resolution { get; set; } = "";

        public bool ShowDiscontinued { get; set; }

        public bool ShowUpdateAvailable { get; set; }

        public bool DayAndNight { get; set; }

        public bool AudioSupport { get; set; }

        public bool Zipstream { get; set; }

        public bool StainlessSteel { get; set; }

        public bool PvcFree { get; set; }

        public bool Lightfinder { get; set; }

        public bool ReplaceableLens { get; set; }

        public bool Tpm { get; set; }

        /// <summary>
        /// Created together with its owner and never replaced by Reset, so a reference to it taken
        /// earlier stays valid after a reset.
        /// </summary>
        public ProductTemperatureFilterCriteria Temperature { get; set; }= new ProductTemperatureFilterCriteria();
        /// <summary>
        /// The ids are nullable, so the list can hold null entries. Clone copies those entries as
        /// they are.
        /// </summary>
        public List<long?> SiteDesignerIds { get; set; } = new List<long?>();

        /// <summary>
        /// Clears the existing Temperature object and SiteDesignerIds list in place rather than
        /// creating new ones. Code that holds those objects sees the cleared state.
        /// </summary>
        public void Reset()
        {
            Environment = "";
            VandalRating = "";
            WideDynamicRange = "";
            Series = "";
            System = "";
            OfficialType = "";
            PanoramicValue = "";
            AnalyticsComputeCapability = "";
            Resolution = "";
            ShowDiscontinued = false;
            ShowUpdateAvailable = false;
            DayAndNight = false;
            AudioSupport = false;
            Zipstream = false;
            StainlessSteel = false;
            PvcFree = false;
            Lightfinder = false;
            ReplaceableLens = false;
            Tpm = false;
            Temperature.Reset();
            SiteDesignerIds.Clear();
        }

        /// <summary>
        /// Strings are immutable, so copying them by reference is enough. Temperature and
        /// SiteDesignerIds get new instances, so later edits to the copy do not leak back into this
        /// object.
        /// </summary>
        public ProductFilterCriteria Clone()
        {
            return new ProductFilterCriteria
            {
                Environment = Environment,
                VandalRating = VandalRating,
                WideDynamicRange = WideDynamicRange,
                Series = Series,
                System = System,
                OfficialType = OfficialType,
                PanoramicValue = PanoramicValue,
                AnalyticsComputeCapability = AnalyticsComputeCapability,
                Resolution = Resolution,
                ShowDiscontinued = ShowDiscontinued,
                ShowUpdateAvailable = ShowUpdateAvailable,
                DayAndNight = DayAndNight,
                AudioSupport = AudioSupport,
                Zipstream = Zipstream,
                StainlessSteel = StainlessSteel,
                PvcFree = PvcFree,
                Lightfinder = Lightfinder,
                ReplaceableLens = ReplaceableLens,
                Tpm = Tpm,
                Temperature = Temperature.Clone(),
                SiteDesignerIds = new List<long?>(SiteDesignerIds)
            };
        }
    }
    /// <summary>
    /// Each bound has its own enable flag, so a MinTemperature of 0 with IsMinEnabled false means
    /// no lower bound, not a bound of zero.
    /// </summary>
    public class ProductTemperatureFilterCriteria
    {
        public bool IsMinEnabled { get; set; }
        public bool IsMaxEnabled { get; set; }
        public int MinTemperature { get; set; }
        public int MaxTemperature { get; set; }
        /// <summary>
        /// Defaults to true, and Reset restores true instead of the bool default of false.
        /// </summary>
        public bool IsMetricDisplay { get; set; } = true;

        public void Reset()
        {
            IsMinEnabled = false;
            IsMaxEnabled = false;
            MinTemperature = 0;
            MaxTemperature = 0;
            IsMetricDisplay = true;
        }

        /// <summary>
        /// All members are value types, so this copy is fully independent of the source.
        /// </summary>
        public ProductTemperatureFilterCriteria Clone()
        {
            return new ProductTemperatureFilterCriteria
            {
                IsMinEnabled = IsMinEnabled,
                IsMaxEnabled = IsMaxEnabled,
                MinTemperature = MinTemperature,
                MaxTemperature = MaxTemperature,
                IsMetricDisplay = IsMetricDisplay
            };
        }
    }
}
