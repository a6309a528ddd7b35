// Stand-in for DevExpress.Utils.Drawing.ObjectState (paint state of an element; callers import the namespace only).
using System;

namespace DevExpress.Utils.Drawing
{
    [Flags]
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}
