/*
 * Describes a blocker by a colour string and a list of polylines. The list starts empty, so shapes
 * can be added at once, but it can be replaced with any list.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Blocker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _color;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Polyline> _polyline = new List<Polyline>();

        public string color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        public List<Polyline> polyline
        {
            get
            {
                return _polyline;
            }
            set
            {
                _polyline = value;
            }
        }
    }
}
