// Stand-in for Autodesk.Revit.UI.RibbonItemType: the kinds of ribbon items.
namespace Autodesk.Revit.UI
{
    public enum RibbonItemType
    {
        PushButton,
        PulldownButton,
        SplitButton,
        ToggleButton,
        RadioButtonGroup,
        ComboBoxMember,
        ComboBox,
        TextBox
    }
}
