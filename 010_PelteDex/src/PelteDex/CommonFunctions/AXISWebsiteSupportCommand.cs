/*
 * Revit command that applies the default skin, writes an info log entry and records a telemetry
 * event under this class and method name, then returns Succeeded without opening anything. An
 * exception from any of these steps is logged and copied into message for Revit to show, and the
 * result becomes Failed.
 */
using System;
using PelteDex.PridaDor.Functions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System.Reflection;

namespace PelteDex.CommonFunctions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
public class AXISWebsiteSupportCommand : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        ILog log = null;
        try
        {
            // Setting default AXIS skin style
            HelperFunctions.SetDefaultAxisSkin();
            
            if (log == null) log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                
            log.Info("AXISWebsiteSupportCommand");
            // The second argument joins the declaring type's full name and "Execute" with a dot.
            Telemetry.TrackEvent("AXISWebsiteSupportCommand", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, null, null);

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
