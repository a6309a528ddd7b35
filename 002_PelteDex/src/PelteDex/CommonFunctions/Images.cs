/*
 * Wraps a native GDI bitmap handle in a WPF ImageSource, copying the whole bitmap with default
 * size options.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PelteDex.CommonFunctions
{
    public static class Images
    {
        public static ImageSource Get(IntPtr bm)
        {
            return Imaging.CreateBitmapSourceFromHBitmap(bm, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
