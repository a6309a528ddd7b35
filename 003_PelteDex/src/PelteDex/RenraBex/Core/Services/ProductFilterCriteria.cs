/*
 * Holds a set of product filter values: nine text filters, ten on/off flags, a nested temperature
 * range and a list of site designer ids. Reset puts every value back to its initializer default in
 * place, and Clone produces an independent copy. ProductTemperatureFilterCriteria has its own
 * Reset and Clone pair, which the outer methods call for the Temperature member so both levels
 * stay in step.
 */
#nullable enable

using System;
using System.Collections.Generic;

namespace PelteDex.RenraBex.Core.Services
{
    public class ProductFilterCriteria
    {
        /// <summary>
        /// Text filters start as empty strings rather than null, and Reset writes the same empty
        /// value back, so a new property needs a matching line in the initializer, Reset and Clone.
        /// </summary>
        public string? Environment { get; set; } = "";
        public string? VandalRating { get; set; } = "";
        public string? WideDynamicRange { get; set; } = "";
        public string? Series { get; set; } = "";
        public string? System { get; set; } = "";
        public string? OfficialType { get; set; } = "";
        public string? PanoramicValue { get; set; } = "";
        public string? AnalyticsComputeCapability { get; set; } = "";
        public string? Resolution { get; set; } = "";
        /// <summary>
        /// Every flag starts false and Reset restores false, so a freshly built instance and a
        /// reset one hold the same values.
        /// </summary>
        public bool ShowDiscontinued { get; set; } = false;
        public bool ShowUpdateAvailable { get; set; } = false;
        public bool DayAndNight { get; set; } = false;
        public bool AudioSupport { get; set; } = false;
        public bool Zipstream { get; set; } = false;
        public bool StainlessSteel { get; set; } = false;
        public bool PvcFree { get; set; } = false;
        public bool Lightfinder { get; set; } = false;
        public bool ReplaceableLens { get; set; } = false;
        public bool Tpm { get; set; } = false;
        /// <summary>
        /// Created eagerly because Reset and Clone dereference it with the null-forgiving operator;
        /// if it is set to null, either call throws.
        /// </summary>
        public ProductTemperatureFilterCriteria? Temperature { get; set; } = new ProductTemperatureFilterCriteria();
        public List<long?>? SiteDesignerIds { get; set; } = new List<long?>();

        /// <summary>
        /// Works in place rather than replacing objects, so code holding a reference to this
        /// Temperature instance or this SiteDesignerIds list sees them reset or emptied too.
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
            Temperature!.Reset();
            SiteDesignerIds!.Clear();
        }

        /// <summary>
        /// Strings are immutable and the flags are values, so copying them is enough; the
        /// temperature criteria is cloned and the id list copied into a new list, so adding an id
        /// to the copy leaves this instance unchanged.
        /// </summary>
        public ProductFilterCriteria Clone()
        {
            var cloned = new ProductFilterCriteria
            {
                Environment = this.Environment,
                VandalRating = this.VandalRating,
                WideDynamicRange = this.WideDynamicRange,
                Series = this.Series,
                System = this.System,
                OfficialType = this.OfficialType,
                PanoramicValue = this.PanoramicValue,
                AnalyticsComputeCapability = this.AnalyticsComputeCapability,
                Resolution = this.Resolution,
                ShowDiscontinued = this.ShowDiscontinued,
                ShowUpdateAvailable = this.ShowUpdateAvailable,
                DayAndNight = this.DayAndNight,
                AudioSupport = this.AudioSupport,
                Zipstream = this.Zipstream,
                StainlessSteel = this.StainlessSteel,
                PvcFree = this.PvcFree,
                Lightfinder = this.Lightfinder,
                ReplaceableLens = this.ReplaceableLens,
                Tpm = this.Tpm,
                Temperature = this.Temperature!.Clone(),
                SiteDesignerIds = new List<long?>(this.SiteDesignerIds!)
            };

            return cloned;
        }
    }

    /// <summary>
    /// Each bound carries its own enable flag, so a MinTemperature of 0 with IsMinEnabled false can
    /// be told apart from an active bound of 0.
    /// </summary>
    public class ProductTemperatureFilterCriteria
    {
        public bool IsMinEnabled { get; set; } = false;
        public bool IsMaxEnabled { get; set; } = false;
        public int MinTemperature { get; set; } = 0;
        public int MaxTemperature { get; set; } = 0;
        /// <summary>
        /// Defaults to true, and Reset restores true, unlike the other flags, which reset to false.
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
        /// All five members are value types, so a memberwise copy gives a fully independent
        /// instance.
        /// </summary>
        public ProductTemperatureFilterCriteria Clone()
        {
            var cloned = new ProductTemperatureFilterCriteria
            {
                IsMinEnabled = this.IsMinEnabled,
                IsMaxEnabled = this.IsMaxEnabled,
                MinTemperature = this.MinTemperature,
                MaxTemperature = this.MaxTemperature,
                IsMetricDisplay = this.IsMetricDisplay,
            };

            return cloned;
        }
    }
}
