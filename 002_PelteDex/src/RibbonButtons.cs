/*
 * Builds the PushButtonData descriptions for the add-in's ribbon, one static factory per button,
 * each taking the path of the assembly that holds the command classes. Every factory follows the
 * same steps: construct the data with an internal name, a label, the assembly path and a command
 * class name, then set the tooltip and give both the large and the small image the same 32x32
 * resource through Images.Get. The methods share no state and can be called in any order. The
 * returned data only describes a button; it appears once added to a ribbon panel.
 */
using System;
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;
using PelteDex.Properties;
using AxisActions;

internal sealed class RibbonButtons
{
    public static PushButtonData CreateThreeDCameraViewButton (string assemblyPath)
    {
        // Revit's PushButtonData takes name, text, assembly path and class name in that order;
        // here one Commands constant serves as both the button name and the command class name, so
        // it must hold the full type name of the command. Environment.NewLine splits the label
        // over two lines.
        PushButtonData btnData = new(
            Commands.RadioGroup3DTakeOff7ord.Views3DCreateForFlatLand,
            "3D View" + Environment.NewLine + "Flatland",
            assemblyPath,
            Commands.RadioGroup3DTakeOff7ord.Views3DCreateForFlatLand);
        btnData.ToolTip = "Auto Insert 3D Views For Flatland.";
        // GetHbitmap turns the embedded bitmap into a GDI handle that Images.Get receives; it is
        // called once for each image slot.
        btnData.LargeImage = Images.Get(Resources._3D_Camera_View_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources._3D_Camera_View_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateExportWordButton (string assemblyPath)
    {
        PushButtonData btnData = new(
            Commands.btnGenerateWord,
            "Generate" + Environment.NewLine + "Word",
            assemblyPath,
            Commands.btnGenerateWord);
        btnData.ToolTip = "Export View as Words Template";
        btnData.LargeImage = Images.Get(Resources.Export_Word_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Export_Word_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateCameraReportButton (string assemblyPath)
    {
        // The label is the constant itself, so changing the constant also changes the text shown
        // on the ribbon.
        PushButtonData btnData = new(
            Commands.btnCameraReport,
            Commands.btnCameraReport,
            assemblyPath,
            Commands.btnCameraReport);
        btnData.ToolTip = "Generate Camera Report Button.";
        btnData.LargeImage = Images.Get(Resources.Camera_Report_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Camera_Report_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateCollisionDetectionButton (string assemblyPath)
    {
        // Revit rejects two buttons with the same name on one panel, so each constant used as a
        // name here must stay distinct from the others.
        PushButtonData btnData = new(
            Commands.Detect,
            "Collision" + Environment.NewLine + "Detection",
            assemblyPath,
            Commands.Detect);
        btnData.ToolTip = "Collision Detection Button.";
        btnData.LargeImage = Images.Get(Resources.CollisionDetection_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.CollisionDetection_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateThreeDCollisionDetectionButton (string assemblyPath)
    {
        PushButtonData btnData = new(
            Commands.checker3d,
            "Checker3d" + Environment.NewLine + "Detection",
            assemblyPath,
            Commands.checker3d);
        btnData.ToolTip = "Checker 3D Button.";
        btnData.LargeImage = Images.Get(Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateSettingsButton(string assemblyPath)
    {
        // Settings buttons take their strings from CommandKeys instead of Commands; name and class
        // name are the same key, as with the buttons above.
        PushButtonData btnData = new PushButtonData(
            CommandKeys.VerifyVaultAddinSettingTableAction_btnName,
            CommandKeys.VerifyVaultAddinSettingTableAction_btnName,
            assemblyPath,
            CommandKeys.VerifyVaultAddinSettingTableAction_btnName
        );
        btnData.ToolTip = "Settings";
        btnData.LongDescription = "Open the settings.";
        btnData.LargeImage = Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateSettingsInfoButton(string assemblyPath)
    {
        PushButtonData btnData = new PushButtonData(
            CommandKeys.VerifyVaultAddinSettingAutodeskAction_btnName,
            CommandKeys.VerifyVaultAddinSettingTableAction_btnName,
            assemblyPath,
            CommandKeys.VerifyVaultAddinSettingAutodeskAction_btnName
        );
        btnData.ToolTip = "Settings information";
        btnData.LongDescription = "Show the settings information.";
        btnData.LargeImage = Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateBackupButton(string assemblyPath)
    {
        PushButtonData btnData = new PushButtonData(
            CommandKeys.btnNameBackup,
            CommandKeys.btnNameBackup,
            assemblyPath,
            CommandKeys.btnNameBackup
        );
        // The tooltip text comes from a CommandKeys value rather than a literal.
        btnData.ToolTip = CommandKeys.btnNameBackupTooltip;
        btnData.LargeImage = Images.Get(Resources.Backup_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Backup_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateRestoreButton(string assemblyPath)
    {
        PushButtonData btnData = new PushButtonData(
            CommandKeys.btnNameRevert,
            CommandKeys.btnNameRevert,
            assemblyPath,
            CommandKeys.btnNameRevert
        );
        btnData.ToolTip = CommandKeys.btnNameRevertTooltip;
        btnData.LargeImage = Images.Get(Resources.Restore_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Restore_32x32_yellow.GetHbitmap());
        return btnData;
    }
    /// <summary>
    /// Show and Hide mirror each other: each uses one key for name, label and class, plus a
    /// separate tooltip key.
    /// </summary>
    public static PushButtonData CreateShowButton(string assemblyPath)
    {
        PushButtonData btnData = new PushButtonData(
            CommandKeys.btnShow,
            CommandKeys.btnShow,
            assemblyPath,
            CommandKeys.btnShow
        );
        btnData.ToolTip = CommandKeys.TooltipShow;
        btnData.LargeImage = Images.Get(Resources.Show_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Show_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateHideButton(string assemblyPath)
    {
        PushButtonData btnData = new PushButtonData(
            CommandKeys.btnHide,
            CommandKeys.btnHide,
            assemblyPath,
            CommandKeys.btnHide
        );
        btnData.ToolTip = CommandKeys.TooltipHide;
        btnData.LargeImage = Images.Get(Resources.Hide_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Hide_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateLockButton(string assemblyPath)
    {
        // Here name, label and class are string literals; Revit looks up the class by this full
        // name in the assembly at assemblyPath when the button is pressed, so renaming or moving
        // that command type breaks the button without a compile error.
        PushButtonData btnData = new PushButtonData(
            "_LcokTransFerPanel",
            "_Lock Element",
            assemblyPath,
            "PelteDex.PridaDor.Functions.AxisPinCameraCommand"
        );
        btnData.ToolTip = "Lock TransFer Panel";
        btnData.LargeImage = Images.Get(Resources.Lock_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Lock_32x32_yellow.GetHbitmap());
        return btnData;
    }
    public static PushButtonData CreateUnlockButton(string assemblyPath)
    {
        // Paired with the lock button and built the same way.
        PushButtonData btnData = new PushButtonData(
            "_UnLcokTransFerPanel",
            "_UnLock Element",
           assemblyPath,
            "PelteDex.PridaDor.Functions.AxisUnpinCameraCommand"
        );
        // The name must differ from the lock button's for the two to share a panel.
        btnData.ToolTip = "UnLock TransFer Panel";
        btnData.LargeImage = Images.Get(Resources.Unlock_32x32_yellow.GetHbitmap());
        btnData.Image = Images.Get(Resources.Unlock_32x32_yellow.GetHbitmap());
        return btnData;
    }
}
