/*
 * Opens the category selector form as a modal dialog owned by the Revit main window, after
 * applying the skin and writing a log and telemetry entry. Any exception is caught and its message
 * is returned to Revit with Result.Failed.
 */
using PelteDex.CommonForms;
using System;
using System.Diagnostics;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System.Reflection;
using DevExpress.XtraEditors;
using PelteDex.RenraBex.Functions;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCollisionDomainSettingsCommand : IExternalCommand
    {
        public UIDocument _doc = null;

        public AxisCollisionDomainSettingsCommand() { }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                //Always use new default skin;
                var axisSkin = false;
                XtraForm selectedAxisForm = null;

                // Passes false and a null form to the skin helper.
                HelperFunctions.SetDefaultAxisSkin(axisSkin, selectedAxisForm);

                // get active doc ember
                _doc = commandData.Application.ActiveUIDocument;
                Document doc = commandData.Application.ActiveUIDocument.Document;

                var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

                // Log
                logger.Info("[" + MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name + "()]");

                Telemetry.TrackEvent("[" + MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name + "()]", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);


                xtraFormCategorySelector settings = new xtraFormCategorySelector(_doc.Document);
                // The main window handle of the current process, which is Revit itself, becomes
                // the dialog owner through JtWindowHandle, so the dialog stays modal to Revit.
                Process currentProcess = Process.GetCurrentProcess();
                IntPtr handle = currentProcess.MainWindowHandle;
                JtWindowHandle jtWindow = new JtWindowHandle(handle);
                settings.ShowDialog(jtWindow);

                // Returns Succeeded whatever the dialog result.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // On Failed, Revit shows this message text to the user.
                message = ex.Message;
                return Result.Failed;
            }
        }
    }
}
