/*
 * Calls HelperFunctions.SetCameraViewPin on the active document with
 * Global._PARAM_AXIS_PIN_POSITION and false, after applying the default skin and recording a log
 * entry and a telemetry debug event.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


using log4net;
using DevExpress.XtraEditors;
using RevitToolkit.External;
using static TelnoBex.API;
using Autodesk.Revit.DB.Architecture;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisUnpinCameraCommand : ExternalCommand
    {
        public UIDocument _doc = null;
        public AxisUnpinCameraCommand() { }
        public override void Execute()
        {
            var cData = ExternalCommandData;

            HelperFunctions.SetDefaultAxisSkin();

            _doc = cData.Application.ActiveUIDocument;

            Document doc = cData.Application.ActiveUIDocument.Document;

            // The logger is looked up on every run, not kept in a field.
            var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("AxisUnpinCameraCommand");
            Telemetry.Debug("AxisUnpinCameraCommand", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name);

            List<Element> selection = new List<Element>();

            // Passing false is the only work the command does on the document; it sets up no
            // transaction of its own.
            HelperFunctions.SetCameraViewPin(doc, Global._PARAM_AXIS_PIN_POSITION, false);
        }
    }
}
