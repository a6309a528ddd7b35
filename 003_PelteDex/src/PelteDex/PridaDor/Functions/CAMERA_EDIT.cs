/*
 * Builds the ribbon button definitions for the camera tools, with one static factory per button,
 * each returning a new PushButtonData and sharing no state. The caller supplies path, the assembly
 * file Revit loads when the button is clicked. Revit then creates the command class named by the
 * fourth constructor argument from that file. Each factory passes one 32x32 resource to Images.Get
 * twice, for the large and the small image.
 */
using System;
using PelteDex.CommonFunctions;
using PelteDex.Properties;
using Autodesk.Revit.UI;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// For Axis(WE) assign button events.
    /// </summary>
    internal class CAMERA_EDIT
    {
        #region For Axis create 3D bird eye view
        /// <summary>
        /// The first argument is the internal button name, which Revit requires to be unique within
        /// a panel, and the second is the visible label. Environment.NewLine breaks that label onto
        /// two lines, here "3D Camera" over "View".
        /// </summary>
        public static PushButtonData CameraView3DPushButtonData(string path)
        {
            // The command class is given as a string, so it is resolved only when Revit loads the
            // button. A renamed or moved class still compiles here but fails at click time.
            return new PushButtonData("3D Camera View", "3D Camera" + Environment.NewLine + "View", path, "PelteDex.AxisCameras.Functions.Command")
            {
                ToolTip = "Show a 3D view of the camera's coverage area.",
                LargeImage = Images.Get(Properties.Resources._3D_Camera_View_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources._3D_Camera_View_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis to export installation List
        /// <summary>
        /// WORD export
        /// </summary>
        public static PushButtonData CameraWordExportButtonData(string path)
        {
            // The internal name "Installation Report" stays distinct from "Camera Report" below,
            // so both buttons can sit on one panel.
            return new PushButtonData("Installation Report", "Installation" + Environment.NewLine + "Report", path, "PelteDex.AxisCameras.Functions.AxisCameraInstallationReportCommand")
            {
                ToolTip = "Export installation report of Axis devices to Word document.",
                LargeImage = Images.Get(Properties.Resources.Export_Word_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Export_Word_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis to generate camera report
        public static PushButtonData CameraReportPushButtonData(string path)
        {
            // Unlike most factories here, this label carries no NewLine, so no line break is
            // forced.
            return new PushButtonData("Camera Report", "Camera Report", path, "PelteDex.AxisCameras.Functions.AxisCameraReportCommand")
            {
                ToolTip = "Generate Report for selected Cameras",
                LargeImage = Images.Get(Properties.Resources.Camera_Report_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Camera_Report_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For 2D collision detection
        /// <summary>
        /// The 2D and 3D collision buttons differ only in name, label, icon and command class,
        /// whose names differ by a "3d" suffix. Keep the pair in step when changing one of them.
        /// </summary>
        public static PushButtonData CollisionDetectionPushButtonData(string path)
        {
            return new PushButtonData("2D Collision Detection", "2D Collision" + Environment.NewLine + "Detection", path, "PelteDex.AxisCameras.Functions.AxisCollisionDomainCommand")
            {
                ToolTip = "Show the camera's coverage area in 2D with solid or transparent objects recognized.",
                LargeImage = Images.Get(Properties.Resources.CollisionDetection_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.CollisionDetection_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For 3D collision detection
        public static PushButtonData ThreeDCollisionDetectionPushButtonData(string path)
        {
            // This points at the command class with the 3d suffix, and its internal name "3D
            // Collision Detection" keeps it distinct from the 2D button.
            return new PushButtonData("3D Collision Detection", "3D Collision" + Environment.NewLine + "Detection", path, "PelteDex.AxisCameras.Functions.AxisCollisionDomain3dCommand")
            {
                ToolTip = "Show the camera's coverage area in 3D with solid or transparent objects recognized.",
                LargeImage = Images.Get(Properties.Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For 2d collision detection settings
        public static PushButtonData CollisionDetectionSettingsPushButtonData(string path)
        {
            // Only this button and the general settings button set LongDescription. Both use the
            // label "Settings" and the same General_Settings icon, so on the ribbon they are told
            // apart only by their tooltips. Their internal names differ, which lets them share a
            // panel.
            return new PushButtonData("Collision Detection Settings", "Settings", path, "PelteDex.AxisCameras.Functions.AxisCollisionDomainSettingsCommand")
            {
                ToolTip = "Settings for the Collision Detection Feature",
                LongDescription = "Select valid object types for the Collision Detection command",
                LargeImage = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis Settings
        public static PushButtonData SettingsPushButtonData(string path)
        {
            // This reuses the collision settings icon and label but runs the general settings
            // command, not the collision one.
            return new PushButtonData("General Settings", "Settings", path, "PelteDex.AxisCameras.Functions.AxisSettingsCommand")
            {
                ToolTip = "Settings for the PelteDex",
                LongDescription = "General settings for the PelteDex",
                LargeImage = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis parametor export(CSV file)
        /// <summary>
        /// Export and import form a pair: "Backup" runs the export-parameters command and "Restore"
        /// runs the import-parameters command, so the visible words differ from the class names.
        /// </summary>
        public static PushButtonData ButtonExport(string path)
        {
            return new PushButtonData("Backup Parameters", "Backup", path, "PelteDex.AxisCameras.Functions.AxisExportParametersCommand")
            {
                ToolTip = "Backup Axis parameters.",
                LargeImage = Images.Get(Properties.Resources.Backup_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Backup_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis parameter import
        public static PushButtonData ButtonImport(string path)
        {
            return new PushButtonData("Restore Parameters", "Restore", path, "PelteDex.AxisCameras.Functions.AxisImportParametersCommand")
            {
                ToolTip = "Restore Axis parameters.",
                LargeImage = Images.Get(Properties.Resources.Restore_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Restore_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis Pin Camera views
        /// <summary>
        /// Lock and unlock form a pair: the visible labels are "Lock" and "Unlock", while the
        /// classes are the pin and unpin commands, so the code behind them is found under "Pin".
        /// </summary>
        public static PushButtonData PinCamera(string path)
        {
            return new PushButtonData("Lock Camera Views", "Lock", path, "PelteDex.AxisCameras.Functions.AxisPinCameraCommand")
            {
                ToolTip = "Lock related camera views.",
                LargeImage = Images.Get(Properties.Resources.Lock_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Lock_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis Unpin Camera views
        public static PushButtonData UnpinCamera(string path)
        {
            return new PushButtonData("Unlock Camera Views", "Unlock", path, "PelteDex.AxisCameras.Functions.AxisUnpinCameraCommand")
            {
                ToolTip = "Unlock related camera views.",
                LargeImage = Images.Get(Properties.Resources.Unlock_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Unlock_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis Show Field of views
        /// <summary>
        /// Show and hide field of view are likewise a pair with single-word labels, and their
        /// tooltips say they act on the current view.
        /// </summary>
        public static PushButtonData ShowFieldOfView(string path)
        {
            return new PushButtonData("Show Field of views", "Show", path, "PelteDex.AxisCameras.Functions.AxisShowFieldOfViewCommand")
            {
                ToolTip = "Show the camera’s Field of Views in the current view.",
                LargeImage = Images.Get(Properties.Resources.Show_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Show_32x32_yellow.GetHbitmap())
            };
        }
        #endregion

        #region For Axis Hide Field of views
        /// <summary>
        /// As with every factory here, each call builds a new PushButtonData with the same internal
        /// name. Adding the result of two calls to one panel would therefore repeat that name.
        /// </summary>
        public static PushButtonData HideFieldOfView(string path)
        {
            return new PushButtonData("Hide Field of views", "Hide", path, "PelteDex.AxisCameras.Functions.AxisHideFieldOfViewCommand")
            {
                ToolTip = "Hide the camera’s Field of Views in the current view.",
                LargeImage = Images.Get(Properties.Resources.Hide_32x32_yellow.GetHbitmap()),
                Image = Images.Get(Properties.Resources.Hide_32x32_yellow.GetHbitmap())
            };
        }
        #endregion
    }
}
