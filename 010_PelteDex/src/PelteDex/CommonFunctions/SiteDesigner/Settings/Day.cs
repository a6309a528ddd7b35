/*
 * Holds a start and an end value for one day as two strings, with no parsing and no check that end
 * comes after start, so any text, null or reversed pair is stored as given.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Day
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string startField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string endField;

        public string start
        {
            get
            {
                return this.startField;
            }
            set
            {
                this.startField = value;
            }
        }

        public string end
        {
            get
            {
                return this.endField;
            }
            set
            {
                this.endField = value;
            }
        }
    }
}
