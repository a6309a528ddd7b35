/*
 * Settings for one continuous recording stream: frame rate, resolution, compression, encoding, a
 * schedule referenced by id, and estimated bandwidth in kbit and storage in GB.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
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
