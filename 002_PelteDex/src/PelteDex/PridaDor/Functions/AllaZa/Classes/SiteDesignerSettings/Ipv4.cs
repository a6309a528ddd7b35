/*
 * Holds IPv4 settings: an address array, subnet mask and default router.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Ipv4
    {
        public string[] addresses { get; set; }
        public string subnetMask { get; set; }
        public string defaultRouter { get; set; }
    }
}
