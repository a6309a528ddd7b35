/*
 * Holds two flags that say whether audio is on in live view and in recording.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Audio
    {
        public bool liveViewEnabled { get; set; }

        public bool recordingEnabled { get; set; }
    }
}
