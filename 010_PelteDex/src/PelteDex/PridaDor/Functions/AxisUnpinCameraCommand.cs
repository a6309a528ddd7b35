/*
 * Revit external command that logs its start through log4net and Logger.ss, then calls
 * HelperFunctions.SetCameraViewPin with false on the active document.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Manual mode means Revit opens no transaction, so any model change must be wrapped in one by
    /// the called helpers.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]

    public class AxisUnpinCameraCommand : IExternalCommand
    {
        public UIDocument _doc = null;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin(false, null);

            _doc = commandData.Application.ActiveUIDocument;
            Document document = commandData.Application.ActiveUIDocument.Document;
            var myLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            myLog.Info("=== Axis Cameras: Unpin Camera ===");
            // The null-conditional operators keep this source string from throwing if reflection
            // yields no type or method.
            Logger.ss("=== Axis Cameras: Unpin Camera ===", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.qq(1896789699) + MethodBase.GetCurrentMethod()?.Name, null, null);

            #region UnpinCamera

            HelperFunctions.SetCameraViewPin(document, "", false);


            #endregion
            // Success is reported without checking the helper's outcome.
            return Result.Succeeded;
        }
    }
}
