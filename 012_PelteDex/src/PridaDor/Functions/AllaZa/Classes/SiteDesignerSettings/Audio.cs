/*
 * Two flags: audio on for live view, and for recording.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class Audio {
        public bool liveViewEnabled { get; set; }
        public bool recordingEnabled { get; set; }
    }
}
