/*
 * Builds the ribbon button definitions for the collision detection features. Each static factory
 * takes the path of the add-in assembly and returns a PushButtonData that is bound to one command
 * class by that class's full type name. Each button's large and small icons come from the same
 * 32x32 resource bitmap, converted through Images.Get.
 */
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;
using PelteDex.Properties;
using System.Drawing;

namespace PelteDex.Features.CollisionDetection
{
    public class RibbonButtons
    {
        /// <summary>
        /// Builds the "Show in 3D" button, which runs ShowCollisionDetectionCommand. Its internal
        /// name is "ShowCollisionDetection".
        /// </summary>
        public static PushButtonData Show(string path)
        {
            PushButtonData pushbuttondataShow = new PushButtonData("ShowCollisionDetection", "Show in 3D", path, typeof(ShowCollisionDetectionCommand).FullName);
            pushbuttondataShow.ToolTip = "Sets the visibility of Collision detection elements visible to ON";
            // The same 32x32 resource supplies both LargeImage and Image, so no separate small
            // icon is loaded.
            pushbuttondataShow.LargeImage = Images.Get(Resources.Show_32x32_yellow.GetHbitmap());
            pushbuttondataShow.Image = Images.Get(Resources.Show_32x32_yellow.GetHbitmap());
            return pushbuttondataShow;
        }
        /// <summary>
        /// Builds the "Hide in 3D" button, which runs HideCollisionDetectionCommand and uses the
        /// Hide icon.
        /// </summary>
        public static PushButtonData Hide(string path)
        {
            PushButtonData pushbuttondataHide = new PushButtonData("HideCollisionDetection", "Hide in 3D", path, typeof(HideCollisionDetectionCommand).FullName);
            pushbuttondataHide.ToolTip = "Sets the visibility of Collision detection elements visible to OFF";
            pushbuttondataHide.LargeImage = Images.Get(Resources.Hide_32x32_yellow.GetHbitmap());
            pushbuttondataHide.Image = Images.Get(Resources.Hide_32x32_yellow.GetHbitmap());
            return pushbuttondataHide;
        }

        /// <summary>
        /// Builds the "Clear Collision Detection" button, which runs ClearCollisionDetectionCommand
        /// and uses the Delete icon.
        /// </summary>
        public static PushButtonData Clear(string path)
        {
            PushButtonData pushbuttondataClear = new PushButtonData("ClearCollisionDetection", "Clear Collision Detection", path, typeof(ClearCollisionDetectionCommand).FullName);
            pushbuttondataClear.ToolTip = "Clear Collision Detection";
            pushbuttondataClear.LargeImage = Images.Get(Resources.Delete_32x32_yellow.GetHbitmap());
            pushbuttondataClear.Image = Images.Get(Resources.Delete_32x32_yellow.GetHbitmap());
            return pushbuttondataClear;
        }

        /// <summary>
        /// Builds the same internal name, label and icon as Clear. It differs from Clear only in
        /// running ClearCollisionDetection3dCommand and in its tooltip.
        /// </summary>
        public static PushButtonData ClearTreeD(string path)
        {
            PushButtonData pushbuttondataClear = new PushButtonData("ClearCollisionDetection", "Clear Collision Detection", path, typeof(ClearCollisionDetection3dCommand).FullName);
            pushbuttondataClear.ToolTip = "Clear Collision Detection 3D";
            pushbuttondataClear.LargeImage = Images.Get(Resources.Delete_32x32_yellow.GetHbitmap());
            pushbuttondataClear.Image = Images.Get(Resources.Delete_32x32_yellow.GetHbitmap());
            return pushbuttondataClear;
        }
    }
}
