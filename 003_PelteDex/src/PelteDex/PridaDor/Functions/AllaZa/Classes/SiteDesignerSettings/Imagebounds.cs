/*
 * Pairs a topLeft and bottomRight corner; their order is not checked.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class Imagebounds
	{
		public Bottomright bottomRight { get; set; }

		public Topleft topLeft { get; set; }
	}
}
