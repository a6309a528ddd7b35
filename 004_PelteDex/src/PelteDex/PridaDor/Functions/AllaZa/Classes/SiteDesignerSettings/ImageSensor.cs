/*
 * Plain settable holder for one image sensor's numeric settings and a corridor flag; nothing here
 * checks ranges.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Imagesensor
{
	/// <summary>
	/// Integer position of this sensor; nothing here checks uniqueness.
	/// </summary>
	public int index { get; set; }

	public double targetDistance { get; set; }

	public double targetHeight { get; set; }

	public double rotation { get; set; }

	public double horizontalFov { get; set; }

	public double verticalFov { get; set; }

	public bool corridorFormat { get; set; }

	public double tiltAngle { get; set; }
}
