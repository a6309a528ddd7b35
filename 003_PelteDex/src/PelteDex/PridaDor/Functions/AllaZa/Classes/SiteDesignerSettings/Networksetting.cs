// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Network settings of a device. ipV4 may be null when the JSON omits it.
/// </summary>
public class Networksetting
{
    public bool dhcp { get; set; }
    public Ipv4 ipV4 { get; set; }
}
