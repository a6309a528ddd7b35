namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Continuous recording settings, with defaults of 1 fps, compression 30 and H264.
    /// </summary>
    public class Continuous
    {
        /// <summary>framerate in range (0.1, 30]</summary>
        public double fps { get; set; } = 1;

        /// <summary>resolution in range declared in product PIA</summary>
        public Resolution resolution { get; set; }
        /// <summary>compression in range [0, 100]</summary>
        public double compression { get; set; } = 30;

        /// <summary>scheduleId in range [1, &gt;]</summary>
        public string scheduleId {  get; set; } 

        /// <summary>videoEncoding = [ “H264” | “H265” | “MJPEG”</summary>
        public string videoEncoding {  get; set; } = "H264";

        /// <summary>
        /// Both estimates start at zero until they are computed.
        /// </summary>
        public double estimatedBandwidthKbit { get; set; } = 0;
        public double estimatedStorageGB { get; set; } = 0;
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool averageBitrate { get; set; } = true;
    }
}
