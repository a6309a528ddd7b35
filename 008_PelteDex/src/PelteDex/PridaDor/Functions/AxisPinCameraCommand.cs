/*
 * Sets the pin state of camera views in the active document through a helper, passing the name
 * "AX_PIN_WARNINGS" and true, after applying the default skin and recording telemetry.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using log4net;
using Simplifynet;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisPinCameraCommand : IExternalCommand
    {
        public UIDocument _doc;

        public Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;
            var doc = commandData.Application.ActiveUIDocument.Document;

            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType);
            logger.Info("Entering *** Pin Camera ***");
            TelemetryReporter.TrackEvent("Entering *** Pin Camera ***", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " : " + MethodBase.GetCurrentMethod()?.Name, null, null);

            // No try/catch surrounds this call, so an exception from the helper leaves Execute
            // directly instead of becoming Result.Failed; otherwise the command always reports
            // success.
            HelperFunctions.SetCameraViewPin(doc, "AX_PIN_WARNINGS", true);

            return Result.Succeeded;
        }
    }
}
