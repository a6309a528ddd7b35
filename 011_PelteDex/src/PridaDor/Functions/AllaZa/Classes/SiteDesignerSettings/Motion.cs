/*
 * Groups motion recording settings: frame rate, resolution, compression, schedule id, video
 * encoding, and estimated bandwidth in kbit and storage in GB.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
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
