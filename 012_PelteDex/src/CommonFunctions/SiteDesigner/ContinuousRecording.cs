/*
 * Holds one set of recording or viewing settings for Newtonsoft.Json, and Child reuses it for its
 * triggeredRecording, continuousRecording and liveView keys. The numbers are nullable longs and
 * the strings stay unparsed, so no range or format is enforced here.
 */
namespace PelteDex.CommonFunctions.SiteDesigner
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    public class ContinuousRecording
    {
        /// <summary>
        /// Nullable fields marked Ignore are omitted while unset, so a partly filled object writes
        /// only the keys that were assigned.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("frameRate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> FrameRate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("compression", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> Compression { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dayMotion", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> DayMotion { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dayTriggerTime", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> DayTriggerTime { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nightMotion", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> NightMotion { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nightTriggerTime", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> NightTriggerTime { get; set; }

        /// <summary>
        /// Schedule alone has no NullValueHandling, so it follows the serializer's setting. With
        /// the default setting, a null schedule is written as "schedule": null instead of being
        /// dropped.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("schedule")]
        public string Schedule { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("videoEncoding", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VideoEncoding { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("resolution", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Resolution { get; set; }
    }
}
