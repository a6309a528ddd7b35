/*
 * Builds Revit ribbon push buttons from command classes marked with AECCommandAttribute.
 * AsPushButton delegates to AsPushButtonData, which reads the attribute on T for the label,
 * tooltip, description and availability class, and points the button at the executing assembly and
 * T's full name. Any supplied GDI+ bitmaps are converted to WPF images through GetBitmapSource.
 * AsPushButton then adds the data to a pulldown and sets its enabled state, and returns null when
 * the attribute is missing, building the data throws, or the pulldown is null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PelteDex.CalviRix.Class.Extensions;
using Icon =System.Drawing.Icon;

namespace PelteDex.CalviRix.Class
{
    /// <summary>
    /// class d'extension pour facilité l'ajout de commande dans revit 
    /// </summary>
    public class AECCommandHelper
    {


        /// <summary>
        /// ajout de commande dans revit 
        /// </summary>
        public static Autodesk.Revit.UI.PushButton AsPushButton<T>(Autodesk.Revit.UI.PulldownButton button,
            string name,
            System.Drawing.Bitmap image = null,
            System.Drawing.Bitmap largeImage = null,
            System.Drawing.Bitmap tooltipImage = null,
            bool isEnabled = true)
            where T:class 
        {
            // A null here (no attribute, or an exception while building the data) returns null
            // before the pulldown is used.
            if (AsPushButtonData<T>(name : name,
                image : image,
                largeImage : largeImage,
                tooltipImage : tooltipImage) is not { } pbd)
                return null;

            if (button == null)
                return null;

            var pb = button.AddPushButton(pbd);
            // Enabled is set on the PushButton that AddPushButton creates, so it can only be
            // applied after the data has been added.
            pb.Enabled = isEnabled;
            return pb;
        }
        /// <summary>
        /// permet de définir les informations du buuton (nom image etc)
        /// </summary>
        public static Autodesk.Revit.UI.PushButtonData AsPushButtonData<T>(string name,
            System.Drawing.Bitmap image = null,
            System.Drawing.Bitmap largeImage = null,
            System.Drawing.Bitmap tooltipImage = null)
            where T : class
        {
            try
            {
                var type = typeof(T);

                // GetCustomAttribute gives null for an unmarked type, the pattern fails, and the
                // method returns null instead of a button.
                if (Attribute.GetCustomAttribute(type, typeof(AECCommandAttribute)) is not AECCommandAttribute attribute)
                    return null;

                // Revit locates the command from this assembly path plus T's full name, so T is
                // expected to be defined in the same assembly as this helper.
                var assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                var pushButtonData = new Autodesk.Revit.UI.PushButtonData(name, attribute.Text, assemblyPath, type.FullName);

                pushButtonData.ToolTip = attribute.Tooltip;
                pushButtonData.LongDescription = attribute.Description;

                // Each image is optional; a null bitmap leaves the matching property unset, and
                // GetHbitmap produces the GDI handle that GetBitmapSource converts.
                if (image != null)
                    pushButtonData.Image = GetBitmapSource(image.GetHbitmap());

                if (largeImage != null)
                    pushButtonData.LargeImage = GetBitmapSource(largeImage.GetHbitmap());

                if (tooltipImage != null)
                    pushButtonData.ToolTipImage = GetBitmapSource(tooltipImage.GetHbitmap());

                // The availability class is only assigned when the attribute names one; otherwise
                // the property is left unset.
                if (!string.IsNullOrEmpty(attribute.AvailabilityClassName))
                    pushButtonData.AvailabilityClassName = attribute.AvailabilityClassName;

                return pushButtonData;
            }
            catch (Exception ex)
            {
                // Any exception, for example from image conversion, is reported the same way as a
                // missing attribute: a null result.
                return null;
            }
           

        }

        /// <summary>
        /// permet de convertir les icones en format revit
        /// </summary>
        private static BitmapSource GetBitmapSource(IntPtr hBitmap)
        {
            // Converts the whole bitmap (Int32Rect.Empty) with no palette and at its original size
            // (FromEmptyOptions).
            return Imaging.CreateBitmapSourceFromHBitmap(
                bitmap: hBitmap,
                palette: IntPtr.Zero,
                sourceRect: Int32Rect.Empty,
                sizeOptions: BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
