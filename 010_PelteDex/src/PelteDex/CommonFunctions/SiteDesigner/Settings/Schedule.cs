/*
 * Names one schedule by id and revision and carries its time data, which starts as a new object.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Schedule
{
    public string id { get; set; }
    public string revision { get; set; }
    public string name { get; set; }
    public Timedata timeData { get; set; } = new();
}
