/*
 * Holds the frame rate, resolution, compression, a schedule id, the encoding, and estimates of
 * bandwidth and storage for one recording setup. No defaults are set.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Continuous
    {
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
