/*
 * Holds a set of product filter selections: text criteria that start as empty strings, on/off
 * toggles that start false, a nested temperature range and a list of nullable ids. Reset puts
 * every field back to these starting values in place, keeping the same Temperature object and the
 * same list instance. Clone builds a separate copy whose temperature range and id list can be
 * changed without touching the source.
 */
using System;
using System.Collections.Generic;

namespace PelteDex.RenraBex.Core.Services
{
    public class ProductFilterCriteria
    {
        /// <summary>
        /// Text criteria default to an empty string rather than null, and Reset restores that same
        /// value, so reading code sees "" and not null unless a caller assigns null.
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
        /// Created up front because Reset and Clone call into it without a null check; assigning
        /// null here would make both throw a NullReferenceException.
        /// </summary>
        public ProductTemperatureFilterCriteria Temperature { get; set; } = new ProductTemperatureFilterCriteria();
        /// <summary>
        /// Entries are nullable, so the list can hold null ids, and nothing here removes
        /// duplicates.
        /// </summary>
        public List<long?> SiteDesignerIds { get; set; } = new List<long?>();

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

            // The nested objects are cleared in place rather than replaced, so any code already
            // holding this Temperature or this list sees the reset values.
            Temperature.Reset();
            SiteDesignerIds.Clear();
        }

        public ProductFilterCriteria Clone()
        {
            var clone = new ProductFilterCriteria();

            clone.Environment = this.Environment;
            clone.VandalRating = this.VandalRating;
            clone.WideDynamicRange = this.WideDynamicRange;
            clone.Series = this.Series;
            clone.System = this.System;
            clone.OfficialType = this.OfficialType;
            clone.PanoramicValue = this.PanoramicValue;
            clone.AnalyticsComputeCapability = this.AnalyticsComputeCapability;
            clone.Resolution = this.Resolution;

            clone.ShowDiscontinued = this.ShowDiscontinued;
            clone.ShowUpdateAvailable = this.ShowUpdateAvailable;
            clone.DayAndNight = this.DayAndNight;
            clone.AudioSupport = this.AudioSupport;
            clone.Zipstream = this.Zipstream;
            clone.StainlessSteel = this.StainlessSteel;
            clone.PvcFree = this.PvcFree;
            clone.Lightfinder = this.Lightfinder;
            clone.ReplaceableLens = this.ReplaceableLens;
            clone.Tpm = this.Tpm;

            // Temperature gets its own copy, and the ids are copied into a new list; because long?
            // is a value type, this copy fully separates the clone's ids from the original's.
            clone.Temperature = this.Temperature.Clone();
            clone.SiteDesignerIds = new List<long?>(this.SiteDesignerIds);
            return clone;
        }
    }
}
