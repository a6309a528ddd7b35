/*
 * Builds the ribbon button descriptions for the PelteDex add-in, with one static method per
 * button. Each method takes the path of the add-in assembly and creates a PushButtonData from four
 * things: an internal name, a display label, that path, and the full name of the command class
 * Revit runs on a click. It then sets the tooltip and both image sizes from one embedded bitmap
 * resource. The methods share no state, so they can be called in any order, and each call returns
 * a new object for the caller to add to a panel.
 */
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;
using System.Security.Policy;
using System.Windows.Forms;
using Properties = PelteDex.Properties;

/// <summary>
/// All members are static and the class holds no fields, so it only serves as a place to group the
/// button builders.
/// </summary>
internal sealed class RibbonButtonFactory3
{
    public static PushButtonData CreateCameraView3dButton(string assemblyLocation)
    {
        // Revit requires the internal name to be unique within the panel the button joins. The
        // class name string is only resolved from the assembly at assemblyLocation when the button
        // is clicked, so a mistyped class shows up at click time and not at load. The \r\n in the
        // label breaks the ribbon caption onto two lines, as most labels here do.
        PushButtonData pbd = new PushButtonData("Create3DView", "Create \r\n3D View",
            assemblyLocation,
            "PelteDex.Create3DView");
        pbd.ToolTip = "Create multiple 3D views based on Jobs number.";
        // LargeImage and Image come from the same resource, so the small and large ribbon sizes
        // show the same picture. GetHbitmap is called once for each, creating two separate GDI
        // bitmap handles.
        pbd.LargeImage = Images.Get(Properties.Resources._3D_Camera_View_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources._3D_Camera_View_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateExportWordButton(string assemblyLocation)
    {
        // The internal name and the command class name are the same here, ViewExport.
        PushButtonData pbd = new PushButtonData("ViewExport", "Export\r\nReport",
            assemblyLocation,
            "PelteDex.ViewExport");
        pbd.ToolTip = "Export 3D View images to Microsoft Word";
        pbd.LargeImage = Images.Get(Properties.Resources.Export_Word_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Export_Word_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateCameraReportButton(string assemblyLocation)
    {
        // The label has no line break, so ViewCrop shows on one line. The method name speaks of a
        // camera report, but the button runs PelteDex.ViewCrop, and only the class string decides
        // that.
        PushButtonData pbd = new PushButtonData("ViewCrop", "ViewCrop",
            assemblyLocation,
            "PelteDex.ViewCrop");
        pbd.ToolTip = "Add render images to sheet based on Excel values.";
        pbd.LargeImage = Images.Get(Properties.Resources.Camera_Report_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Camera_Report_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateCollisionDetectionButton(string assemblyLocation)
    {
        PushButtonData pbd = new PushButtonData("CollisionDetection", "Collision\r\nDetection",
            assemblyLocation,
            "PelteDex.CollisionDetection");
        // The \r\n inside the tooltip splits the hover text onto two lines.
        pbd.ToolTip = "Search for potential collisions between two elements \r\non a given collision radius.";
        pbd.LargeImage = Images.Get(Properties.Resources.CollisionDetection_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.CollisionDetection_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateThreeDCollisionDetectionButton(string assemblyLocation)
    {
        // The button name does not match the command class. Clicks run
        // PelteDex.ThreeDSearchRadius, so renaming that class, and not this one, is what breaks
        // the button.
        PushButtonData pbd = new PushButtonData("ThreeDCollisionDetection", "3D Collision\r\nDetection",
            assemblyLocation,
            "PelteDex.ThreeDSearchRadius");
        // The label needs \r\n to fit the longer caption on two ribbon lines.
        pbd.ToolTip = "Finds all elements closer than a specified radius  \r\n in a non-worksharing view.";
        pbd.LargeImage = Images.Get(Properties.Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateGeneralSettingsButton(string assemblyLocation)
    {
        PushButtonData pbd = new PushButtonData("Settings", "Settings",
            assemblyLocation,
            "PelteDex.Settings");
        pbd.ToolTip = "Open the PelteDex settings";
        // Revit shows LongDescription in the expanded tooltip after the pointer rests on the
        // button. Only the two settings builders set it.
        pbd.LongDescription = "Click here to change job number, element labels, project search radius and collision search radius as well as enable or disable backups and compression.";
        pbd.LargeImage = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateGeneralSettingsAltButton(string assemblyLocation)
    {
        // This button has the same label, description and image as the Settings button but a
        // different internal name and command class. The distinct name is what lets both exist
        // side by side, and users can tell them apart only by the (DEV) tooltip.
        PushButtonData pbd = new PushButtonData("SettingsDev", "Settings",
            assemblyLocation,
            "PelteDex.SettingsDev");
        pbd.ToolTip = "Open the PelteDex settings (DEV)";
        pbd.LongDescription = "Click here to change job number, element labels, project search radius and collision search radius as well as enable or disable backups and compression.";
        pbd.LargeImage = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.General_Settings_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateBackupButton(string assemblyLocation)
    {
        PushButtonData pbd = new PushButtonData("BackupManager", "Backup\r\nManager",
            assemblyLocation,
            "PelteDex.BackupManager");
        pbd.ToolTip = "Backup manager";
        pbd.LargeImage = Images.Get(Properties.Resources.Backup_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Backup_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateRestoreButton(string assemblyLocation)
    {
        // The method and resource names say Restore, while the button itself is named OpenRecent
        // and runs PelteDex.OpenRecent.
        PushButtonData pbd = new PushButtonData("OpenRecent", "Open\r\nRecent",
            assemblyLocation,
            "PelteDex.OpenRecent");
        pbd.ToolTip = "Open recently created backups.\n";
        pbd.LargeImage = Images.Get(Properties.Resources.Restore_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Restore_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateLockButton(string assemblyLocation)
    {
        // The internal name Editability differs from the label Lock Check. Renaming the command
        // class means changing the string here, not the label.
        PushButtonData pbd = new PushButtonData("Editability", "Lock Check",
            assemblyLocation,
            "PelteDex.Editability");
        pbd.ToolTip = "Tick constraints on visible elements to prevent accidental changes.";
        pbd.LargeImage = Images.Get(Properties.Resources.Lock_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Lock_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateUnlockButton(string assemblyLocation)
    {
        // This builder pairs with CreateLockButton: per the tooltips, one ticks constraints on
        // visible elements and this one removes them.
        PushButtonData pbd = new PushButtonData("Uneditability", "Lock Release",
            assemblyLocation,
            "PelteDex.Uneditability");
        pbd.ToolTip = "Removes the tick constraint on visible elements, elements become editable.";
        pbd.LargeImage = Images.Get(Properties.Resources.Unlock_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Unlock_32x32_yellow.GetHbitmap());

        return pbd;
    }

    public static PushButtonData CreateHideButton(string assemblyLocation)
    {
        // Per the tooltips, Hide works on a single element in a view, while the Show button built
        // below reveals hidden elements through graphic overrides.
        PushButtonData pbd = new PushButtonData("Hide", "Hide\r\nElement",
            assemblyLocation,
            "PelteDex.Hide");
        pbd.ToolTip = "Hide an individual element a view.";
        pbd.LargeImage = Images.Get(Properties.Resources.Hide_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Hide_32x32_yellow.GetHbitmap());

        return pbd;
    }


    public static PushButtonData CreateShowButton(string assemblyLocation)
    {
        // The internal name Show is bound to the command class PelteDex.ShowingHiddenElements.
        PushButtonData pbd = new PushButtonData("Show", "Show\r\nElements",
            assemblyLocation,
            "PelteDex.ShowingHiddenElements");
        // The tooltip covers both elements hidden in views and those hidden in the whole model.
        pbd.ToolTip = "Apply graphic overrides to show hidden elements and elements hidden in views or in a whole model.";
        pbd.LargeImage = Images.Get(Properties.Resources.Show_32x32_yellow.GetHbitmap());
        pbd.Image = Images.Get(Properties.Resources.Show_32x32_yellow.GetHbitmap());

        return pbd;
    }
}
