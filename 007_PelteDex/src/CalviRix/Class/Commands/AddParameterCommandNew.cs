/*
 * Runs as a Revit external command that writes a log line, passes a usage event to bs.rx, opens
 * the shared parameter definition file and shows a modal form for adding parameters to the active
 * document. Any exception along the way is shown in a message box, and the command still reports
 * success to Revit.
 */
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using log4net;

namespace CalviRix.Class.Commands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.NoCommandData)]
public class AddParameterCommandNew : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        DefinitionFile definitionFile = null;
        try
        {
            UIDocument uIDocument = commandData.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application revitApp = commandData.Application.Application;
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(k.jv(991011802));
            string eventName = k.jv(991011802);
            string methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + k.jv(990987076) + MethodBase.GetCurrentMethod()?.Name;
            IDictionary<string, string> properties = null;
            IDictionary<string, double> metrics = null;
            // The event name, the declaring type's full name joined to the method name, and null
            // property and metric maps are passed on together.
            bs.rx(eventName, methodName, properties, metrics);
            definitionFile = revitApp.AccessOrCreateSharedParameterFile(true);
            frmAddParameters form = new frmAddParameters(uIDocument, definitionFile);
            // ShowDialog blocks until the form closes, so Execute returns only after the user has
            // finished with it.
            form.ShowDialog();
        }
        catch (System.Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
        // Returned even after an exception was caught, so Revit never sees a failed or cancelled
        // result from this command.
        return Result.Succeeded;
    }
}
