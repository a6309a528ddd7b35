/*
 * Holds a schedule record: an id, a revision, a name, and a Timedata object. None of the setters
 * validate anything, and the strings stay null until they are assigned.
 */
using System.Diagnostics;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Schedule
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _revision;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        /// <summary>
        /// Because this field starts as a new Timedata, reading timeData on a fresh Schedule
        /// returns an object rather than null. The setter can still replace it with null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Timedata _timeData = new Timedata();

        // Properties
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string revision
        {
            get { return _revision; }
            set { _revision = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Timedata timeData
        {
            get { return _timeData; }
            set { _timeData = value; }
        }
    }
}
