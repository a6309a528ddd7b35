/*
 * Plain data classes with public get/set properties describing a site layout: placed images with
 * their size, bounds and geographic placement, installation points with lists of image sensors,
 * radars, speakers and environmental sensors, and IPv4 network settings. No logic lives here
 * besides one constructor, and objects nest by reference, so an Image holds an Imagebounds and a
 * Geolocation.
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
    public class Image
    {
        /// <summary>
        /// The integer height and width here sit beside the double width and height of the nested
        /// Geolocation.
        /// </summary>
        public int height { get; set; }
        public Imagebounds imageBounds { get; set; }
        public int width { get; set; }
        public string key { get; set; }
        public Geolocation geoLocation { get; set; }
        public string image { get; set; }
    }
    public class Imagebounds
    {
        public Bottomright bottomRight { get; set; }
        public Topleft topLeft { get; set; }
    }
    public class Imagesensor
    {
        public int index { get; set; }
        public double targetDistance { get; set; }
        public double targetHeight { get; set; }
        public double rotation { get; set; }
        public double horizontalFov { get; set; }
        public double verticalFov { get; set; }
        public bool corridorFormat { get; set; }
        public double tiltAngle { get; set; }
    }
    public class Installationpoint
    {
        /// <summary>
        /// The four lists start empty, so a new instance can be added to without null checks,
        /// though the setters can still replace a list with null.
        /// </summary>
        public Installationpoint()
        {
            this.imageSensors = new System.Collections.Generic.List<Imagesensor>();
            this.radars = new System.Collections.Generic.List<Radar>();
            this.speakers = new System.Collections.Generic.List<Speaker>();
            this.environmentalSensors = new System.Collections.Generic.List<EnvironmentalSensor>();
        }
        public double height { get; set; }
        public string id { get; set; }
        public string linkedId { get; set; }
        public string revision { get; set; }
        public Location location { get; set; }
        public string color { get; set; }
        public string itemId { get; set; }
        /// <summary>
        /// These parent links are plain strings, and nothing here checks that they match an
        /// existing id.
        /// </summary>
        public string parentItemId { get; set; }
        public string parentInstallationPointId { get; set; }
        public System.Collections.Generic.List<Imagesensor> imageSensors { get; set; }
        public System.Collections.Generic.List<Radar> radars { get; set; }
        public System.Collections.Generic.List<Speaker> speakers { get; set; }
        public System.Collections.Generic.List<EnvironmentalSensor> environmentalSensors { get; set; }
    }
    public class Ipv4
    {
        /// <summary>
        /// Unlike the lists above, this array has no default and stays null until assigned.
        /// </summary>
        public string[] addresses { get; set; }
        public string subnetMask { get; set; }
        public string defaultRouter { get; set; }
    }
}
