/*
 * Holds one camera record on top of AxisBasicCamera: a Revit Element, a selection flag and several
 * display strings, each in a plain get/set property over a private field. Attributes shape how a
 * property grid or binding UI shows the record: backing fields are hidden from the debugger,
 * Element and Name are not browsable, and Id is labeled "Camera Number". Setters store values
 * unchanged, including null, and raise no events.
 */
using System.ComponentModel;
using System.Diagnostics;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class AxisBasicCameraExtended : AxisBasicCamera
    {
        /// <summary>
        /// Never keeps the backing fields out of debugger views, so each value appears once,
        /// through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element element;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool selected;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string family;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cameraName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// The Revit element stays out of browsable columns, but code can still read and replace
        /// it.
        /// </summary>
        [Browsable(false)]
        public Element Element
        {
            get
            {
                return element;
            }
            set
            {
                element = value;
            }
        }

        /// <summary>
        /// A plain flag: nothing here ties it to Element or clears it.
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }

        public string Family
        {
            get
            {
                return family;
            }
            set
            {
                family = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public string CameraName
        {
            get
            {
                return cameraName;
            }
            set
            {
                cameraName = value;
            }
        }

        /// <summary>
        /// The number is kept as a string, so it compares as text, for example "10" before "9".
        /// </summary>
        [DisplayName("Camera Number")]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Level
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }

        /// <summary>
        /// Name is hidden while CameraName stays visible; they are separate fields, and nothing
        /// here keeps them equal.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }
}
