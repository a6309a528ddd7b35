/*
 * Gathers one exported settings set into a single object graph: identifying strings, notes, an
 * export timestamp, and the schedules, items, zones and maps it contains. Every member is a plain
 * get/set property over a private field with no validation, so callers fill and read it directly,
 * and the lowercase names are the keys a default Json.NET serializer would use.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Settings
    {
        private string _id;

        private string _linkedId;

        private string _revision;

        private string _name;

        private string _notes;

        /// <summary>
        /// The collections and items start as empty instances, so a new Settings can be added to or
        /// enumerated without null checks until a setter assigns null.
        /// </summary>
        private List<Schedule> _schedules = new List<Schedule>();

        private Items _items = new Items();

        private List<Zone> _zones = new List<Zone>();

        /// <summary>
        /// Left unset, this holds default(DateTime), which is DateTime.MinValue, because a value
        /// type cannot be null.
        /// </summary>
        private DateTime _exportDate;

        private List<Map> _maps = new List<Map>();

        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string linkedId
        {
            get
            {
                return _linkedId;
            }
            set
            {
                _linkedId = value;
            }
        }

        public string revision
        {
            get
            {
                return _revision;
            }
            set
            {
                _revision = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
            }
        }

        public List<Schedule> schedules
        {
            get
            {
                return _schedules;
            }
            // Stores the caller's list reference itself, so later changes made through either
            // reference show up in both.
            set
            {
                _schedules = value;
            }
        }

        public Items items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        public List<Zone> zones
        {
            get
            {
                return _zones;
            }
            set
            {
                _zones = value;
            }
        }

        public DateTime exportDate
        {
            get
            {
                return _exportDate;
            }
            set
            {
                _exportDate = value;
            }
        }

        public List<Map> maps
        {
            get
            {
                return _maps;
            }
            set
            {
                _maps = value;
            }
        }
    }
}
