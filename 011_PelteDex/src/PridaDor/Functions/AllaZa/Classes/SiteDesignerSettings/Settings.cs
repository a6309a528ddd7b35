/*
 * Plain data classes describe a settings record: a Settings holds identity and revision strings, a
 * name, notes, an export date, an items object and lists of schedules, zones and maps, while each
 * Schedule carries its own identity and a time-data object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using PelteDex.PridaDor.Model;
using PelteDex.Classes.RevitClasses;
using Newtonsoft.Json;
using RestSharp;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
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
        /// <summary>
        /// Collections and nested objects start out non-null, so a newly constructed Settings can
        /// be iterated without null checks.
        /// </summary>
        public List<Schedule> schedules { get; set; } = new List<Schedule>();
        public Items items { get; set; } = new Items();
        public List<Zone> zones { get; set; } = new List<Zone>();
        public DateTime exportDate { get; set; }
        public List<Map> maps { get; set; } = new List<Map>();
    }

    public class SettingsItem : BaseSettingsItem
    {
        /// <summary>
        /// Unlike the collections in Settings, this list has no initialiser and stays null until
        /// assigned.
        /// </summary>
        public List<Networksetting> networkSettings { get; set; }
    }
}
