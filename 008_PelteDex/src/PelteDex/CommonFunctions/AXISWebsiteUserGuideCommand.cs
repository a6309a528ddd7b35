/*
 * Opens the user guide page: the skin is reset, the launch is logged and tracked, and
 * Process.Start is given the address. A failure at any step is logged, handed to Revit through
 * message and returns Failed.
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
public class AXISWebsiteUserGuideCommand : IExternalCommand
{
    public Result Execute
    (
        ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("AXIS User Guide");
            TelemetryReporter.TrackEvent("AXIS User Guide",
                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
                null, null);
            // Returns as soon as the process is started; the browser is not awaited.
            Process.Start("http://checkinstallation.me/user-guide/");
            return Result.Succeeded;
        }
        catch (Exception e)
        {
            // Logs only the message text; the stack trace is not written.
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message ?? string.Empty);
            message = e.Message;
            return Result.Failed;
        }
    }
}
