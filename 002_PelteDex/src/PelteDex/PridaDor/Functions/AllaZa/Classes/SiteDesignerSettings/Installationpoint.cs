/*
 * Models an installation point by height, identifiers, revision, location, color and parent links,
 * plus separate lists of image sensors, radars, speakers and environmental sensors.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Installationpoint
    {
        public double height { get; set; }
        public string id { get; set; }
        public string linkedId { get; set; }
        public string revision { get; set; }
        public Location location { get; set; }
        public string color { get; set; }
        public string itemId { get; set; }
        public string parentItemId { get; set; }
        public string parentInstallationPointId { get; set; }
        /// <summary>
        /// Each device list starts empty rather than null, so callers can add or iterate at once,
        /// though a setter can still assign null.
        /// </summary>
        public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();
        public List<Radar> radars { get; set; } = new List<Radar>();
        public List<Speaker> speakers { get; set; } = new List<Speaker>();
        public List<EnvironmentalSensor> environmentalSensors { get; set; } = new List<EnvironmentalSensor>();
    }
}
