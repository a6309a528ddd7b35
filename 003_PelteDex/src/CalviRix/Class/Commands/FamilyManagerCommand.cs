/*
 * A Revit command that opens the family manager form as a modal dialog owned by the Revit main
 * window, passing it the full command data so the form can reach the application and its
 * documents. It does no logging or telemetry, and any exception is shown in a message box.
 */
using PelteDex.CalviRix.Class;
using CalviRix.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using RevitToolkit.External;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CalviRix.Class.Commands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
[AECCommand(Text = "Family Manager", Tooltip = "Family Manager", Description = "Family Manager")]
// ReSharper disable once UnusedType.Global
public class FamilyManagerCommand : ExternalCommand
{
	public override void Execute()
	{
		try
		{
			var uidoc = ExternalCommandData.Application.ActiveUIDocument;

			var app = ExternalCommandData.Application.Application;

			var proc = Process.GetCurrentProcess();
			// Add-ins run inside the Revit process, so the current process's main window handle is
			// the Revit main window.
			var mainWindowHandle = proc.MainWindowHandle;

			// ShowDialog takes an IWin32Window owner, so wrapping the raw handle lets the form
			// open as a modal child of Revit and stay above its window.
			var parent = new JtWindowHandle(mainWindowHandle);
			var form = new FamilyManagerForm(ExternalCommandData);
			form.ShowDialog(parent);
		}
		catch (Exception ex)
		{
			// We should catch ALL exceptions, since this is the last frontier of this addin
			MessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// The new modifier hides the base static member, so the button is bound to
	/// FamilyManagerCommand.
	/// </summary>
	public new static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null, bool isEnabled = true)
	{
		return AECCommandHelper.AsPushButton<FamilyManagerCommand>(button, name, image, largeImage, tooltipImage,
			isEnabled);
	}

	public new static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap? image = null,
		System.Drawing.Bitmap? largeImage = null, System.Drawing.Bitmap? tooltipImage = null)
	{
		return AECCommandHelper.AsPushButtonData<FamilyManagerCommand>(name, image, largeImage, tooltipImage);
	}
}
