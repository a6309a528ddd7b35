/*
 * Holds the state of a product-catalog filter: string selections, boolean feature toggles and a
 * nested temperature range. It can restore the defaults, make a copy and tell whether anything
 * differs from the defaults. The property initializers, Reset and HasActiveFilters all use the
 * same StringTable.zs keys. A default changed in one of these places must be changed in the other
 * two, or a newly built object would report active filters. The outer object owns the temperature
 * part: Reset and Clone pass the work to it, and its own HasActiveFilters feeds the outer result.
 */
using System;

namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    public class ProductFilterCriteria
    {
        /// <summary>
        /// System defaults to a different string key from the other string criteria, and
        /// HasActiveFilters compares it against that same key.
        /// </summary>
        public string System { get; set; } = StringTable.zs(-511043077);
        public bool ShowDiscontinued { get; set; } = false;
        public string Environment { get; set; } = StringTable.zs(-511043561);
        public string VandalRating { get; set; } = StringTable.zs(-511043561);
        public string WideDynamicRange { get; set; } = StringTable.zs(-511043561);
        public string Series { get; set; } = StringTable.zs(-511043561);
        public string OfficialType { get; set; } = StringTable.zs(-511043561);
        public string PanoramicValue { get; set; } = StringTable.zs(-511043561);
        public string AnalyticsComputeCapability { get; set; } = StringTable.zs(-511043561);
        public string Resolution { get; set; } = StringTable.zs(-511043561);
        public bool AudioSupport { get; set; } = false;
        public bool Lightfinder { get; set; } = false;
        public bool Zipstream { get; set; } = false;
        public bool StainlessSteel { get; set; } = false;
        public bool PvcFree { get; set; } = false;
        public bool ReplaceableLens { get; set; } = false;
        public bool DayAndNight { get; set; } = false;
        public bool Tpm { get; set; } = false;

        /// <summary>
        /// Created at construction so Reset, Clone and HasActiveFilters can call into it without a
        /// null check; if null were assigned here, all three would throw.
        /// </summary>
        public ProductTemperatureFilterCriteria Temperature { get; set; } = new ProductTemperatureFilterCriteria();

        /// <summary>
        /// Resets the nested temperature object in place rather than replacing it, so any code that
        /// holds a reference to Temperature also sees the defaults.
        /// </summary>
        public void Reset()
        {
            System = StringTable.zs(-511043077);
            ShowDiscontinued = false;
            Environment = StringTable.zs(-511043561);
            VandalRating = StringTable.zs(-511043561);
            WideDynamicRange = StringTable.zs(-511043561);
            Series = StringTable.zs(-511043561);
            OfficialType = StringTable.zs(-511043561);
            PanoramicValue = StringTable.zs(-511043561);
            AnalyticsComputeCapability = StringTable.zs(-511043561);
            Resolution = StringTable.zs(-511043561);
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
        /// Strings are immutable, so the copy can share them safely. Temperature is copied through
        /// its own Clone, so later edits to the copy's range leave this object unchanged.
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
        /// Uses string value equality, so a string criterion counts as active whenever its text
        /// differs from its default. A true ShowDiscontinued or any true toggle also makes the
        /// result true.
        /// </summary>
        public bool HasActiveFilters()
        {
            return this.System != StringTable.zs(-511043077) ||
                   ShowDiscontinued ||
                   Environment != StringTable.zs(-511043561) ||
                   VandalRating != StringTable.zs(-511043561) ||
                   WideDynamicRange != StringTable.zs(-511043561) ||
                   Series != StringTable.zs(-511043561) ||
                   OfficialType != StringTable.zs(-511043561) ||
                   PanoramicValue != StringTable.zs(-511043561) ||
                   AnalyticsComputeCapability != StringTable.zs(-511043561) ||
                   Resolution != StringTable.zs(-511043561) ||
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
        /// The bounds matter only once the matching IsMinEnabled or IsMaxEnabled flag is set, and
        /// they are not checked against each other.
        /// </summary>
        public int MinTemperature { get; set; } = -40;
        public int MaxTemperature { get; set; } = 60;
        public bool IsMinEnabled { get; set; } = false;
        public bool IsMaxEnabled { get; set; } = false;
        /// <summary>
        /// Reset and Clone handle this flag along with the rest, but it plays no part in
        /// HasActiveFilters.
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
        /// Only the two enable flags decide the result. Moving MinTemperature from -40 to -20 while
        /// IsMinEnabled stays false still returns false.
        /// </summary>
        public bool HasActiveFilters()
        {
            return IsMinEnabled || IsMaxEnabled;
        }
    }
}
