/*
 * Unpins camera views in the active Revit document as an external command: it first calls the axis
 * skin helper with false and null, logs and records a usage action, then asks the helper to unpin
 * camera views under the given key, reporting success.
 */
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using log4net;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// With manual transaction mode Revit opens no transaction for this command, so any model
    /// change the helpers make must start its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisUnpinCameraCommand : IExternalCommand
    {
        /// <summary>
        /// Overwritten with the active UI document on each run and left set afterwards.
        /// </summary>
        public UIDocument _doc = null;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            HelperFunctions.SetDefaultAxisSkin(false, null);

            _doc = commandData.Application.ActiveUIDocument;
            var doc = commandData.Application.ActiveUIDocument.Document;


            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("AxisPinCameraCommand called and completed successfully");
            // The action name is built by reflection, e.g.
            // "PelteDex.AxisCameras.Functions.AxisUnpinCameraCommand.Execute".
            UsageTracker.TrackAction("AxisPinCameraCommand called and completed successfully", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null);

            // Passing false sets the pin state off; no helper result is checked before Succeeded
            // is returned.
            HelperFunctions.SetCameraViewPin(doc, "thhmpr", false);

            return Result.Succeeded;
        }
    }

}
