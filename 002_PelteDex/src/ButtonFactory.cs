using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;
using PelteDex.Properties;

internal sealed class ButtonFactory
{
	/// <summary>
	/// Creates the settings button data for the Insights panel.
	/// </summary>
	public static PushButtonData CreateSettingsButton(string ribbonPanelName)
	{
		// The command class is given by its full name as a string: the add-in's settings command.
		PushButtonData pushButtonData = new PushButtonData("Insights_Settings_Basic", "Insights_Settings_Basic", ribbonPanelName, "PelteDex.PridaDor.Functions.AxisSettingsCommand");
		pushButtonData.ToolTip = "Setting for Insights Panel";
		// Both icon sizes come from the same 32x32 resource.
		pushButtonData.LargeImage = Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
		pushButtonData.Image = Images.Get(Resources.General_Settings_32x32_yellow.GetHbitmap());
		return pushButtonData;
	}
}
