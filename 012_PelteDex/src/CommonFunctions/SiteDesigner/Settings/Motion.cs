/*
 * Plain data holder for one recording mode's stream settings (frame rate, resolution, compression,
 * encoding, schedule) and its estimated bandwidth and storage.
 */
using Newtonsoft.Json;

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
