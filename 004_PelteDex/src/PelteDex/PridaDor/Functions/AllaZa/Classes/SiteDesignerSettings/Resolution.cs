/*
 * Holds a mutable pair of integers, horizontal and vertical, which start at zero and take any int
 * value without range checks.
 */
using System.Diagnostics;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Resolution
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _horizontal;

        /// <summary>
        /// The backing fields are hidden from debugger variable windows, so only the properties
        /// show there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _vertical;

        // Properties
        public int horizontal
        {
            get { return _horizontal; }
            set { _horizontal = value; }
        }

        public int vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }
    }
}
