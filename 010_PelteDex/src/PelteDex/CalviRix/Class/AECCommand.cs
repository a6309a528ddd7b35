/*
 * Builds Revit ribbon push buttons for a command class T, taking the button text, tooltip, long
 * description and availability class from an AECCommandAttribute placed on T. AsPushButtonData
 * creates the button data, and AsPushButton adds that data to a pulldown and sets whether it is
 * enabled. Images passed in as GDI bitmaps are converted to WPF bitmap sources, and each temporary
 * handle is released afterwards.
 */
using Autodesk.Revit.UI;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;

namespace PelteDex.CalviRix.Class;

/// <summary>
/// The self-referencing constraint makes typeof(T) the concrete command class, so each derived
/// command gets its own button without passing its type in.
/// </summary>
public class AECCommand<T>
  where T : AECCommand<T>
{
  public static PushButton AsPushButton(PulldownButton button, string name,
    System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null,
    System.Drawing.Bitmap tooltipImage = null, bool isEnabled = true)
  {
    var pushButtonData = AsPushButtonData(name, image, largeImage, tooltipImage);

    // Returns null when the data could not be built or the pulldown is null. Otherwise the tuple
    // sets Enabled first and then yields the added button.
    return pushButtonData is not null
      ? button?.AddPushButton(pushButtonData) is PushButton pushButton
        ? (pushButton.Enabled = isEnabled, pushButton).pushButton
        : null
      : null;
  }

  public static PushButtonData AsPushButtonData(string name,
    System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null,
    System.Drawing.Bitmap tooltipImage = null)
  {
    try
    {
      System.Type ClassType = typeof(T);

      // If T has no attribute, control falls through to the final return of null.
      if (Attribute.GetCustomAttribute(ClassType, typeof(AECCommandAttribute))
        is AECCommandAttribute attribute && attribute != null)
      {
        // Revit is pointed at the file of the assembly holding this code and at T's full name to
        // find the command.
        var assembly = Assembly.GetExecutingAssembly().Location;
        var pushButtonData = new PushButtonData(name, attribute.Text, assembly, ClassType.FullName);
        pushButtonData.ToolTip = attribute.Tooltip;
        pushButtonData.LongDescription = attribute.Description;

        if (image != null)
          pushButtonData.Image = AsBitmapSource(image.GetHbitmap());

        if (largeImage != null)
          pushButtonData.LargeImage = AsBitmapSource(largeImage.GetHbitmap());

        if (tooltipImage != null)
          pushButtonData.ToolTipImage = AsBitmapSource(tooltipImage.GetHbitmap());

        if (!string.IsNullOrEmpty(attribute.AvailabilityClassName))
          pushButtonData.AvailabilityClassName = attribute.AvailabilityClassName;

        return pushButtonData;
      }
    }
    catch (Exception)
    {
      // Any failure, including a failed image conversion, yields null instead of throwing.
      return null;
    }
    return null;
  }

  [DllImport("gdi32.dll", CharSet = CharSet.Ansi)]
  [return: MarshalAs(UnmanagedType.Bool)]
  static extern bool DeleteObject(IntPtr hObject);

  private static BitmapSource AsBitmapSource(IntPtr bitmap)
  {
    try
    {
      var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(bitmap,
        IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
      return bitmapSource;
    }
    finally
    {
      // GetHbitmap creates a new GDI handle owned by the caller, so it is deleted here whether or
      // not the conversion succeeded.
      DeleteObject(bitmap);
    }
  }
}
