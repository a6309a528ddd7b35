/*
 * Holds per-stream values: frame rate, resolution, compression, schedule id, encoding, estimated
 * bandwidth in kbit, estimated storage in GB, and an average-bitrate flag.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class Continuous {
        public double fps { get; set; }
        public Resolution resolution { get; set; }
        public double compression { get; set; }
        public string scheduleId { get; set; }
        public string videoEncoding { get; set; }
        public double estimatedBandwidthKbit { get; set; }
        public double estimatedStorageGB { get; set; }
        public bool averageBitrate { get; set; }
    }
}
