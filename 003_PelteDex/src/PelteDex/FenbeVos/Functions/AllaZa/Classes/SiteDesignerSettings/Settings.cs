/*
 * Groups identifying strings and notes with schedules, zones, maps and items; the collections and
 * items start empty, not null.
 */
namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Settings
{
    public string id { get; set; }
    public string linkedId { get; set; }
    public string revision { get; set; }
    public string name { get; set; }
    public string notes { get; set; }
    public List<Schedule> schedules { get; set; } = new();
    public Items items { get; set; } = new();
    public List<Zone> zones { get; set; } = new();
    /// <summary>
    /// Left unset, this stays at DateTime.MinValue, since it is a value type.
    /// </summary>
    public DateTime exportDate { get; set; }
    public List<Map> maps { get; set; } = new();
}
