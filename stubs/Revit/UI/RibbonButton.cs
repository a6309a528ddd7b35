// Stand-in for Autodesk.Revit.UI.RibbonButton: a ribbon item with images.
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonButton : RibbonItem
    {
        internal RibbonButton(ButtonData data, RibbonItemType itemType) : base(data, itemType)
        {
            image = data.image;
            largeImage = data.largeImage;
        }

        // Images are kept as object so that the type loads where WPF (PresentationCore) is absent.
        private object image, largeImage;
        public ImageSource Image { get { return (ImageSource)image; } set { image = value; } }
        public ImageSource LargeImage { get { return (ImageSource)largeImage; } set { largeImage = value; } }
    }
}
