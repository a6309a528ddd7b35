/*
 * Holds address strings, subnet mask and default router as unparsed text.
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
