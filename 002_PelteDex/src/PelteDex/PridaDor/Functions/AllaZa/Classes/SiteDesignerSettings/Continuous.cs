/*
 * Plain data for continuous recording settings. Without JsonProperty attributes, its properties
 * serialize under their own names, and nothing here checks the values.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Continuous
{
    public double fps { get; set; }

    public Resolution resolution { get; set; }

    public double compression { get; set; }

    public string scheduleId { get; set; }

    public string videoEncoding { get; set; }

    public double estimatedBandwidthKbit { get; set; }

    public double estimatedStorageGB { get; set; }

    public bool averageBitrate { get; set; }
}
