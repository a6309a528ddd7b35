/*
 * Holds the product list filter state as a mutable settings object, where string choices use "All"
 * to mean no restriction and flags default to false. Reset returns every value to those defaults.
 * Clone yields an independent copy that includes a separate temperature object. HasActiveFilters
 * reports whether any value differs from its default, and hands the temperature part to
 * ProductTemperatureFilterCriteria.
 */
using System;

namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    public class ProductFilterCriteria
    {
        /// <summary>
        /// String criteria are compared against the exact literal "All", so any other value,
        /// including null or "all" in different casing, counts as an active filter in
        /// HasActiveFilters.
        /// </summary>
        public string System { get; set; } = "All";
        public bool ShowDiscontinued { get; set; } = false;
        public string Environment { get; set; } = "All";
        public string VandalRating { get; set; } = "All";
        public string WideDynamicRange { get; set; } = "All";
        public string Series { get; set; } = "All";
        public string OfficialType { get; set; } = "All";
        public string PanoramicValue { get; set; } = "All";
        public string AnalyticsComputeCapability { get; set; } = "All";
        public string Resolution { get; set; } = "All";
        public bool AudioSupport { get; set; } = false;
        public bool Lightfinder { get; set; } = false;
        public bool Zipstream { get; set; } = false;
        public bool StainlessSteel { get; set; } = false;
        public bool PvcFree { get; set; } = false;
        public bool ReplaceableLens { get; set; } = false;
        public bool DayAndNight { get; set; } = false;
        public bool Tpm { get; set; } = false;
        /// <summary>
        /// Each criteria object gets its own temperature instance unless this property is
        /// reassigned.
        /// </summary>
        public ProductTemperatureFilterCriteria Temperature { get; set; } = new ProductTemperatureFilterCriteria();

        /// <summary>
        /// Temperature is reset in place rather than replaced, so any code holding a reference to
        /// that object also sees the default values.
        /// </summary>
        public void Reset()
        {
            System = "All";
            ShowDiscontinued = false;
            Environment = "All";
            VandalRating = "All";
            WideDynamicRange = "All";
            Series = "All";
            OfficialType = "All";
            PanoramicValue = "All";
            AnalyticsComputeCapability = "All";
            Resolution = "All";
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
        /// Copying string references is enough because strings are immutable. Temperature is cloned
        /// so that editing the copy's limits leaves the original's unchanged.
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
        /// Stops at the first non-default value. ShowDiscontinued set to true counts as active. The
        /// temperature part counts only when one of its limits is enabled.
        /// </summary>
        public bool HasActiveFilters()
        {
            return System != "All" ||
                   ShowDiscontinued ||
                   Environment != "All" ||
                   VandalRating != "All" ||
                   WideDynamicRange != "All" ||
                   Series != "All" ||
                   OfficialType != "All" ||
                   PanoramicValue != "All" ||
                   AnalyticsComputeCapability != "All" ||
                   Resolution != "All" ||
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
}
