/*
 * Installation point on a map, with a height, a geographic location and the image sensors, radars
 * and speakers mounted at it.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Installationpoint
    {
        public double height { get; set; }
        public string id { get; set; }
        public string revision { get; set; }
        public Location location { get; set; }
        public string color { get; set; }
        public string itemId { get; set; }
        /// <summary>
        /// Each device list starts empty, so callers can add to it without a null check.
        /// </summary>
        public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();
        public List<Radar> radars { get; set; } = new List<Radar>();
        public List<Speaker> speakers { get; set; } = new List<Speaker>();
    }
}
