/*
 * Holds IPv4 settings as strings: an array of addresses, a subnet mask and a default router.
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
