/*
 * Holds id, revision and name plus time data that starts as an empty object.
 */
namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Schedule
{
    public string id { get; set; }
    public string revision { get; set; }
    public string name { get; set; }
    public Timedata timeData { get; set; } = new();
}
