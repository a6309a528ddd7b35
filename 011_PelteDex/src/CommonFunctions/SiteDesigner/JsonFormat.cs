/*
 * Picks the layout ToJson writes: compact, four-space indented or tab-indented.
 */
namespace PelteDex.CommonFunctions.SiteDesigner
{
	public enum JsonFormat
	{
		None,
		Pretty,
		PrettyTabbed
	}
}
