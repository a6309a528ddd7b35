/*
 * Holds two corner objects, bottom-right and top-left, with no logic.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Imagebounds
{
	public Bottomright bottomRight { get; set; }

	public Topleft topLeft { get; set; }
}
