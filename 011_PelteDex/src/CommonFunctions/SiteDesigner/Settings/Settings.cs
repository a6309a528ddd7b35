/*
 * Data model for the settings section of a site layout export: project identity, notes and export
 * date, plus the schedules, items, zones and maps collections. Every member is a plain get/set
 * pair with no checks. The collection fields and items start filled in, so
 * GenerateSiteDesignerSettings can add devices to a new Settings at once. SettingsItem extends
 * BaseSettingsItem with a networkSettings list.
 */
using System;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Settings
    {
        private string _id;
        private string _revision;
        private string _name;
        private string _notes;
        private DateTime _exportDate;
        /// <summary>
        /// Lists start empty rather than null, but a setter can still replace them with null, and
        /// later Add calls would then throw.
        /// </summary>
        private List<Schedule> _schedules = new List<Schedule> { };
        private Items _items = new Items();
        private List<Zone> _zones = new List<Zone> { };
        private List<Map> _maps = new List<Map> { };

        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public string revision
        {
            get
            {
                return this._revision;
            }
            set
            {
                this._revision = value;
            }
        }

        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public string notes
        {
            get
            {
                return this._notes;
            }
            set
            {
                this._notes = value;
            }
        }

        public List<Schedule> schedules
        {
            get
            {
                return this._schedules;
            }
            set
            {
                this._schedules = value;
            }
        }

        public Items items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
            }
        }

        public List<Zone> zones
        {
            get
            {
                return this._zones;
            }
            set
            {
                this._zones = value;
            }
        }

        /// <summary>
        /// Holds DateTime.MinValue until assigned, since DateTime is a value type.
        /// </summary>
        public DateTime exportDate
        {
            get
            {
                return this._exportDate;
            }
            set
            {
                this._exportDate = value;
            }
        }

        public List<Map> maps
        {
            get
            {
                return this._maps;
            }
            set
            {
                this._maps = value;
            }
        }
    }

    public class SettingsItem : BaseSettingsItem
    {
        /// <summary>
        /// Not initialized, so it stays null until assigned; the Speaker constructor copies this
        /// reference from its source item rather than cloning the list.
        /// </summary>
        private List<Networksetting> _networkSettings;

        public List<Networksetting> networkSettings
        {
            get
            {
                return this._networkSettings;
            }
            set
            {
                this._networkSettings = value;
            }
        }
    }
}
