/*
 * Describes one image sensor by index, target distance and height, rotation, horizontal and
 * vertical field of view, tilt angle and a corridor format flag.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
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
        public double tiltAngle { get; set; }
    }
}
