/*
 * A network setting: a DHCP flag plus an IPv4 block, listed per SettingsItem.
 */
using Newtonsoft.Json;
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Networksetting
    {
        public bool dhcp { get; set; }
        public Ipv4 ipV4 { get; set; }
    }
}
