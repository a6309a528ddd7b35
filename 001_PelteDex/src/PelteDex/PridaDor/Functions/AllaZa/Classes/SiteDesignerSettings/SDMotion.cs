/*
 * Recording groups the continuous, motion, storage, audio and zipstream settings. Motion holds
 * frame rate, resolution, compression, encoding and bandwidth and storage estimates. Lens can be
 * built only through its three-argument constructor.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Profile
{
    public string sceneId { get; set; }
    public string resolution { get; set; }
    public int retentionTime { get; set; }
    public string scheduleId { get; set; }
    public int activeRecordingInPercent { get; set; }
}

public class Motion
{
    public double fps { get; set; }
    public Resolution resolution { get; set; }
    public double compression { get; set; }
    public string scheduleId { get; set; }
    public string videoEncoding { get; set; }
    public double estimatedBandwidthKbit { get; set; }
    public double estimatedStorageGB { get; set; }
}

public class Recording
{
    public Continuous continuous { get; set; }
    public Motion motion { get; set; }
    /// <summary>
    /// Typed as object, so any JSON shape is accepted here; Newtonsoft deserializes a JSON object
    /// into it as a JObject.
    /// </summary>
    public object live { get; set; }
    public Storage storage { get; set; }
    public Audio audio { get; set; }
    public Zipstream zipstream { get; set; }
    public string sensorType { get; set; }
    public string scenario { get; set; }
}

public class MountingEnvironment
{
    public string id { get; set; }
    public string revision { get; set; }
    public long? piaId { get; set; }
    public string name { get; set; }
}

public class Lens
{
    /// <summary>
    /// Orders 100 to 102 fix the JSON output as piaId, name, then sensorIndex.
    /// </summary>
    [JsonProperty(Order = 100)]
    public long? piaId { get; set; }
    [JsonProperty(Order = 101)]
    public string name { get; set; }
    [JsonProperty(Order = 102)]
    public int sensorIndex { get; set; }
    /// <summary>
    /// With no parameterless constructor, Newtonsoft deserializes Lens through this one, matching
    /// the JSON property names to the parameter names.
    /// </summary>
    public Lens(long? piaId, string name, int sensorIndex)
    {
        this.piaId = piaId;
        this.name = name;
        this.sensorIndex = sensorIndex;
    }
}
