/*
 * Runs as a Revit command that logs a "Toggle Camera Pin" event and sends telemetry. It then calls
 * HelperFunctions.SetCameraViewPin on the active document with enablePin set to true. It always
 * returns Succeeded when that call returns.
 */
using PelteDex.PridaDor;
using PelteDex.BelvoNiaActions.Functions;
using AxisRevitLibrary.HelperClasses;
using log4net;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.PridaDor.Functions

{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisPinCameraCommand : IExternalCommand
    {
        public UIDocument _doc = null;
        public AxisPinCameraCommand() { }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            Document _model = commandData.Application.ActiveUIDocument.Document;
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Toggle Camera Pin");
            Logger.SendTelemetry("Toggle Camera Pin", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
            // There is no try/catch here, so an exception from SetCameraViewPin leaves Execute
            // unhandled instead of becoming Result.Failed.
            HelperFunctions.SetCameraViewPin(_model, "Toggle Camera Pin", enablePin: true);
            return Result.Succeeded;
        }
    }
}
