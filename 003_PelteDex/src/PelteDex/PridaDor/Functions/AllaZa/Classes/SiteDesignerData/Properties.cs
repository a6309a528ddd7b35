/*
 * Holds the settings for one site designer item as a single JSON object, with one optional member
 * per kind of device or item. Members that start as new() instances are always written as objects,
 * even when the input lacks them. Members left null, such as door, accessory and doorController,
 * are left out of the output unless they are set.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Properties
{
    /// <summary>
    /// sensorUnit reuses the Camera type, so it is read and written with the same shape as camera.
    /// </summary>
    [JsonProperty("sensorUnit", NullValueHandling = NullValueHandling.Ignore)]
    public Camera SensorUnit { get; set; }

    [JsonProperty("mainUnit", NullValueHandling = NullValueHandling.Ignore)]
    public MainUnit MainUnit { get; set; }

    /// <summary>
    /// With NullValueHandling.Ignore, a JSON null for camera is skipped when reading, so this new
    /// instance stays in place rather than becoming null.
    /// </summary>
    [JsonProperty("camera", NullValueHandling = NullValueHandling.Ignore)]
    public Camera Camera { get; set; } = new();
    
    [JsonProperty("door", NullValueHandling = NullValueHandling.Ignore)]
    public Door Door { get; set; } = null;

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

    /// <summary>
    /// The environment key maps to a CustomItemPrices object, not to a type of its own.
    /// </summary>
    [JsonProperty("environment", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices Environment { get; set; } = new();

    [JsonProperty("accessory", NullValueHandling = NullValueHandling.Ignore)]
    public Accessory Accessory { get; set; } = null;

    [JsonProperty("doorController", NullValueHandling = NullValueHandling.Ignore)]
    public DoorController DoorController { get; set; } = null;
}
