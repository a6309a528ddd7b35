/*
 * Defines plain settings data classes: Settings holds lists of schedules, zones and maps plus an
 * Items object, and each Schedule holds a Timedata. Collection and nested-object properties start
 * initialized, so a new instance can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Resolution
    {
        public int horizontal { get; set; }

        public int vertical { get; set; }
    }

    public class Schedule
    {
        public string id { get; set; }

        public string revision { get; set; }

        public string name { get; set; }

        public Timedata timeData { get; set; } = new Timedata();
    }

    public class Settings
    {
        public string id { get; set; }

        public string linkedId { get; set; }

        public string revision { get; set; }

        public string name { get; set; }

        public string notes { get; set; }

        public List<Schedule> schedules { get; set; } = new List<Schedule>();

        public Items items { get; set; } = new Items();

        public List<Zone> zones { get; set; } = new List<Zone>();

        /// <summary>
        /// A DateTime struct, so it stays DateTime.MinValue until set.
        /// </summary>
        public DateTime exportDate { get; set; }

        public List<Map> maps { get; set; } = new List<Map>();
    }

    public class SettingsItem : BaseSettingsItem
    {
        /// <summary>
        /// Unlike the collections in Settings, this list has no initializer and is null until
        /// assigned.
        /// </summary>
        public List<Networksetting> networkSettings { get; set; }
    }
}
