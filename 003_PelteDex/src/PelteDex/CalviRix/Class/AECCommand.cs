/*
 * Turns a command class marked with AECCommandAttribute into a Revit ribbon push button.
 * AsPushButton calls AsPushButtonData, which reads the attribute from T by reflection, fills in
 * the label, tooltip, description, any supplied images (through GetImage) and an availability
 * class, and then adds the result to a pulldown. Both return null instead of throwing.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media;
using Autodesk.Revit.UI;

namespace PelteDex.CalviRix.Class
{
    /// <summary>
    /// The self-referencing constraint makes T the command class itself, so typeof(T) supplies both
    /// the attribute and the class name Revit will create.
    /// </summary>
    public class AECCommand<T> where T : AECCommand<T>
    {
        public static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap image = null,
            System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null, bool isEnabled = true)
        {
            PushButtonData pushButtonData = AsPushButtonData(name, image, largeImage, tooltipImage);
            // The data is built before the pulldown is checked, so a null button still runs the
            // reflection and image work and then returns null.
            if (pushButtonData != null)
            {
                if (button == null)
                {
                    return null;
                }
                PushButton pushbutton = button.AddPushButton(pushButtonData);
                pushbutton.Enabled = isEnabled;
                return pushbutton;
            }
            return null;
        }

        public static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap image = null,
            System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null)
        {
            var type = typeof(T);

            try
            {
                var attribute = (AECCommandAttribute)Attribute.GetCustomAttribute(type, typeof(AECCommandAttribute));

                if (attribute == null)
                {
                    return null;
                }

                // Revit loads type.FullName from this path, which is the assembly holding this
                // generic class, so T has to live in that same assembly.
                string assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;

                var data = new PushButtonData(
                    name, attribute.Text, assemblyLocation, type.FullName)
                {
                    ToolTip = attribute.Tooltip,
                    LongDescription = attribute.Description
                };

                if (image != null)
                {
                    data.Image = GetImage(image.GetHbitmap());
                }

                if (largeImage != null)
                {
                    data.LargeImage = GetImage(largeImage.GetHbitmap());
                }

                if (tooltipImage != null)
                {
                    data.ToolTipImage = GetImage(tooltipImage.GetHbitmap());
                }

                if (!string.IsNullOrEmpty(attribute.AvailabilityClassName))
                {
                    data.AvailabilityClassName = attribute.AvailabilityClassName;
                }

                return data;
            } // try
            catch (Exception)
            {
            }
            // Any exception during building, image conversion included, ends here, so callers
            // cannot tell it apart from a missing attribute.
            return null;
        }

        static System.Windows.Media.Imaging.BitmapSource GetImage(IntPtr hBitmap)
        {
            // Converts the GDI bitmap handle to a WPF BitmapSource using no palette, the whole
            // bitmap and default sizing.
            return Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
