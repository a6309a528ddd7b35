/*
 * Describes an area by two corner values, bottomRight and topLeft, both null until they are set;
 * nothing here relates one corner to the other.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Imagebounds
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Bottomright bottomRightField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Topleft topLeftField;

        public Bottomright bottomRight
        {
            get
            {
                return this.bottomRightField;
            }
            set
            {
                this.bottomRightField = value;
            }
        }

        public Topleft topLeft
        {
            get
            {
                return this.topLeftField;
            }
            set
            {
                this.topLeftField = value;
            }
        }
    }
}
