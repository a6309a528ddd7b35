/*
 * Video stream settings: frame rate, resolution, compression, schedule id, encoding, and estimated
 * bandwidth and storage.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Motion
    {
        public double fps { get; set; }
        public Resolution resolution { get; set; }
        public double compression { get; set; }
        public string scheduleId { get; set; }
        public string videoEncoding { get; set; }
        public double estimatedBandwidthKbit { get; set; }
        public double estimatedStorageGB { get; set; }
    }
}
