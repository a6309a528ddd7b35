/*
 * Opens the frequently asked questions page the same way: skin reset, log entry, telemetry event,
 * then Process.Start on the address. Exceptions are logged, copied into message and end the
 * command as Failed.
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
public class AXISWebsiteFAQCommand : IExternalCommand
{
    public Result Execute
    (
        ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("AXIS Release Notes");
            // The null-conditionals keep a null reflection result from throwing; its part of the
            // source string is then empty.
            TelemetryReporter.TrackEvent("AXIS Release Notes",
                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
                null, null);
            Process.Start("http://checkinstallation.me/frequently-asked-questions/");
            return Result.Succeeded;
        }
        catch (Exception e)
        {
            // Falls back to an empty string when the message is null.
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message ?? string.Empty);
            message = e.Message;
            return Result.Failed;
        }
    }
}
