/*
 * Runs a Revit external command that opens or creates the shared parameter file and shows a modal
 * form for adding family parameters to the active document. The command logs its start to two
 * loggers first. Any exception is shown in a message box. Because the transaction mode is Manual,
 * Revit opens no transaction for the command.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;

using Application = Autodesk.Revit.ApplicationServices.Application;

using CalviRix.Forms;
using CalviRix.Class;
using CalviRix.Class.Extensions;
using PelteDex.CalviRix.Class;

using log4net;

namespace CalviRix.Class.Commands
{
    /// <summary>
    /// Revit专有功能代码
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    [AECCommandAttribute(
        Text = "Add Family Parameters New",
        Tooltip = "Add Family Parameters New",
        Description = "Add Family Parameters New")]
    public class AddParameterCommandNew: AECCommand<AddParameterCommandNew>, IExternalCommand
    {
        /// <summary>
        /// 执行
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                UIDocument uidoc = commandData.Application.ActiveUIDocument;
                Application app = commandData.Application.Application;
                // The log4net logger is keyed by the declaring type, so entries are grouped under
                // this command class.
                ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                Log.Info(StringTable.qq(1896785421));
                // Sends the same entry to the second logger, with the type's full name and the
                // method name joined by a table string.
                Logger.ss(StringTable.qq(1896785421), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.qq(1896789699) + MethodBase.GetCurrentMethod()?.Name, null, null);

                DefinitionFile aSharedFile = app.AccessOrCreateSharedParameterFile(true);
                // The form gets the active UI document and the definition file; it blocks until
                // closed.
                frmAddParameters formAdd = new frmAddParameters(uidoc, aSharedFile);
                formAdd.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Success is returned even after the catch block has shown an error, so Revit treats
            // every run as completed.
            return Result.Succeeded;
        }
    }
}
