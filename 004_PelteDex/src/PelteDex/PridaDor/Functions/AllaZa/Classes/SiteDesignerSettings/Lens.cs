/*
 * Three-value lens record (piaId, name, sensorIndex) whose JSON property order is fixed by
 * explicit Order values.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Lens
{
    /// <summary>
    /// The only constructor takes all three values, so a Lens cannot be created without supplying
    /// them.
    /// </summary>
    public Lens(long? piaId, string name, int sensorIndex)
    {
        this.piaId = piaId;
        this.name = name;
        this.sensorIndex = sensorIndex;
    }

    [JsonProperty(Order = 100)] public long? piaId { get; set; }

    [JsonProperty(Order = 101)] public string name { get; set; }

    [JsonProperty(Order = 102)] public int sensorIndex { get; set; }
}
