namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Audio switches for a camera; both are off unless the export sets them.
    /// </summary>
    public class Audio
    {
        /// <summary>
        /// Indicates if live audio should be enabled on the camera.
        /// </summary>
        public bool liveViewEnabled { get; set; } = false;

        /// <summary>
        /// Indicates if audio recording should be enabled on the camera.
        /// </summary>
        public bool recordingEnabled { get; set; } = false;
    }
}
