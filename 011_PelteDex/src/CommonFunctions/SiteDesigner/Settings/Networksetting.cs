/*
 * Holds a DHCP flag together with the IPv4 settings.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{



    public class Networksetting

    {

        public bool dhcp { get; set; }

        public Ipv4 ipV4 { get; set; }



    }

}
