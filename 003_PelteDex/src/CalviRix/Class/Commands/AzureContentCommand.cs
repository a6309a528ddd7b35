/*
 * A Revit command that logs and reports its launch and then opens the content form modally,
 * passing it two empty strings. Unlike its sibling commands, it swallows every exception without
 * showing any message. Two static helpers build ribbon buttons bound to this command type.
 */
using PelteDex.CalviRix.Class;
using CalviRix.Forms;
using PelteDex.Properties;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using log4net;
using RevitToolkit.External;
using System.Reflection;

namespace CalviRix.Class.Commands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
[AECCommand(Text = "Azure Content", Tooltip = "Azure Content", Description = "Azure Content")]
public class AzureContentCommand : ExternalCommand
{
	public override void Execute()
	{
		// The catch below has no body, so a failure in logging, telemetry or the form ends the
		// command silently.
		try
		{
			var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			const string eventName = "<event name>";
			log.Info(eventName);
			// Strings.Dot joins the type's full name to the method name in the identifier sent
			// with the event.
			Telemetry.TrackEvent(eventName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Strings.Dot + MethodBase.GetCurrentMethod()?.Name, null, null);

			var form = new frmAzureContent(string.Empty, string.Empty);
			form.ShowDialog();
		}
		catch
		{
			// We should catch ALL exceptions, since this is the last frontier of this addin
		}
	}

	/// <summary>
	/// The new modifier hides the base static member so the button created here runs
	/// AzureContentCommand.
	/// </summary>
	public new static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null, bool isEnabled = true)
	{
		return AECCommandHelper.AsPushButton<AzureContentCommand>(button, name, image, largeImage, tooltipImage,
			isEnabled);
	}

	public new static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null)
	{
		return AECCommandHelper.AsPushButtonData<AzureContentCommand>(name, image, largeImage, tooltipImage);
	}
}
