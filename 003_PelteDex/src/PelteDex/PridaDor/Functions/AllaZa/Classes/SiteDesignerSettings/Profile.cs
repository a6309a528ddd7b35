// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Profile
{
    public string sceneId { get; set; }

    public string resolution { get; set; }

    public int retentionTime { get; set; }

    public string scheduleId { get; set; }

    /// <summary>
    /// Stored as given: the class enforces no range, so values outside zero to one hundred are
    /// accepted.
    /// </summary>
    public int activeRecordingInPercent { get; set; }
}
