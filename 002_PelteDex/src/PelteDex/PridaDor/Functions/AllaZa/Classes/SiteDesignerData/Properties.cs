/*
 * Holds one settings object per kind of device, each mapped to a camel-case JSON key through
 * Newtonsoft attributes. Every property ignores nulls: an unset member is left out when written,
 * and a JSON null leaves the current value in place when read. Members with an initializer are
 * therefore always written, at least as an empty object. SensorUnit, MainUnit, Alerter, Door,
 * Accessory and DoorController are written only once they are assigned.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Properties
{
    /// <summary>
    /// SensorUnit reuses the Camera type, so it carries the same fields as the camera entry but
    /// under the sensorUnit key.
    /// </summary>
    [global::Newtonsoft.Json.JsonProperty("sensorUnit", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Camera SensorUnit { get; set; }
    [global::Newtonsoft.Json.JsonProperty("mainUnit", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public MainUnit MainUnit { get; set; }
    [global::Newtonsoft.Json.JsonProperty("camera", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Camera Camera { get; set; } = new Camera();
    /// <summary>
    /// Door is set to null explicitly, so the door key stays out of the output until a value is
    /// assigned.
    /// </summary>
    [global::Newtonsoft.Json.JsonProperty("door", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Door Door { get; set; } = null;
    [global::Newtonsoft.Json.JsonProperty("speaker", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Speaker Speaker { get; set; } = new Speaker();
    [global::Newtonsoft.Json.JsonProperty("radarDetector", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public RadarDetector RadarDetector { get; set; } = new RadarDetector();
    [global::Newtonsoft.Json.JsonProperty("alerter", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Alerter Alerter { get; set; }
    [global::Newtonsoft.Json.JsonProperty("pac", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public PAC PAC { get; set; } = new PAC();
    [global::Newtonsoft.Json.JsonProperty("peopleCounter", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public PeopleCounter PeopleCounter { get; set; } = new PeopleCounter();
    [global::Newtonsoft.Json.JsonProperty("encoder", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Encoder Encoder { get; set; } = new Encoder();
    [global::Newtonsoft.Json.JsonProperty("decoder", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Decoder Decoder { get; set; } = new Decoder();
    [global::Newtonsoft.Json.JsonProperty("lens", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Lens Lens { get; set; } = new Lens();
    /// <summary>
    /// The environment key is held in a CustomItemPrices object, not in a type of its own name.
    /// </summary>
    [global::Newtonsoft.Json.JsonProperty("environment", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public CustomItemPrices Environment { get; set; } = new CustomItemPrices();
    [global::Newtonsoft.Json.JsonProperty("accessory", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public Accessory Accessory { get; set; } = null;
    [global::Newtonsoft.Json.JsonProperty("doorController", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public DoorController DoorController { get; set; } = null;
}
