/*
 * Describes one lens by its nullable piaId, its name and its sensorIndex, and writes them to JSON
 * in that fixed order.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Lens
{
    /// <summary>
    /// Stores the arguments without checks, so piaId may be null.
    /// </summary>
    public Lens(long? piaId, string name, int sensorIndex)
    {
        this.piaId = piaId;
        this.name = name;
        this.sensorIndex = sensorIndex;
    }

    [JsonProperty(Order = 100)]
    public long? piaId { get; set; }

    [JsonProperty(Order = 101)]
    public string name { get; set; }

    [JsonProperty(Order = 102)]
    public int sensorIndex { get; set; }
}
