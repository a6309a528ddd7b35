/*
 * Holds a geographic position as lat and lng doubles.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
		public class Location
		{

				public double lat { get; set; }

				public double lng { get; set; }
		}
}
