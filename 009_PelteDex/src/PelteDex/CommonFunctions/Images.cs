/*
 * Turns a GDI bitmap handle into a WPF BitmapSource that covers the whole bitmap with no palette
 * and default sizing, and returns it as an ImageSource.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PelteDex.CommonFunctions;

public static class Images
{
    public static ImageSource Get(IntPtr bm)
    {
        BitmapSource bitmapSource =
            Imaging.CreateBitmapSourceFromHBitmap(bm, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        return bitmapSource;
    }
}
