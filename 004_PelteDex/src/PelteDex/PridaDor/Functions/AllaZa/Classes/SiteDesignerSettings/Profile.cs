/*
 * Profile tying a scene to a textual resolution, integer retention time, schedule id and active
 * recording percentage.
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
