namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Audio switches of a device; both are off unless the design turns them on.
    /// </summary>
    public class Audio
    {
        /// <summary>
        /// Specifies if the live view is enabled.
        /// </summary>
        public bool liveViewEnabled { get; set; } = false;

        /// <summary>
        /// Specifies if the recording is enabled.
        /// </summary>

        public bool recordingEnabled { get; set; } = false;
    }
}
