/*
 * Revit external command that resets the default skin, stores the active UI document, logs and
 * sends a telemetry event, then calls the camera view pin helper with false for a looked-up view
 * name.
 */
using System.Text;
using System.Windows;
using System.Net.Http;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Reflection;
using log4net;
using System.Timers;
using TelnoBex.Views.AxisHome;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// With manual transaction mode Revit opens no transaction for the command, so any model change
    /// must happen in one the helper opens.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisUnpinCameraCommand : IExternalCommand
    {

        /// <summary>
        /// Null until Execute runs; each run overwrites it with the current active UI document.
        /// </summary>
        public UIDocument _doc = null;
        public AxisUnpinCameraCommand()
        {

        }
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin(false, null);

            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;

            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info(StringLookup.GetString(-242975910));
            // The event detail is the declaring type's full name, a looked-up separator and the
            // method name; if the type is null, only the separator and name remain.
            Telemetry.TrackEvent
                (
                StringLookup.GetString(-242975910),
                System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName
                + StringLookup.GetString(-242980263)
                + System.Reflection.MethodBase.GetCurrentMethod()?.Name,
                null,
                null
                );
            HelperFunctions.SetCameraViewPin(doc, StringLookup.GetString(-242975604), false);

            // The command reports success whatever the helper did.
            Result result = Result.Succeeded;
            return result;
        }

    }    

   
}
