/*
 * Holds one Revit element together with descriptive text and a selection flag, extending
 * AxisBasicCamera with plain get/set properties. Each property reads and writes its own private
 * field with no checks, so null or empty strings are stored as given and nothing keeps the strings
 * in step with the element. Attributes from System.ComponentModel control how these properties
 * appear in grids or editors that honour them.
 */
using Autodesk.Revit.DB;
using System;

namespace PelteDex.PridaDor.Functions
{
    public class AxisBasicCameraExtended : AxisBasicCamera
    {
         /// <summary>
         /// The backing fields are hidden from the debugger's variable windows, so each value shows
         /// up once, through its public property.
         /// </summary>
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Element element;
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool selected;
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string family;
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string type;
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string cameraName;
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string id;
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string level;
         [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;
        /// <summary>
        /// Browsable(false) keeps the raw Revit element out of property grids that honour the
        /// attribute, while code can still read and set it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Autodesk.Revit.DB.Element Element
        {
            get
            {
                return this.element;
            }
            set
            {
                this.element = value;
            }
        }
        /// <summary>
        /// Selected is only a stored flag: setting it changes nothing on the Revit element or on
        /// the document's selection.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }
        public string Family
        {
            get
            {
                return this.family;
            }
            set
            {
                this.family = value;
            }
        }
        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public string CameraName
        {
            get
            {
                return this.cameraName;
            }
            set
            {
                this.cameraName = value;
            }
        }
        /// <summary>
        /// Components that read DisplayName label this column Camera Number, while code still
        /// refers to it as Id.
        /// </summary>
        [System.ComponentModel.DisplayName("Camera Number")]
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        public string Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }
        /// <summary>
        /// Like Element, Name is hidden from property grids, so it is normally set and read only
        /// from code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
