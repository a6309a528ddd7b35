/*
 * Opens the product homepage: it resets the skin, logs and tracks the launch, then hands the
 * address to Process.Start so the system opens it. Any exception on the way is logged, passed back
 * through message and returns Failed, so Revit reports it.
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
public class AXISWebsiteCommand : IExternalCommand
{
    public Result Execute
    (
        ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("AXIS Homepage");
            // The source string is the declaring type's full name plus the method name.
            TelemetryReporter.TrackEvent("AXIS Homepage",
                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
                null, null);
            Process.Start("http://checkinstallation.me/");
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
