/*
 * Holds one set of continuous recording parameters: a rate, a Resolution, compression, a schedule
 * id, an encoding name, two estimates and an average-bitrate flag. Every property is a plain
 * stored value with no validation or conversion, and no property reads another.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Continuous
    {
        /// <summary>
        /// A double, so fractional rates are kept; the default is 0, and 0 is not rejected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double fpsField;

        /// <summary>
        /// Null until it is set, so code that reads resolution must handle the missing case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Resolution resolutionField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double compressionField;

        /// <summary>
        /// Held as a plain string; nothing here checks its content or that it matches anything
        /// else.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scheduleIdField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string videoEncodingField;

        /// <summary>
        /// Stored as given; this class does not derive it from fps, resolution or compression, so
        /// changing those leaves the estimate as it was until something writes a new one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double estimatedBandwidthKbitField;

        /// <summary>
        /// Like the bandwidth estimate, it is set from outside and never recomputed here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double estimatedStorageGBField;

        /// <summary>
        /// False by default on a new instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool averageBitrateField;

        public double fps
        {
            get
            {
                return this.fpsField;
            }
            set
            {
                this.fpsField = value;
            }
        }

        public Resolution resolution
        {
            get
            {
                return this.resolutionField;
            }
            set
            {
                this.resolutionField = value;
            }
        }

        public double compression
        {
            get
            {
                return this.compressionField;
            }
            set
            {
                this.compressionField = value;
            }
        }

        public string scheduleId
        {
            get
            {
                return this.scheduleIdField;
            }
            set
            {
                this.scheduleIdField = value;
            }
        }

        public string videoEncoding
        {
            get
            {
                return this.videoEncodingField;
            }
            set
            {
                this.videoEncodingField = value;
            }
        }

        public double estimatedBandwidthKbit
        {
            get
            {
                return this.estimatedBandwidthKbitField;
            }
            set
            {
                this.estimatedBandwidthKbitField = value;
            }
        }

        public double estimatedStorageGB
        {
            get
            {
                return this.estimatedStorageGBField;
            }
            set
            {
                this.estimatedStorageGBField = value;
            }
        }

        public bool averageBitrate
        {
            get
            {
                return this.averageBitrateField;
            }
            set
            {
                this.averageBitrateField = value;
            }
        }
    }
}
