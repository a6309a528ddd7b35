/*
 * Holds one recording or viewing configuration as Json.NET-mapped fields: frame rate, compression,
 * day and night motion levels and trigger times, a schedule, encoding and resolution. Null fields
 * are left out of the JSON, except for the schedule.
 */
#nullable disable
namespace PelteDex.CommonFunctions.SiteDesigner
{
  using Newtonsoft.Json;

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
    /// Without NullValueHandling.Ignore this uses the serializer's null handling, which by default
    /// writes "schedule": null when the value is unset.
    /// </summary>
    [JsonProperty("schedule")]
    public string Schedule { get; set; }

    [JsonProperty("videoEncoding", NullValueHandling = NullValueHandling.Ignore)]
    public string VideoEncoding { get; set; }

    [JsonProperty("resolution", NullValueHandling = NullValueHandling.Ignore)]
    public string Resolution { get; set; }
  }
}
#nullable restore
