/*
 * Collects per-device property sets, one object per device kind, each keyed by the JSON name in
 * its attribute. Camera, Speaker, RadarDetector, PAC, PeopleCounter, Encoder, Decoder, Lens and
 * Environment start as new empty instances, while SensorUnit, MainUnit, Door, Alerter, Accessory
 * and DoorController start null.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class Properties
{
    /// <summary>
    /// Reuses the Camera type, so a sensor unit carries the same fields as a camera.
    /// </summary>
    [JsonProperty("sensorUnit", NullValueHandling = NullValueHandling.Ignore)]
    public Camera SensorUnit { get; set; }

    [JsonProperty("mainUnit", NullValueHandling = NullValueHandling.Ignore)]
    public MainUnit MainUnit { get; set; }

    /// <summary>
    /// Because nulls are ignored, a JSON null here does not clear this default instance, and a
    /// freshly built Properties writes an object for this key even when nothing was set.
    /// </summary>
    [JsonProperty("camera", NullValueHandling = NullValueHandling.Ignore)]
    public Camera Camera { get; set; } = new();

    [JsonProperty("door", NullValueHandling = NullValueHandling.Ignore)]
    public Door Door { get; set; }

    [JsonProperty("speaker", NullValueHandling = NullValueHandling.Ignore)]
    public Speaker Speaker { get; set; } = new();

    [JsonProperty("radarDetector", NullValueHandling = NullValueHandling.Ignore)]
    public RadarDetector RadarDetector { get; set; } = new();

    [JsonProperty("alerter", NullValueHandling = NullValueHandling.Ignore)]
    public Alerter Alerter { get; set; }

    [JsonProperty("pac", NullValueHandling = NullValueHandling.Ignore)]
    public PAC PAC { get; set; } = new();

    [JsonProperty("peopleCounter", NullValueHandling = NullValueHandling.Ignore)]
    public PeopleCounter PeopleCounter { get; set; } = new();

    [JsonProperty("encoder", NullValueHandling = NullValueHandling.Ignore)]
    public Encoder Encoder { get; set; } = new();

    [JsonProperty("decoder", NullValueHandling = NullValueHandling.Ignore)]
    public Decoder Decoder { get; set; } = new();

    [JsonProperty("lens", NullValueHandling = NullValueHandling.Ignore)]
    public Lens Lens { get; set; } = new();

    [JsonProperty("environment", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices Environment { get; set; } = new();

    [JsonProperty("accessory", NullValueHandling = NullValueHandling.Ignore)]
    public Accessory Accessory { get; set; }

    [JsonProperty("doorController", NullValueHandling = NullValueHandling.Ignore)]
    public DoorController DoorController { get; set; }
}
