/*
 * Collects one settings record: identifying strings, free-text notes, an export timestamp, lists
 * of schedules, zones and maps, and an Items object. Every collection and the Items object is
 * created when the class is built, so a new instance can be filled by adding to them directly. The
 * public setters can swap in other instances, including null, and nothing here checks the values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Settings
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _linkedId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _revision;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _notes;

        /// <summary>
        /// These lists start empty rather than null, so callers can add or loop over them on a new
        /// instance. A caller that assigns null through the setter loses that guarantee.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Schedule> _schedules = new List<Schedule>();

        /// <summary>
        /// Like the lists, this starts as a fresh object so that nested access works on a new
        /// Settings.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Items _items = new Items();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Zone> _zones = new List<Zone>();

        /// <summary>
        /// This field is not initialised, so it holds default(DateTime), which is
        /// DateTime.MinValue, until a value is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _exportDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Map> _maps = new List<Map>();

        // Properties
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string linkedId
        {
            get { return _linkedId; }
            set { _linkedId = value; }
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

        public string notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public List<Schedule> schedules
        {
            get { return _schedules; }
            set { _schedules = value; }
        }

        public Items items
        {
            get { return _items; }
            set { _items = value; }
        }

        public List<Zone> zones
        {
            get { return _zones; }
            set { _zones = value; }
        }

        public DateTime exportDate
        {
            get { return _exportDate; }
            set { _exportDate = value; }
        }

        public List<Map> maps
        {
            get { return _maps; }
            set { _maps = value; }
        }
    }
}
