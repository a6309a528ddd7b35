/*
 * DHCP flag paired with an IPv4 configuration for one device.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Networksetting
{
    public bool dhcp { get; set; }

    public Ipv4 ipV4 { get; set; }
}
