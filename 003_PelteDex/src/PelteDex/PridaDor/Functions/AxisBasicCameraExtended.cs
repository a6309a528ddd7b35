using Autodesk.Revit.DB;

using System.ComponentModel;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Row model for one placed camera, shown in grids and property panels. Element and Name carry
    /// Browsable(false), so PropertyGrid-style views hide them. Id is shown under the caption
    /// "Camera Number" through DisplayName, so users see it under that label rather than as Id.
    /// </summary>
    public class AxisBasicCameraExtended : AxisBasicCamera
    {
        #region public properties
        /// <summary>
        /// Gets and sets the Camera's Element.
        /// </summary>
        [Browsable(false)]
        public Element Element { get; set; }

        /// <summary>
        /// Gets and sets whether the Camera is selected or not.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets and sets the Camera's family name.
        /// </summary>
        public string Family { get; set; }

        /// <summary>
        /// Gets and sets the Camera's type name.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the camera's name.
        /// </summary>  
        public string CameraName { get; set; }

        /// <summary>
        /// Gets or sets the camera's id.
        /// </summary>
        [DisplayName("Camera Number")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the camera's level
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// Gets or sets the camera's name.
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }
        #endregion
    }
}
