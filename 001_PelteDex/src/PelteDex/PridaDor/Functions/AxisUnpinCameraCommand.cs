/*
 * Runs a Revit external command that applies the default skin and logs the action through both
 * log4net and LogHelper. It then calls HelperFunctions.SetCameraViewPin on the active document
 * with false, under an unpin comment.
 */
using System.Reflection;
using Autodesk.Revit.Attributes;
using PelteDex.PridaDor.Functions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using RevitToolkit.External;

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
        /// The logger is created on each run and is named after this class. Execute stores the
        /// active UIDocument in _doc before reading its Document.
        /// </summary>
        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;

            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Unpin Camera");
            LogHelper.CatchManager("Unpin Camera", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);
 
            //set unpin
            HelperFunctions.SetCameraViewPin(doc, null, false);
        }
    }
}
