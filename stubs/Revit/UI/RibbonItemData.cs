// Stand-in for Autodesk.Revit.UI.RibbonItemData: what an add-in gives to create a ribbon item.
using System;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("The name of a ribbon item cannot be empty.", nameof(name));
            Name = name;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        // Images are kept as object so that the type loads where WPF (PresentationCore) is absent.
        internal object toolTipImage;
        public ImageSource ToolTipImage { get { return (ImageSource)toolTipImage; } set { toolTipImage = value; } }
    }
}
