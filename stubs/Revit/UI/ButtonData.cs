// Stand-in for Autodesk.Revit.UI.ButtonData: data of a ribbon button (text and images).
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name)
        {
            Text = text;
        }

        // Images are kept as object so that the type loads where WPF (PresentationCore) is absent.
        internal object image, largeImage;
        public ImageSource Image { get { return (ImageSource)image; } set { image = value; } }
        public ImageSource LargeImage { get { return (ImageSource)largeImage; } set { largeImage = value; } }
    }
}
