/*
 * Opens the tutorial video channel on a public video site after the usual skin reset, log entry
 * and telemetry event. Errors from any step are logged, returned through message and make the
 * command report Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using log4net;
using System;
using System.Diagnostics;
using System.Reflection;

namespace PelteDex.CommonFunctions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
public class AxisTutorialsCommand : IExternalCommand
{
    public Result Execute
    (
        ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("Axis Tutorials");
            // The event name and log text match, so both can be searched by the same label.
            TelemetryReporter.TrackEvent("Axis Tutorials",
                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
                null, null);
            Process.Start("https://www.youtube.com/@axisrevit");
            return Result.Succeeded;
        }
        catch (Exception e)
        {
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message ?? string.Empty);
            // Revit shows this message to the user when the command returns Failed.
            message = e.Message;
            return Result.Failed;
        }
    }
}
