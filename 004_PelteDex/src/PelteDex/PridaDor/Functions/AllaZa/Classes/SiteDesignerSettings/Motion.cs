/*
 * Settings for one recording mode: frame rate, resolution, compression, schedule, encoding and
 * estimated bandwidth and storage.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Motion
{
    public double fps { get; set; }

    public Resolution resolution { get; set; }

    public double compression { get; set; }

    public string scheduleId { get; set; }

    public string videoEncoding { get; set; }

    /// <summary>
    /// Units follow the names, kilobits here and gigabytes below.
    /// </summary>
    public double estimatedBandwidthKbit { get; set; }

    public double estimatedStorageGB { get; set; }
}
