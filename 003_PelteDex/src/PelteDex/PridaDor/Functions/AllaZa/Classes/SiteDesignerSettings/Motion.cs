// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Motion
{
    public double fps { get; set; }
    /// <summary>
    /// Unlike the numeric members, which default to zero, this reference stays null until it is
    /// assigned, so readers must check it.
    /// </summary>
    public Resolution resolution { get; set; }
    public double compression { get; set; }

    public string scheduleId { get; set; }

    public string videoEncoding { get; set; }

    public double estimatedBandwidthKbit { get; set; }

    public double estimatedStorageGB { get; set; }
}
