/*
 * Revit command that opens the user guide PDF from a fixed web address through the shell. Before
 * that it applies the default skin and logs an info entry and a telemetry event. Any exception,
 * such as no handler for the address, is logged, copied into message and returned as Failed.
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
public class AXISWebsiteUserGuideCommand : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        ILog log = null;
        try
        {
            // Setting default AXIS skin style
            HelperFunctions.SetDefaultAxisSkin();
            
            if (log == null) log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                
            log.Info("AXISWebsiteUserGuideCommand");
            Telemetry.TrackEvent("AXISWebsiteUserGuideCommand", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, null, null);

            // UseShellExecute makes the shell open the PDF address with the system's default
            // handler, instead of treating it as a program to run.
            Process.Start(new ProcessStartInfo("http://www.product-site.example/resources/User_Guide_2023.11.0.pdf") {UseShellExecute = true});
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
