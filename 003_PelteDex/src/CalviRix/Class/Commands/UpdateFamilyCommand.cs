/*
 * A Revit command that logs and reports its launch, then opens the family update form modally with
 * the full command data, so the form can reach the Revit application and its documents. Any
 * exception is caught and its message shown in a DevExpress message box instead of reaching Revit.
 * Two static helpers build ribbon buttons bound to this command type.
 */
using PelteDex.CalviRix.Class;
using CalviRix.Forms;
using CalviRix.Properties;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Reflection;

namespace CalviRix.Class.Commands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
[AECCommand(Text = "Update Family", Tooltip = "Update Family", Description = "Update Family")]
// ReSharper disable once UnusedType.Global
public class UpdateFamilyCommand : ExternalCommand
{
	public override void Execute()
	{
		try
		{
			// The command data is held in a local so the form receives the same object this
			// command was started with.
			var commandData = ExternalCommandData;
			var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			const string eventName = "<event name>";
			log.Info(eventName);
			// The identifier joins the type's full name to the method name with Strings.Dot.
			Telemetry.Show2(eventName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Strings.Dot + MethodBase.GetCurrentMethod()?.Name, null, null);

			var form = new frmFamilyUpdate(commandData);
			// The dialog result is ignored; any update is carried out by the form while it is
			// open.
			form.ShowDialog();
		}
		catch (Exception ex)
		{
			// We should catch ALL exceptions, since this is the last frontier of this addin
			XtraMessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// The new modifier hides the base static member, so the button is bound to
	/// UpdateFamilyCommand.
	/// </summary>
	public new static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null, bool isEnabled = true)
	{
		return AECCommandHelper.AsPushButton<UpdateFamilyCommand>(button, name, image, largeImage, tooltipImage,
			isEnabled);
	}

	/// <summary>
	/// Builds button data for this command without adding it to any panel; the caller places it.
	/// </summary>
	public new static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null)
	{
		return AECCommandHelper.AsPushButtonData<UpdateFamilyCommand>(name, image, largeImage, tooltipImage);
	}
}
