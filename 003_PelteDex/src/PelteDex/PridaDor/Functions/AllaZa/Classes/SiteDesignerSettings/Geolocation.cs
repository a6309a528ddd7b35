/*
 * Holds a Position with width, height and angle as unchecked, settable values.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class Geolocation
	{
		public Position position { get; set; }

		public double width { get; set; }

		public double height { get; set; }

		public double angle { get; set; }
	}
}
