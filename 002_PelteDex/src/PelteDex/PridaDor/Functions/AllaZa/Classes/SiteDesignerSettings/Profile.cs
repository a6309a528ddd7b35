/*
 * Holds a scene id, resolution text, schedule id, retention time and the active recording share as
 * a whole-number percent.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
public class Profile
{
    public string sceneId { get; set; }

    public string resolution { get; set; }

    public int retentionTime { get; set; }

    public string scheduleId { get; set; }

    public int activeRecordingInPercent { get; set; }
}
