/*
 * Json.NET model of a camera entry that combines a CameraFilter, the name of an associated profile
 * and an optional ProfileOverride, each mapped to a camelCase key that is skipped on output when
 * null.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class Camera
{

    /// <summary>
    /// A new Camera already has an empty filter, so serializing it writes a filter object; only
    /// assigning null drops the key.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CameraFilter _filter = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _associatedProfile;

    /// <summary>
    /// This starts as null, so the "profileOverride" key is absent until a value is assigned.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ProfileOverride _profileOverride;

    [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
    public CameraFilter Filter
    {
        get
        {
            return this._filter;
        }
        set
        {
            this._filter = value;
        }
    }

    [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
    public string AssociatedProfile
    {
        get
        {
            return this._associatedProfile;
        }
        set
        {
            this._associatedProfile = value;
        }
    }

    [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
    public ProfileOverride ProfileOverride
    {
        get
        {
            return this._profileOverride;
        }
        set
        {
            this._profileOverride = value;
        }
    }
}
