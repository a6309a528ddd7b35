/*
 * Groups motion settings: a frame rate, a Resolution, a compression value, schedule and encoding
 * strings, and two estimate fields. Numbers start at zero, strings at null, and resolution at a
 * fresh Resolution, so resolution.horizontal can be read on a new Motion without a null check.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Motion
    {
        private double _fps = new double();
        public double fps
        {
            get { return this._fps; }
            set { this._fps = value; }
        }
        private Resolution _resolution = new Resolution();
        public Resolution resolution
        {
            get { return this._resolution; }
            set { this._resolution = value; }
        }
        private double _compression = new double();
        public double compression
        {
            get { return this._compression; }
            set { this._compression = value; }
        }
        private string _scheduleId;
        public string scheduleId
        {
            get { return this._scheduleId; }
            set { this._scheduleId = value; }
        }
        private string _videoEncoding;
        public string videoEncoding
        {
            get { return this._videoEncoding; }
            set { this._videoEncoding = value; }
        }
        /// <summary>
        /// Both estimates are stored as given; nothing here derives them from fps, resolution or
        /// compression, so changing those fields leaves the estimates unchanged.
        /// </summary>
        private double _estimatedBandwidthKbit = new double();
        public double estimatedBandwidthKbit
        {
            get { return this._estimatedBandwidthKbit; }
            set { this._estimatedBandwidthKbit = value; }
        }
        private double _estimatedStorageGB = new double();
        public double estimatedStorageGB
        {
            get { return this._estimatedStorageGB; }
            set { this._estimatedStorageGB = value; }
        }
    }
}
