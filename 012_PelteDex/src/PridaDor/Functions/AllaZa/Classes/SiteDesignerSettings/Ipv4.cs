/*
 * Holds IPv4 settings as strings: an array of addresses, a subnet mask and a default router,
 * stored without format checks.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Ipv4
    {
        public string[] addresses
        {
            get;
            set;
        }

        public string subnetMask
        {
            get;
            set;
        }

        public string defaultRouter
        {
            get;
            set;
        }
    }
}
