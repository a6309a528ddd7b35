/*
 * Pairs a color string with a list of Polyline shapes, and stores both exactly as it is given
 * them.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Blocker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string colorField;

        /// <summary>
        /// Starts as an empty list so shapes can be added to a new instance straight away; the
        /// setter may still assign null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Polyline> polylineField = new List<Polyline>();

        public string color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }

        public List<Polyline> polyline
        {
            get
            {
                return this.polylineField;
            }
            set
            {
                this.polylineField = value;
            }
        }
    }
}
