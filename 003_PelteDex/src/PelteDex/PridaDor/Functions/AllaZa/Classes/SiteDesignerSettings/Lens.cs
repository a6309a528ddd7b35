using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Device lens entry. The Order values 100 to 102 fix the JSON output as piaId, name, sensorIndex.
/// </summary>
public class Lens
{
    /// <summary>
    /// Nullable, so a missing or null piaId in JSON stays null rather than becoming 0.
    /// </summary>
    [JsonProperty(Order = 100)] public long? piaId { get; set; }

    [JsonProperty(Order = 101)] public string name { get; set; }

    [JsonProperty(Order = 102)] public int sensorIndex { get; set; }

    /// <summary>
    ///     JSON CONSTRUCTOR!
    /// </summary>
    /// <param name="piaId"></param>
    /// <param name="name"></param>
    /// <param name="sensorIndex"></param>
    public Lens(long? piaId, string name, int sensorIndex)
    {
        this.piaId = piaId;
        this.name = name;
        this.sensorIndex = sensorIndex;
    }
}
