// Stand-in for DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs: the element under the mouse for which a tool tip is asked.
// the element under the mouse for which a tool tip is asked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control selectedControl, object selectedObject, Point controlMousePosition)
        {
            SelectedControl = selectedControl; SelectedObject = selectedObject; ControlMousePosition = controlMousePosition;
        }

        public Control SelectedControl { get; }
        public object SelectedObject { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }
}
