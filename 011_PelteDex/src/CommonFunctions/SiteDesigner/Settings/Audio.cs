/*
 * Holds two audio switches, one for live view and one for recording. Both start as false until
 * they are set.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Audio
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _liveViewEnabled;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _recordingEnabled;

        public bool liveViewEnabled
        {
            get
            {
                return _liveViewEnabled;
            }
            set
            {
                _liveViewEnabled = value;
            }
        }

        public bool recordingEnabled
        {
            get
            {
                return _recordingEnabled;
            }
            set
            {
                _recordingEnabled = value;
            }
        }
    }
}
