/*
 * Revit command that applies the default Axis skin, logs its run and sends a telemetry entry. It
 * then calls HelperFunctions.SetCameraViewPin with the view name "Camera_View" and false.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using log4net;
using RevitToolkit.External;
using System.Collections.Generic;
using System.Text.Json;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisUnpinCameraCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public AxisUnpinCameraCommand()
        {
        }

        /// <summary>
        /// The telemetry name has the same pattern as the import command: the class's full name, a
        /// hyphen, then "Execute".
        /// </summary>
        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            HelperFunctions.SetDefaultAxisSkin(isUserActions: false);

            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;

            log4net.ILog fur = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); fur.Info("AxisUnpinCameraCommand");

            Telemetry.Show2("AxisUnpinCameraCommand", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "-" + System.Reflection.MethodBase.GetCurrentMethod()?.Name);

            List<Element> elementToUnpin = new List<Element>();


            // The view is looked up by the fixed name "Camera_View", so a view with any other name
            // is not affected by this call.
            HelperFunctions.SetCameraViewPin(doc, "Camera_View", false);
        }
    }

 
}
