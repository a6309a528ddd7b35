// Stand-in for DevExpress.XtraEditors.Controls.ButtonPredefines (kinds of editor buttons).
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinRight, SpinLeft, SpinUp, SpinDown,
        Minus, Plus, Redo, Undo, Delete, OK, DropDown, Search, Clear, Separator
    }
}
