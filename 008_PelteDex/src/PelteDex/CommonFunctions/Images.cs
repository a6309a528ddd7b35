/*
 * Wraps a native GDI bitmap handle as a WPF image source. The handle stays with the caller to
 * free.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PelteDex.CommonFunctions
{
    public static class Images
    {
        public static ImageSource Get(IntPtr bm) => Imaging.CreateBitmapSourceFromHBitmap(bm, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }
}
