/*
 * ContinuousRecording holds the settings for one video stream mode: frame rate, compression, day
 * and night motion and trigger values, encoding and resolution. Child uses it for its
 * triggeredRecording, continuousRecording and liveView keys. Null values are dropped from the
 * output for every property except schedule.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#nullable enable
#pragma warning disable CS8618
#pragma warning disable CS8601

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class ContinuousRecording
{
    [JsonProperty("frameRate", NullValueHandling = NullValueHandling.Ignore)]
    public long? FrameRate { get; set; }

    [JsonProperty("compression", NullValueHandling = NullValueHandling.Ignore)]
    public long? Compression { get; set; }

    [JsonProperty("dayMotion", NullValueHandling = NullValueHandling.Ignore)]
    public long? DayMotion { get; set; }

    [JsonProperty("dayTriggerTime", NullValueHandling = NullValueHandling.Ignore)]
    public long? DayTriggerTime { get; set; }

    [JsonProperty("nightMotion", NullValueHandling = NullValueHandling.Ignore)]
    public long? NightMotion { get; set; }

    [JsonProperty("nightTriggerTime", NullValueHandling = NullValueHandling.Ignore)]
    public long? NightTriggerTime { get; set; }

    /// <summary>
    /// Schedule has no null handling set, so Newtonsoft's default of including nulls applies. A
    /// null Schedule is written as "schedule": null, and a JSON null clears it on read.
    /// </summary>
    [JsonProperty("schedule")]
    public string? Schedule { get; set; }

    [JsonProperty("videoEncoding", NullValueHandling = NullValueHandling.Ignore)]
    public string? VideoEncoding { get; set; }

    [JsonProperty("resolution", NullValueHandling = NullValueHandling.Ignore)]
    public string? Resolution { get; set; }
}
