/*
 * Groups recording profile values: scene and schedule ids, a resolution kept as a string, and
 * integer retention time and active-recording percentage.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Profile
    {
        public string sceneId { get; set; }
        public string resolution { get; set; }
        public int retentionTime { get; set; }
        public string scheduleId { get; set; }
        public int activeRecordingInPercent { get; set; }
    }
}
