/*
 * Describes a mounting point by its height, location, color and identifiers, including links to a
 * parent item and a parent installation point. It lists the image sensors, radars and speakers
 * placed there.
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
        /// These three lists start empty so callers can add to them directly, unless JSON input
        /// sets them to null.
        /// </summary>
        public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();
        public List<Radar> radars { get; set; } = new List<Radar>();
        public List<Speaker> speakers { get; set; } = new List<Speaker>();
    }
}
