/*
 * Wraps a GDI bitmap handle as a WPF image source for use in WPF controls.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Interop;

namespace PelteDex.CommonFunctions
{
    public static class Images
    {
        public static ImageSource Get(System.IntPtr bm)
        {
            // The empty rectangle takes the whole bitmap, and the handle is not freed here.
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(bm, System.IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            return imageSource;
        }
    }
}
