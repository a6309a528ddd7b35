/*
 * IPv4 addressing for a device: addresses, subnet mask and default router.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Ipv4
    {
        public string[] addresses { get; set; }
        public string subnetMask { get; set; }
        public string defaultRouter { get; set; }
    }
}
