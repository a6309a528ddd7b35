/*
 * Plain settings record for one image sensor: its index, target distance and height, rotation,
 * both fields of view, and a corridor-format flag.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
		public class Imagesensor
		{

				public int index { get; set; }

				public double targetDistance { get; set; }

				public double targetHeight { get; set; }

				public double rotation { get; set; }

				public double horizontalFov { get; set; }

				public double verticalFov { get; set; }

				public bool corridorFormat { get; set; }
		}
}
