// Stand-in for DevExpress.Utils.EditorShowMode: when a cell editor opens.
using System;
namespace DevExpress.Utils
{
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
}
