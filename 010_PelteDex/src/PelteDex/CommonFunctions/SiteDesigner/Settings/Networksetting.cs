/*
 * Device network settings: a DHCP flag and static IPv4 addressing.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Networksetting
    {
        public bool dhcp { get; set; }
        public Ipv4 ipV4 { get; set; }
    }
}
