/*
 * Builds the Revit ribbon button definitions for the add-in, with one static method per button,
 * and each method takes the path of the assembly that holds the command class. Every method
 * follows the same sequence. It constructs a PushButtonData from looked-up strings for the
 * internal name, the visible label and the command class name, sets the tooltip, and then sets
 * both the large and the small icon from the same 32x32 resource image. Labels that span two rows
 * are joined with Environment.NewLine. The methods keep no state and only return the data object,
 * so adding it to a ribbon panel is left to the caller.
 */
using System;
using System.Drawing;
using PelteDex;
using PelteDex.Properties;
using Autodesk.Revit.UI;

/// <summary>
/// Declares no fields, and every member is static, so callers use the methods without creating an
/// instance.
/// </summary>
internal sealed class RibbonButtonFactory3
{
	/// <summary>
	/// Returns a new PushButtonData on every call, and this one is for the button that uses the 3D
	/// camera view icon.
	/// </summary>
	public static PushButtonData CreateCameraViewButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// The constructor takes its arguments in this order: internal name, label text, assembly
		// path and full command class name. Here the third looked-up string becomes the second row
		// of the label, so the button shows two lines of text.
		button = new PushButtonData(StringTable.zs(-510983894), StringTable.zs(-510922960) + Environment.NewLine + StringTable.zs(-510956657), assemblyName, StringTable.zs(-510922976));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510922890);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources._3D_Camera_View_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources._3D_Camera_View_32x32_yellow.GetHbitmap());
		return button;
	}

	/// <summary>
	/// Builds the button that uses the Word export icon, following the same sequence as the camera
	/// view button.
	/// </summary>
	public static PushButtonData CreateExportWordButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// The label is made of two looked-up strings separated by a line break, in the same way as
		// the camera view label.
		button = new PushButtonData(StringTable.zs(-510922942), StringTable.zs(-510922844) + Environment.NewLine + StringTable.zs(-510922857), assemblyName, StringTable.zs(-510922876));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510923714);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Export_Word_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Export_Word_32x32_yellow.GetHbitmap());
		return button;
	}

	/// <summary>
	/// Builds the button that uses the camera report icon.
	/// </summary>
	public static PushButtonData CreateCameraReportButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// One table key supplies both the internal name and the label, so this button's label is a
		// single line identical to its name.
		button = new PushButtonData(StringTable.zs(-510923655), StringTable.zs(-510923655), assemblyName, StringTable.zs(-510923675));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510923605);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Camera_Report_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Camera_Report_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateCollisionDetectionButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// The second label row uses the same key as the second row of the 3D collision button, so
		// changing that table entry changes both labels.
		button = new PushButtonData(StringTable.zs(-510923522), StringTable.zs(-510923549) + Environment.NewLine + StringTable.zs(-510923570), assemblyName, StringTable.zs(-510923458));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510923393);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.CollisionDetection_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.CollisionDetection_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateThreeDCollisionDetectionButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// Shares the second row of its label with the collision detection button. Its internal
		// name and command class keys are different, so the two buttons still run separate
		// commands.
		button = new PushButtonData(StringTable.zs(-510923359), StringTable.zs(-510923386) + Environment.NewLine + StringTable.zs(-510923570), assemblyName, StringTable.zs(-510923279));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510924244);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.ThreeDCollisionDetection_32x32_yellow.GetHbitmap());
		return button;
	}

	/// <summary>
	/// Unlike the buttons above, this method also sets LongDescription, which Revit shows when the
	/// tooltip is expanded.
	/// </summary>
	public static PushButtonData CreateGeneralSettingsButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// Uses a single-line label, and the same label key is used by the settings info button, so
		// both buttons show the same text.
		button = new PushButtonData(StringTable.zs(-510924202), StringTable.zs(-510924111), assemblyName, StringTable.zs(-510924128));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510924071);
		((RibbonItemData)button).LongDescription = StringTable.zs(-510923996);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateGeneralSettingsInfoButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// Differs from the general settings button only in its internal name, command class,
		// tooltip and long description. Its label and icon are the same, so on the ribbon the two
		// buttons look alike.
		button = new PushButtonData(StringTable.zs(-510923936), StringTable.zs(-510924111), assemblyName, StringTable.zs(-510923953));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510923887);
		((RibbonItemData)button).LongDescription = StringTable.zs(-510923789);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateBackupButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// Builds a single-line button with a tooltip, using the backup resource for both icon
		// sizes.
		button = new PushButtonData(StringTable.zs(-510923835), StringTable.zs(-510972341), assemblyName, StringTable.zs(-510924755));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510924689);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Backup_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Backup_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateRestoreButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// Follows the same sequence as the backup button, using the restore resource image and its
		// own command class key.
		button = new PushButtonData(StringTable.zs(-510924723), StringTable.zs(-510972058), assemblyName, StringTable.zs(-510924618));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510924560);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Restore_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Restore_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateLockButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// The lock button has a single-line label, and both its icon sizes come from the lock
		// resource.
		button = new PushButtonData(StringTable.zs(-510924585), StringTable.zs(-510924481), assemblyName, StringTable.zs(-510924494));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510924427);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Lock_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Lock_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateUnlockButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// The unlock button is built the same way as the lock button, with separate keys for its
		// name, label, class and tooltip.
		button = new PushButtonData(StringTable.zs(-510971958), StringTable.zs(-510924458), assemblyName, StringTable.zs(-510924469));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510924408);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Unlock_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Unlock_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateShowButton(string assemblyName)
	{
		PushButtonData button = default(PushButtonData);
		// The show button uses a single-line label and takes both icon sizes from the show
		// resource.
		button = new PushButtonData(StringTable.zs(-510924309), StringTable.zs(-510924339), assemblyName, StringTable.zs(-510924352));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510925311);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Show_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Show_32x32_yellow.GetHbitmap());
		return button;
	}

	public static PushButtonData CreateHideButton(string assemblyName)
	{
		// Constructs the data in one statement, without the preliminary default assignment used in
		// the other methods, and the resulting button is the same.
		PushButtonData button = new PushButtonData(StringTable.zs(-510925166), StringTable.zs(-510925068), assemblyName, StringTable.zs(-510925073));
		((RibbonItemData)button).ToolTip = StringTable.zs(-510925016);
		((ButtonData)button).LargeImage = CommonFunctions.Images.Get(Resources.Hide_32x32_yellow.GetHbitmap());
		((ButtonData)button).Image = CommonFunctions.Images.Get(Resources.Hide_32x32_yellow.GetHbitmap());
		return button;
	}
}
