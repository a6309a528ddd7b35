/*
 * Holds one profile: a sceneId, a resolution string, a retention time, a scheduleId and an active
 * recording share. The ints default to zero and the strings to null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Profile
    {
        private string _sceneId;
        public string sceneId
        {
            get { return this._sceneId; }
            set { this._sceneId = value; }
        }
        /// <summary>
        /// This resolution is a string, unlike Motion.resolution, which is a Resolution object, so
        /// values cannot be moved between the two directly.
        /// </summary>
        private string _resolution;
        public string resolution
        {
            get { return this._resolution; }
            set { this._resolution = value; }
        }
        private int _retentionTime = new int();
        public int retentionTime
        {
            get { return this._retentionTime; }
            set { this._retentionTime = value; }
        }
        private string _scheduleId;
        public string scheduleId
        {
            get { return this._scheduleId; }
            set { this._scheduleId = value; }
        }
        /// <summary>
        /// Stored as an int with no bounds check, so any value, including one outside 0 to 100, is
        /// kept as given.
        /// </summary>
        private int _activeRecordingInPercent = new int();
        public int activeRecordingInPercent
        {
            get { return this._activeRecordingInPercent; }
            set { this._activeRecordingInPercent = value; }
        }
    }
}
