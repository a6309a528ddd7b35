/*
 * Declares plain data classes whose properties map to fixed JSON keys through Newtonsoft.Json
 * attributes, so a serializer can write nested site-design objects such as an encoder or main unit
 * holding its filter. Most properties carry NullValueHandling.Ignore, so a null value drops its
 * key from the output, while value-typed properties cannot be null and are always written.
 * Initializers set the values that appear when a caller assigns nothing.
 */
using Autodesk.Revit.DB;
using Newtonsoft.Json;
using System.Text;
using System.Text.Json.Nodes;
using System.Windows.Forms;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Every numeric field here is nullable, so any one left unset is left out of the JSON rather
    /// than written as 0.
    /// </summary>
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
        /// Schedule sets no null handling of its own, so a null schedule follows the serializer's
        /// default null handling instead of being dropped like its neighbours.
        /// </summary>
        [JsonProperty("schedule")]
        public string Schedule { get; set; }

        [JsonProperty("videoEncoding", NullValueHandling = NullValueHandling.Ignore)]
        public string VideoEncoding { get; set; }

        [JsonProperty("resolution", NullValueHandling = NullValueHandling.Ignore)]
        public string Resolution { get; set; }
    }

    public class Door
    {
        /// <summary>
        /// Because int cannot be null, Ignore never applies here: the key is always written, as 1
        /// unless a caller changes it.
        /// </summary>
        [JsonProperty("nbrOfLocks", NullValueHandling = NullValueHandling.Ignore)]
        public int nbrOfLocks { get; set; } = 1;
    }

    public class Encoder
    {
        /// <summary>
        /// Initialised to a fresh filter, so a new Encoder serializes with a filter object of one
        /// channel and both flags false rather than with no filter key.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public EncoderFilter Filter { get; set; } = new EncoderFilter();
    }
    public class EncoderFilter
    {
        [JsonProperty("blade", NullValueHandling = NullValueHandling.Ignore)]
        public bool Blade { get; set; }

        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public int Channels { get; set; } = 1;

        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool TwoWayAudio { get; set; }

        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsChannelsActive { get; set; }
    }

    public class Lens
    {
        /// <summary>
        /// Starts at 0 rather than null, so sensorIndex is written as 0 unless a caller sets it to
        /// null, which removes the key.
        /// </summary>
        [JsonProperty("sensorIndex", NullValueHandling = NullValueHandling.Ignore)]
        public int? SensorIndex { get; set; } = 0;
    }

    public class MainUnit
    {
        /// <summary>
        /// With no initializer, Filter stays null and the filter key is omitted until a caller
        /// assigns one.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnitFilter Filter { get; set; }
    }

    public class MainUnitFilter
    {
        /// <summary>
        /// Each field is nullable, so only the criteria a caller sets reach the JSON; setting just
        /// Channels to 4 yields a filter object holding only channels with value 4.
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public long? Channels { get; set; }

        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool? TwoWayAudio { get; set; }

        /// <summary>
        /// The JSON key keeps the upper-case WDR prefix, unlike the C# property name.
        /// </summary>
        [JsonProperty("WDRTechnology", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WdrTechnology { get; set; }

        [JsonProperty("ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RuggedizedEn50155 { get; set; }

        [JsonProperty("alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AlarmInputsOutputs { get; set; }

        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsChannelsActive { get; set; }
    }

    /// <summary>
    /// Each section is a CustomItemPrices value omitted when null, so only the sections a caller
    /// fills appear in the serialized override.
    /// </summary>
    public class ProfileOverride
    {
        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Scenario { get; set; }

        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices TriggeredRecording { get; set; }

        /// <summary>
        /// Typed as CustomItemPrices, not as the ContinuousRecording class declared in this
        /// namespace.
        /// </summary>
        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices ContinuousRecording { get; set; }

        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices LiveView { get; set; }

        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Storage { get; set; }

        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Audio { get; set; }

        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Zipstream { get; set; }
    }
}
