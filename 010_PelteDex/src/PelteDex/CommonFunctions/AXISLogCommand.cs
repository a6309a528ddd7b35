/*
 * Opens the log file written by the first log4net RollingFileAppender in the logger repository,
 * using the shell so the system's default program for that file type shows it. Before that it
 * applies the default skin, writes an info entry and records a telemetry event. Any exception is
 * logged and returned to Revit as the failure message.
 */
using System;
using PelteDex.PridaDor.Functions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using log4net.Appender;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace PelteDex.CommonFunctions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
public class AXISLogCommand : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        ILog log = null;
        try
        {
            // Setting default AXIS skin style
            HelperFunctions.SetDefaultAxisSkin();
            
            if (log == null) log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                
            log.Info("AXISLogCommand");
            Telemetry.TrackEvent("AXISLogCommand", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, null, null);

            // Only the first rolling file appender is used. If the configuration has none, nothing
            // is opened and an info line says so.
            var fileAppender = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Logger.Repository.GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
            if (fileAppender != null)
            {
                // UseShellExecute lets the shell pick the program from the file extension. Without
                // it, the text file path would be started as an executable.
                Process.Start(new ProcessStartInfo(fileAppender.File) { UseShellExecute = true });
                log.DebugFormat("Opening written log file. {0}", fileAppender.File);
            }
            else
                log.Info("Cannot Open log file.");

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
