/*
 * Adds to AxisBasicCamera a Revit element link, a selection flag and descriptive strings, with
 * attributes that shape how property grids show them.
 */
using Autodesk.Revit.DB;
using System.ComponentModel;

namespace PelteDex.PridaDor.Functions
{
    public class AxisBasicCameraExtended : AxisBasicCamera
    {
        /// <summary>
        /// Hidden from property grids, so the Revit element object does not appear beside the text
        /// fields.
        /// </summary>
        [Browsable(false)]
        public Element Element { get; set; }

        public bool Selected { get; set; }
        public string Family { get; set; }
        public string Type { get; set; }

        public string CameraName { get; set; }

        [DisplayName("Camera Number")]
        public string CameraNumber { get; set; }
        public string Level { get; set; }

        [Browsable(false)]
        public string Name { get; set; }
    }
}
