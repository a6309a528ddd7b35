/*
 * Holds an accessory's category string, left out of JSON when null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
public class Accessory
{
    [Newtonsoft.Json.JsonProperty("category", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string Category { get; set; }
}
