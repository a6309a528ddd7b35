/*
 * Adds a Revit element, a selection flag and text properties to AxisBasicCamera, annotated for
 * grids that read component-model attributes.
 */
using Autodesk.Revit.DB;
using System.ComponentModel;
using System;

namespace PelteDex.PridaDor.Functions
{
    public class AxisBasicCameraExtended : AxisBasicCamera
    {
        /// <summary>
        /// Browsable(false) keeps the raw Revit element out of such grids.
        /// </summary>
        [Browsable(false)]
        public global::Autodesk.Revit.DB.Element Element { get; set; }

        public bool Selected { get; set; }
        public string Family { get; set; }
        public string Type { get; set; }

        public string CameraName { get;  set; }

        [DisplayName("Camera Number")]
        public string Id { get; set; }

        public string Level { get; set; }

        [Browsable(false)]
        public string Name { get; set; }
    }
}
