using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

/// <summary>
/// NotificationItem object holding the information about notification
/// </summary>
internal sealed class NotificationItem
{
    /// <summary>
    /// Variable Feature
    /// </summary>
    private string _Feature;
    /// <summary>
    /// Method:
    /// Property method for the _Feature
    /// </summary>
    [JsonPropertyName("feature")]
    public string Feature
    {
        // The JsonPropertyName attributes belong to System.Text.Json. Newtonsoft.Json, which the
        // methods below use, ignores them, so ToJson writes the declared names such as "Feature".
        get { return this._Feature; }
        set { this._Feature = value; }
    }
    /// <summary>
    /// Variable Title
    /// </summary>
    private string _Title;
    /// <summary>
    /// Method:
    /// Property method for the _Title
    /// </summary>
    [JsonPropertyName("title")]
    public string Title
    {
        get { return this._Title; }
        set { this._Title = value; }
    }
    /// <summary>
    /// Variable Message
    /// </summary>
    private string _Message;
    /// <summary>
    /// Method:
    /// Property method for the _Message
    /// </summary>
    [JsonPropertyName("message")]
    public string Message
    {
        get { return this._Message; }
        set { this._Message = value; }
    }
    /// <summary>
    /// Variable Date
    /// </summary>
    private DateTime _Date;
    /// <summary>
    /// Method:
    /// Property method for the _Date
    /// </summary>
    [JsonPropertyName("date")]
    public DateTime Date
    {
        // When the JSON has no date, this stays DateTime.MinValue.
        get { return this._Date; }
        set { this._Date = value; }
    }
    /// <summary>
    /// Variable Debug
    /// </summary>
    private bool _Debug = false;
    /// <summary>
    /// Method:
    /// Property method for the _Debug
    /// </summary>
    [JsonPropertyName("debug")]
    public bool Debug
    {
        // Defaults to false when the JSON has no debug field.
        get { return this._Debug; }
        set { this._Debug = value; }
    }

    /// <summary>
    /// Newtonsoft matches property names case-insensitively, so lower-case keys such as "feature"
    /// still bind here. Returns null when the JSON is the literal null.
    /// </summary>
    public static NotificationItem FromJson(string value)
    {
        NotificationItem result = default(NotificationItem);

        // convert from Json to Class object
        NotificationItem conversionResult = JsonConvert.DeserializeObject(value, typeof(NotificationItem)) as NotificationItem;

        // A null result from the conversion leaves result at its default, which is null.
        if (conversionResult != default(NotificationItem))
        {
            result = conversionResult;
        }

        return result;
    }

    /// <summary>
    /// A JSON array becomes a list. A JSON null gives null, not an empty list.
    /// </summary>
    public static List<NotificationItem> ListFromJson(string value)
    {
        List<NotificationItem> result = default(List<NotificationItem>);

        // convert from Json to Class object
        List<NotificationItem> conversionResult = JsonConvert.DeserializeObject(value, typeof(List<NotificationItem>)) as List<NotificationItem>;

        if (conversionResult != default(List<NotificationItem>))
        {
            result = conversionResult;
        }

        return result;
    }

    /// <summary>
    /// Method:
    /// Serializes current object to JSON string.
    /// </summary>
    public string ToJson()
    {
        // get json string.
        return JsonConvert.SerializeObject(this);
    }
}
