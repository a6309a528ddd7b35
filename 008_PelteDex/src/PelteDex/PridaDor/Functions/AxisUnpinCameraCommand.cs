/*
 * Revit command that applies the default skin, logs and sends a telemetry event, then has
 * HelperFunctions.SetCameraViewPin act on the document with the label "Unlock Camera" and a pin
 * value of false.
 */
using System.Reflection;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using PelteDex.Classes;
using Microsoft.VisualBasic;
using PelteDex.Classes.RevitExtensions;


namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisUnpinCameraCommand : IExternalCommand
    {
        public UIDocument _doc;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;

            var log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            log.Info("AZ01.Commands.AxisCamera.AxisUnpinCameraCommand");

            string commandName = "AZ01.Commands.AxisCamera.AxisUnpinCameraCommand";
            string eventName = $"{MethodInfo.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodInfo.GetCurrentMethod()?.Name}";
            TelemetryReporter.TrackEvent(commandName, eventName, null, null);

            // get selected cameras
            HelperFunctions.SetCameraViewPin(doc, "Unlock Camera", false);
            // Succeeded is returned whatever SetCameraViewPin did, because the helper returns
            // nothing that is checked here.
            return Result.Succeeded;
        }
    }
}
