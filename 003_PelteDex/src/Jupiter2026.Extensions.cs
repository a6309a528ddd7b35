/*
 * Builds a Revit ribbon push button description and defines a release-notice record that is read
 * from and written to JSON with Newtonsoft. The button takes its labels and command class from
 * StringLookup.cob ids, and its icons from a bundled bitmap.
 */
#region Assemblies
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
#endregion

#region Classes
internal sealed class PushButtonFactory
{
    public static PushButtonData CreatePushButton(string text)
    {
        // Revit reads these arguments as name, text, assembly path and command class name. The
        // same looked-up string serves as both the internal name and the visible label, while the
        // caller's text becomes the assembly path.
        var pushButtonData = new PushButtonData(StringLookup.cob(996020376), StringLookup.cob(996020376), text, StringLookup.cob(996084436));
        pushButtonData.ToolTip = StringLookup.cob(996084357);
        // The large and small images come from the same 32x32 bitmap.
        pushButtonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.General_Settings_32x32_yellow.GetHbitmap());
        pushButtonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.General_Settings_32x32_yellow.GetHbitmap());
        return pushButtonData;
    }
}

internal sealed class ReleaseNotice
{
    #region Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _feature;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _title;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _message;
    /// <summary>
    /// Holds DateTime.MinValue when the JSON has no "date" key.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _date;
    /// <summary>
    /// Stays false when the JSON omits "debug", because deserialization sets only the keys that are
    /// present.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _debug = false;
    #endregion

    #region Ctor
    public ReleaseNotice()
    {
    }
    #endregion

    #region Properties
    /// <summary>
    ///Feature
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("feature")]
    public string Feature
    {
        get => _feature;
        set => _feature = value;
    }

    /// <summary>
    ///Title
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("title")]
    public string Title
    {
        get => _title;
        set => _title = value;
    }

    /// <summary>
    ///Message
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("message")]
    public string Message
    {
        get => _message;
        set => _message = value;
    }

    /// <summary>
    /// Date
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("date")]
    public DateTime Date
    {
        get => _date;
        set => _date = value;
    }

    /// <summary>
    /// Debug
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("debug")]
    public bool Debug
    {
        get => _debug;
        set => _debug = value;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Returns null when the text is the JSON literal null. Newtonsoft matches keys such as
    /// "feature" to properties without regard to case.
    /// </summary>
    public static ReleaseNotice FromJson(string jsonText)
    {
        return JsonConvert.DeserializeObject(jsonText, typeof(ReleaseNotice)) as ReleaseNotice;
    }

    public static List<ReleaseNotice> FromJsonList(string jsonText)
    {
        return JsonConvert.DeserializeObject(jsonText, typeof(List<ReleaseNotice>)) as List<ReleaseNotice>;
    }

    public string ToJson()
    {
        // Writes every public property under its C# name, with Date in ISO 8601 form.
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    #endregion
}
#endregion
