/*
 * Revit command that opens a fixed tutorials web page through the shell. Before that it applies
 * the default skin and logs an info entry and a telemetry event. Any exception is logged, copied
 * into message for Revit to display, and returned as Failed.
 */
using System;
using PelteDex.PridaDor.Functions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System.Diagnostics;
using System.Reflection;

namespace PelteDex.CommonFunctions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
public class AxisTutorialsCommand : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        ILog log = null;
        try
        {
            // Setting default AXIS skin style
            HelperFunctions.SetDefaultAxisSkin();
            
            if (log == null) log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                
            log.Info("AxisTutorialsCommand");
            // The event name matches the info entry. The second argument is the full type name
            // joined to "Execute" with a dot.
            Telemetry.TrackEvent("AxisTutorialsCommand", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, null, null);

            // UseShellExecute lets the default browser handle the https address. Without it,
            // Process.Start would try to run the address as a program file.
            Process.Start(new ProcessStartInfo("https://tutorials-site.example/exclusive-tutorials") { UseShellExecute = true });
            return Result.Succeeded;
        }
        catch (Exception ex)
        {
            var _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            _log.Error(ex.Message ?? string.Empty);
            message = ex.Message;
            return Result.Failed;
        }
    }
}
