/*
 * Top-level settings record with an id, revision, name, notes and export date, holding lists of
 * schedules, zones and maps and an items container.
 */
using System;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Settings
{
    public string id { get; set; }
    public string revision { get; set; }
    public string name { get; set; }
    public string notes { get; set; }
    /// <summary>
    /// Each collection starts empty rather than null, so a fresh instance can be filled at once.
    /// </summary>
    public List<Schedule> schedules { get; set; } = new();
    public Items items { get; set; } = new();
    public List<Zone> zones { get; set; } = new();
    /// <summary>
    /// DateTime is a value type, so an unset export date is DateTime.MinValue, not null.
    /// </summary>
    public DateTime exportDate { get; set; }
    public List<Map> maps { get; set; } = new();
}
