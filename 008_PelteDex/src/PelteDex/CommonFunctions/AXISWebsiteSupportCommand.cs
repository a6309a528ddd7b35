/*
 * Handles the support button by resetting the skin, logging and tracking the launch, and returning
 * Succeeded with nothing else done. An exception from any of these steps is logged, copied into
 * message and returned as Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using log4net;
using System;
using System.Reflection;

namespace PelteDex.CommonFunctions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
public class AXISWebsiteSupportCommand : IExternalCommand
{
    public Result Execute
    (
        ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("AXIS Support");
            // Reports this command's type and method name, as Namespace.Type.Execute, as the event
            // source.
            TelemetryReporter.TrackEvent("AXIS Support",
                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
                null, null);
            return Result.Succeeded;
        }
        catch (Exception e)
        {
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message ?? string.Empty);
            message = e.Message;
            return Result.Failed;
        }
    }
}
