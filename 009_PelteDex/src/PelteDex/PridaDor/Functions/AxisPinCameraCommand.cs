/*
 * Pins camera views by calling SetCameraViewPin with true, after applying the default skin and
 * logging entry. There is no try/catch, so an exception from the helper reaches Revit directly.
 * Otherwise the command always returns Succeeded.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Architecture;

using System.Reflection;
using log4net;

namespace PelteDex.PridaDor.Functions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AxisPinCameraCommand : IExternalCommand
{
	public UIDocument _doc = null;
	public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
	{
        HelperFunctions.SetDefaultAxisSkin();
        _doc = commandData.Application.ActiveUIDocument;
        var document = commandData.Application.ActiveUIDocument.Document;

        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.Info("Entering Pin Camera Command");
        ActivityLogger.log(
	        "Entering Pin Camera Command",
	        MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name
        );

		// Passing true selects pinning, and the command text is handed to the helper along with
		// the document.
		HelperFunctions.SetCameraViewPin(document, "Pin Camera Command", true);
		return Result.Succeeded;
	}
}
