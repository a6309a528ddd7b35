/*
 * Image bounds, given as optional bottom-right and top-left corners.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Imagebounds
{
	public Bottomright? bottomRight { get; set; }

	public Topleft? topLeft { get; set; }
}
