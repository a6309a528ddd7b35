/*
 * Pairs a dhcp flag with an Ipv4 settings object.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Networksetting
    {
        public bool dhcp { get; set; }
        public Ipv4 ipV4 { get; set; }
    }
}
