/*
 * Json.NET model of audio settings with two flags, "liveViewEnabled" and "recordingEnabled", each
 * left out of the output when null.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class Audio
{

    /// <summary>
    /// The flags are nullable, so an unset value stays distinct from an explicit false and is not
    /// written.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool? _liveViewEnabled;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool? _recordingEnabled;

    [JsonProperty("liveViewEnabled", NullValueHandling = NullValueHandling.Ignore)]
    public bool? LiveViewEnabled
    {
        get
        {
            return this._liveViewEnabled;
        }
        set
        {
            this._liveViewEnabled = value;
        }
    }

    [JsonProperty("recordingEnabled", NullValueHandling = NullValueHandling.Ignore)]
    public bool? RecordingEnabled
    {
        get
        {
            return this._recordingEnabled;
        }
        set
        {
            this._recordingEnabled = value;
        }
    }
}
