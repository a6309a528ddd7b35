/*
 * Revit command that opens a section of the product web page, chosen by the fragment after #,
 * through the shell. Before that it applies the default skin and logs an info entry and a
 * telemetry event. Any exception is logged, copied into message and returned as Failed.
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
public class AXISWebsiteFAQCommand : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        ILog log = null;
        try
        {
            // Setting default AXIS skin style
            HelperFunctions.SetDefaultAxisSkin();
            
            if (log == null) log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                
            log.Info("AXISWebsiteFAQCommand");
            Telemetry.TrackEvent("AXISWebsiteFAQCommand", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, null, null);

            // The shell passes the whole address, fragment included, to the default handler.
            // UseShellExecute is required for that.
            Process.Start(new ProcessStartInfo("http://www.product-site.example/v2/index.html#about-section-2") { UseShellExecute = true });
            return Result.Succeeded;
        }
        catch (Exception ex)
        {
            // Revit displays message when the command returns Failed.
            var _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            _log.Error(ex.Message ?? string.Empty);
            message = ex.Message;
            return Result.Failed;
        }
    }
}
