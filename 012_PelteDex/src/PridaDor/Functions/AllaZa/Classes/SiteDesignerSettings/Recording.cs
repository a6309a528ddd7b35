/*
 * Collects the recording settings of one device: continuous, motion, storage, audio and zipstream
 * objects, plus a live value and sensorType and scenario strings. Each typed sub-object is created
 * up front, so chains such as recording.motion.fps work on a fresh instance without null checks.
 * The strings start null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Recording
    {
        private Continuous _continuous = new Continuous();
        public Continuous continuous
        {
            get { return this._continuous; }
            set { this._continuous = value; }
        }
        private Motion _motion = new Motion();
        public Motion motion
        {
            get { return this._motion; }
            set { this._motion = value; }
        }
        /// <summary>
        /// live is typed as object and has no initializer, so unlike its siblings it starts null
        /// and accepts a value of any type.
        /// </summary>
        private object _live;
        public object live
        {
            get { return this._live; }
            set { this._live = value; }
        }
        private Storage _storage = new Storage();
        public Storage storage
        {
            get { return this._storage; }
            set { this._storage = value; }
        }
        private Audio _audio = new Audio();
        public Audio audio
        {
            get { return this._audio; }
            set { this._audio = value; }
        }
        private Zipstream _zipstream = new Zipstream();
        public Zipstream zipstream
        {
            get { return this._zipstream; }
            set { this._zipstream = value; }
        }
        private string _sensorType;
        public string sensorType
        {
            get { return this._sensorType; }
            set { this._sensorType = value; }
        }
        private string _scenario;
        public string scenario
        {
            get { return this._scenario; }
            set { this._scenario = value; }
        }
    }
}
