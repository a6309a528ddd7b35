/*
 * Holds one image sensor's aiming and coverage numbers, identified by an index, plus a
 * corridor-format flag. None of the values are checked.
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

        public bool corridorFormat { get; set; }

        public double tiltAngle { get; set; }
    }
}
