/*
 * A Revit command that logs and reports its own launch, gets a shared parameter definition file
 * from the application, and opens a modal parameter form that receives the active UI document and
 * that file. Any exception raised on the way is shown to the user in a message box and is not
 * passed back to Revit. Two static helpers build ribbon buttons bound to this command type.
 */
using PelteDex.CalviRix.Class;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using log4net;
using RevitToolkit.External;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;
using ElementReferenceType = Autodesk.Revit.DB.ElementReferenceType;
using Reference = Autodesk.Revit.DB.Reference;
using Selection = Autodesk.Revit.UI.Selection.Selection;

namespace CalviRix.Class.Commands;

/// <summary>
/// With manual transaction mode Revit opens no transaction for this command, so any model change
/// must happen inside a transaction the form starts itself.
/// </summary>
[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
[AECCommand(Text = "Add Family Parameters New", Tooltip = "Add Family Parameters New",
	Description = "Add Family Parameters New")]
// ReSharper disable once UnusedType.Global
public class AddParameterCommandNew : ExternalCommand
{
	public override void Execute()
	{
		try
		{
			var uidoc = ExternalCommandData.Application.ActiveUIDocument;

			var app = ExternalCommandData.Application.Application;

			// The logger is named after the declaring type, so its entries can be filtered per
			// command.
			var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			const string eventName = "<event name>";
			log.Info(eventName);
			// The second argument joins the declaring type's full name and the method name with a
			// dot, giving an identifier such as "Namespace.AddParameterCommandNew.Execute".
			Telemetry.TrackEvent(eventName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);

			// The extension receives true; the returned definition file goes straight to the form,
			// and no check is made on it here.
			var definitionFile = app.AccessOrCreateSharedParameterFile(true);

			var form = new frmAddParameters(uidoc, definitionFile);
			// ShowDialog blocks until the form closes and its result is ignored, so any work must
			// be done by the form itself.
			form.ShowDialog();
		}
		catch (Exception ex)
		{
			// We should catch ALL exceptions, since this is the last frontier of this addin
			MessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// The new modifier hides the base class's static member, so calls made through this type build
	/// a button bound to AddParameterCommandNew.
	/// </summary>
	public new static PushButton AsPushButton(PulldownButton button, string name, Bitmap? image = null,
		Bitmap? largeImage = null, Bitmap? tooltipImage = null, bool isEnabled = true)
	{
		return AECCommandHelper.AsPushButton<AddParameterCommandNew>(button, name, image, largeImage, tooltipImage,
			isEnabled);
	}

	public new static PushButtonData AsPushButtonData(string name, Bitmap? image = null, Bitmap? largeImage = null,
		Bitmap? tooltipImage = null)
	{
		return AECCommandHelper.AsPushButtonData<AddParameterCommandNew>(name, image, largeImage, tooltipImage);
	}
}
