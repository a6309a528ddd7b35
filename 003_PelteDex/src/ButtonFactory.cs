/*
 * Builds the Revit push-button data for a command in the given assembly, with looked-up label and
 * tooltip text and one bitmap as both icons.
 */
using Autodesk.Revit.UI;

internal sealed class ButtonFactory
{
	public static PushButtonData CreateButton(string assemblyName)
	{
		// The newline splits the button label across two lines.
		PushButtonData pushButtonData = new PushButtonData(StringLookup.Get(996084398), StringLookup.Get(996084303) + Environment.NewLine + StringLookup.Get(996084314), assemblyName, StringLookup.Get(996084334));
		pushButtonData.ToolTip = StringLookup.Get(996084687);
		pushButtonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Site_Designer_Clear_32x32_yellow.GetHbitmap());
		pushButtonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Site_Designer_Clear_32x32_yellow.GetHbitmap());
		return pushButtonData;
	}
}
