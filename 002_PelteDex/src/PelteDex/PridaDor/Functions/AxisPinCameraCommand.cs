/*
 * Calls HelperFunctions.SetCameraViewPin on the active document with "Axis Camera View" and true,
 * after applying the shared skin and logging and tracking the start. No try block or transaction
 * is opened here, so an exception from the helper leaves Execute.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using RevitToolkit.External;
using System.Reflection;


namespace PelteDex.PridaDor.Functions

{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    #region commands
    /// <summary>
    ///     All PridaDor already in Revit get a pin.  This method provides pins for all the future views.
    /// </summary>
    public class AxisPinCameraCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public AxisPinCameraCommand()
        {
        }

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            HelperFunctions.SetDefaultAxisSkin();

            this._doc = commandData.Application.ActiveUIDocument;

            Document doc = commandData.Application.ActiveUIDocument.Document;

            ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _logger.Info("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name);
            Telemetry.TrackEvent("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name, null, null);

            // Any transaction needed for the pin change must be opened inside the helper, because
            // none is opened here.
            HelperFunctions.SetCameraViewPin(doc, "Axis Camera View", true);
        }
    }
    #endregion top level commands
}
