/*
 * Holds the settings of one image sensor: an integer index, a target distance and a target height,
 * a rotation, horizontal and vertical Fov values, and a corridorFormat flag. Every property stores
 * its value unchanged, and no property depends on another. There are no range checks, so negative
 * or out-of-range numbers are kept as given.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Imagesensor
    {
        /// <summary>
        /// 0 on a new instance; nothing here checks it against other sensors, so two instances can
        /// hold the same index.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int indexField;

        /// <summary>
        /// Defaults to 0, and 0 or a negative value is accepted like any other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double targetDistanceField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double targetHeightField;

        /// <summary>
        /// No wrapping or normalizing: a rotation of 370 stays 370, and -90 stays -90.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double rotationField;
        
        /// <summary>
        /// A double, like verticalFov.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double horizontalFovField;

        /// <summary>
        /// A double, like horizontalFov, so fractional angles are kept.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double verticalFovField;

        /// <summary>
        /// False by default; setting it changes no other field, so the Fov values and rotation stay
        /// as they were.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool corridorFormatField;

        public int index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }

        public double targetDistance
        {
            get
            {
                return this.targetDistanceField;
            }
            set
            {
                this.targetDistanceField = value;
            }
        }

        public double targetHeight
        {
            get
            {
                return this.targetHeightField;
            }
            set
            {
                this.targetHeightField = value;
            }
        }

        public double rotation
        {
            get
            {
                return this.rotationField;
            }
            set
            {
                this.rotationField = value;
            }
        }

        public double horizontalFov
        {
            get
            {
                return this.horizontalFovField;
            }
            set
            {
                this.horizontalFovField = value;
            }
        }

        public double verticalFov
        {
            get
            {
                return this.verticalFovField;
            }
            set
            {
                this.verticalFovField = value;
            }
        }

        public bool corridorFormat
        {
            get
            {
                return this.corridorFormatField;
            }
            set
            {
                this.corridorFormatField = value;
            }
        }
    }
}
