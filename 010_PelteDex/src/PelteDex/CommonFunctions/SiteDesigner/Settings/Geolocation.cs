/*
 * Places an item by a Position together with width, height and angle values, all stored and
 * returned unchanged.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Geolocation
    {
        /// <summary>
        /// Null on a new instance, while the three doubles default to 0, so an unset geolocation
        /// has no position and zero size and angle.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Position positionField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double widthField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double heightField;

        /// <summary>
        /// No unit or range is enforced here: a value such as 370 or -10 is kept exactly as it is
        /// written.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double angleField;

        public Position position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        public double width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }

        public double height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        public double angle
        {
            get
            {
                return this.angleField;
            }
            set
            {
                this.angleField = value;
            }
        }
    }
}
