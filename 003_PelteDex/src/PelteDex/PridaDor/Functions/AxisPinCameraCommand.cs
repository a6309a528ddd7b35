/*
 * Revit external command that applies the default skin, logs the action, reports it through
 * Telemetry.Show2, then calls HelperFunctions.SetCameraViewPin on the active document with the
 * text "Pin" and true.
 */
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using RevitToolkit.External.UI;
using Selection = Autodesk.Revit.UI.Selection.Selection;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantAssignment
// ReSharper disable FunctionRecursiveOnAllPaths
namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisPinCameraCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public override void Execute()
        {
            var data = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin();
            _doc  = data.Application.ActiveUIDocument;
            var document = data.Application.ActiveUIDocument.Document;
            var Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            Logger.Info("Pin a Camera");
            Telemetry.Show2("Pin a Camera",  MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +"."+ MethodBase.GetCurrentMethod()?.Name, null, null);

            // No try/catch surrounds this call, unlike the other commands here, so any exception
            // from it leaves Execute.
            HelperFunctions.SetCameraViewPin(document, "Pin", true);
        }
    }
}
