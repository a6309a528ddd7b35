/*
 * Holds the settings of a product search filter and can report whether any of them narrows the
 * results. The `System` text starts at the value `StringLookup.cob` returns for 996132862. Every
 * other text criterion starts at the value it returns for 996131163. Each yes/no flag starts as
 * false, and a nested temperature object holds the range criteria. `Reset`, `Clone` and
 * `HasActiveFilters` each walk the same set of properties against those same defaults, so adding a
 * criterion means updating the field, the property and all three methods together.
 */
namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    public class ProductFilterCriteria
    {
        /// <summary>
        /// `System` has its own default key, 996132862, which differs from the one shared by the
        /// other text fields; `HasActiveFilters` treats exactly this value as "not filtering on
        /// system".
        /// </summary>
        private string _system = StringLookup.cob(996132862);

        private bool _showDiscontinued = false;

        /// <summary>
        /// Each text criterion from here to `_resolution` starts at the lookup value for 996131163,
        /// which `HasActiveFilters` treats as the unset marker; since string `!=` compares content,
        /// any other text, including null, counts as an active filter.
        /// </summary>
        private string _environment = StringLookup.cob(996131163);

        private string _vandalRating = StringLookup.cob(996131163);

        private string _wideDynamicRange = StringLookup.cob(996131163);

        private string _series = StringLookup.cob(996131163);

        private string _officialType = StringLookup.cob(996131163);

        private string _panoramicValue = StringLookup.cob(996131163);

        private string _analyticsComputeCapability = StringLookup.cob(996131163);

        private string _resolution = StringLookup.cob(996131163);

        /// <summary>
        /// The yes/no criteria from here to `_tpm` only narrow results when true; false is the idle
        /// state, so `HasActiveFilters` ignores them until they are switched on.
        /// </summary>
        private bool _audioSupport = false;

        private bool _lightfinder = false;

        private bool _zipstream = false;

        private bool _stainlessSteel = false;

        private bool _pvcFree = false;

        private bool _replaceableLens = false;

        private bool _dayAndNight = false;

        private bool _tpm = false;

        /// <summary>
        /// Created up front because `Reset`, `Clone` and `HasActiveFilters` dereference it without
        /// a null check; if the setter stores null, `Reset` and `Clone` throw, and
        /// `HasActiveFilters` throws only when no earlier term is true.
        /// </summary>
        private ProductTemperatureFilterCriteria _temperature = new ProductTemperatureFilterCriteria();

        public ProductFilterCriteria()
        {
        }

        public string System
        {
            get
            {
                return _system;
            }
            set
            {
                _system = value;
            }
        }

        public bool ShowDiscontinued
        {
            get
            {
                return _showDiscontinued;
            }
            set
            {
                _showDiscontinued = value;
            }
        }

        public string Environment
        {
            get
            {
                return _environment;
            }
            set
            {
                _environment = value;
            }
        }

        public string VandalRating
        {
            get
            {
                return _vandalRating;
            }
            set
            {
                _vandalRating = value;
            }
        }

        public string WideDynamicRange
        {
            get
            {
                return _wideDynamicRange;
            }
            set
            {
                _wideDynamicRange = value;
            }
        }

        public string Series
        {
            get
            {
                return _series;
            }
            set
            {
                _series = value;
            }
        }

        public string OfficialType
        {
            get
            {
                return _officialType;
            }
            set
            {
                _officialType = value;
            }
        }

        public string PanoramicValue
        {
            get
            {
                return _panoramicValue;
            }
            set
            {
                _panoramicValue = value;
            }
        }

        public string AnalyticsComputeCapability
        {
            get
            {
                return _analyticsComputeCapability;
            }
            set
            {
                _analyticsComputeCapability = value;
            }
        }

        public string Resolution
        {
            get
            {
                return _resolution;
            }
            set
            {
                _resolution = value;
            }
        }

        public bool AudioSupport
        {
            get
            {
                return _audioSupport;
            }
            set
            {
                _audioSupport = value;
            }
        }

        public bool Lightfinder
        {
            get
            {
                return _lightfinder;
            }
            set
            {
                _lightfinder = value;
            }
        }

        public bool Zipstream
        {
            get
            {
                return _zipstream;
            }
            set
            {
                _zipstream = value;
            }
        }

        public bool StainlessSteel
        {
            get
            {
                return _stainlessSteel;
            }
            set
            {
                _stainlessSteel = value;
            }
        }

        public bool PvcFree
        {
            get
            {
                return _pvcFree;
            }
            set
            {
                _pvcFree = value;
            }
        }

        public bool ReplaceableLens
        {
            get
            {
                return _replaceableLens;
            }
            set
            {
                _replaceableLens = value;
            }
        }

        public bool DayAndNight
        {
            get
            {
                return _dayAndNight;
            }
            set
            {
                _dayAndNight = value;
            }
        }

        public bool Tpm
        {
            get
            {
                return _tpm;
            }
            set
            {
                _tpm = value;
            }
        }

        public ProductTemperatureFilterCriteria Temperature
        {
            get
            {
                return _temperature;
            }
            // Replacing the instance detaches this filter from the old temperature object, so code
            // still holding the old reference no longer affects this filter.
            set
            {
                _temperature = value;
            }
        }

        /// <summary>
        /// Restores every criterion to the same values the field initializers use, going through
        /// the property setters. The temperature object is reset in place rather than replaced, so
        /// anyone sharing it sees the reset too. Afterwards `HasActiveFilters` returns false, as
        /// long as `cob` yields the same text for a key.
        /// </summary>
        public void Reset()
        {
            this.System = StringLookup.cob(996132862);
            this.ShowDiscontinued = false;
            this.Environment = StringLookup.cob(996131163);
            this.VandalRating = StringLookup.cob(996131163);
            this.WideDynamicRange = StringLookup.cob(996131163);
            this.Series = StringLookup.cob(996131163);
            this.OfficialType = StringLookup.cob(996131163);
            this.PanoramicValue = StringLookup.cob(996131163);
            this.AnalyticsComputeCapability = StringLookup.cob(996131163);
            this.Resolution = StringLookup.cob(996131163);
            this.AudioSupport = false;
            this.Lightfinder = false;
            this.Zipstream = false;
            this.StainlessSteel = false;
            this.PvcFree = false;
            this.ReplaceableLens = false;
            this.DayAndNight = false;
            this.Tpm = false;
            this.Temperature.Reset();
        }

        /// <summary>
        /// Strings and bools are copied directly, and strings cannot be changed in place. The
        /// temperature object is cloned on its own, so setting `clone.Temperature.MinTemperature`
        /// or toggling its bounds leaves the original untouched.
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
        /// Returns true as soon as any of the 18 top-level criteria leaves its default, or the
        /// temperature object reports an enabled bound; `||` stops at the first true term. Example:
        /// a fresh instance gives false. Setting `Zipstream = true` gives true, and so does setting
        /// `Environment` to any text other than the 996131163 lookup value. After `Reset` the
        /// result is false again. `ShowDiscontinued = true` also counts as active.
        /// </summary>
        public bool HasActiveFilters()
        {
            return this.System != StringLookup.cob(996132862) || 
                   this.ShowDiscontinued ||
                   this.Environment != StringLookup.cob(996131163) || 
                   this.VandalRating != StringLookup.cob(996131163) || 
                   this.WideDynamicRange != StringLookup.cob(996131163) || 
                   this.Series != StringLookup.cob(996131163) || 
                   this.OfficialType != StringLookup.cob(996131163) || 
                   this.PanoramicValue != StringLookup.cob(996131163) || 
                   this.AnalyticsComputeCapability != StringLookup.cob(996131163) || 
                   this.Resolution != StringLookup.cob(996131163) || 
                   this.AudioSupport || 
                   this.Lightfinder || 
                   this.Zipstream || 
                   this.StainlessSteel || 
                   this.PvcFree || 
                   this.ReplaceableLens || 
                   this.DayAndNight || 
                   this.Tpm || 
                   this.Temperature.HasActiveFilters();
        }
    }
}
