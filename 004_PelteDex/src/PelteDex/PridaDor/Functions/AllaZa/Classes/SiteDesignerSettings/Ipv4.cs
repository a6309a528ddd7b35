/*
 * IPv4 settings as strings: address array, subnet mask, default router; unvalidated.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Ipv4
{
	public string[] addresses { get; set; }

	public string subnetMask { get; set; }

	public string defaultRouter { get; set; }
}
