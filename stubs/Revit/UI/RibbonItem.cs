// Stand-in for Autodesk.Revit.UI.RibbonItem: an item recorded on a ribbon panel (name, text, tooltip, state).
// Each item also shows on the host ribbon (Autodesk.Windows.ComponentManager.Ribbon) as an Autodesk.Windows.RibbonItem.
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonItem
    {
        internal readonly Autodesk.Windows.RibbonItem shown;

        internal RibbonItem(RibbonItemData data, RibbonItemType itemType)
        {
            shown = new Autodesk.Windows.RibbonItem { Id = data.Name, Name = data.Name, Text = data.Text, ToolTip = data.ToolTip };
            Name = data.Name;
            ItemType = itemType;
            LongDescription = data.LongDescription;
            toolTipImage = data.toolTipImage;
        }

        public string Name { get; }
        public RibbonItemType ItemType { get; }
        public string ToolTip { get { return shown.ToolTip as string; } set { shown.ToolTip = value; } }
        public string LongDescription { get; set; }
        // Images are kept as object so that the type loads where WPF (PresentationCore) is absent.
        private object toolTipImage;
        public ImageSource ToolTipImage { get { return (ImageSource)toolTipImage; } set { toolTipImage = value; } }
        public string ItemText { get { return shown.Text; } set { shown.Text = value; } }
        public bool Enabled { get { return shown.IsEnabled; } set { shown.IsEnabled = value; } }
        public bool Visible { get { return shown.IsVisible; } set { shown.IsVisible = value; } }

        public override string ToString() { return ItemType + " " + Name; }
    }
}
