/*
 * Opens a help page through the operating system shell when this Revit command runs. It first
 * applies a skin, logs the call and sends a telemetry event. It then asks
 * AzureBlobSync.ExecuteSyncLocalHelpFiles for a path and launches it. If that step throws, it
 * looks for Start_BelvoNia.html in two fixed folders under ARAEvolve in the temp directory, and as
 * a last resort launches whatever path it is still holding. Exceptions that escape are logged,
 * stored in ErrorMessage and shown in a message box.
 */
using Autodesk.Revit.Attributes;
using PelteDex.PridaDor.Functions;
using DevExpress.XtraEditors;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PelteDex.CommonFunctions
{
    /// <summary>
    /// The command only launches an external file, so it asks Revit for read-only transaction mode.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class BelvoNiaCommand : ExternalCommand
    {
        public override void Execute()
        {
            log4net.ILog log;

            try
            {
                bool IsManualTheme = false;
                DevExpress.XtraEditors.XtraForm form = null;

                HelperFunctions.SetDefaultAxisSkin(IsManualTheme, form);

                log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Info("BelvoNiaCommand: Execute");

                var eventName = "BelvoNiaCommand: Execute";
                // If reflection returns null, the null-conditional operators turn that part into
                // an empty string in the concatenation instead of throwing.
                var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + "." + MethodBase.GetCurrentMethod()?.Name;
                IDictionary<string, string> properties = null;
                IDictionary<string, double> metrics = null;
                Telemetry.TrackEvent(eventName, methodName, properties, metrics);
                // This value stays in place if the sync call throws before returning, and the last
                // fallback below launches it.
                string pathLookUpHelpfiles = "<default help location>";
                try
                {
                    pathLookUpHelpfiles = AzureBlobSync.ExecuteSyncLocalHelpFiles();
                    bool isEmpty = string.IsNullOrEmpty(pathLookUpHelpfiles);
                    // An empty result launches nothing and does not reach the fallback, which runs
                    // only on an exception.
                    if (!isEmpty)
                    {
                        using (Process process = new Process())
                        {
                            process.StartInfo.FileName = pathLookUpHelpfiles;
                            // Shell execution opens a file such as .html in its associated
                            // application instead of treating it as an executable.
                            process.StartInfo.UseShellExecute = true;
                            process.Start();
                        }
                    }
                }
                catch (Exception ex)
                {

                    log.Error(ex.Message);
                    FileInfo tempPath = new FileInfo(Path.GetTempPath());
                    log.Info(tempPath.FullName ?? string.Empty);
                    // When the temp folder's last segment parses as a GUID, its parent is used.
                    // For example, X\Temp\<guid>\ becomes X\Temp.
                    bool tempPathIsGUID = Guid.TryParse(tempPath.Directory.Name, out _);
                    if (tempPathIsGUID)
                    {
                        tempPath = new FileInfo(tempPath.Directory.Parent.FullName);
                    }

                    log.Info(tempPath.FullName ?? string.Empty);

                    string pathExtracted = Path.Combine(tempPath.FullName, "ARAEvolve");

                    FileInfo pathHelpFile = new FileInfo(Path.Combine(pathExtracted, "Axis_METIS_Plugin_Help_File", "Start_BelvoNia.html"));
                    if (pathHelpFile.Exists)
                    {
                        log.Info($"Opening file in the local blob store: {pathHelpFile}");
                        using (Process process = new Process())
                        {
                            process.StartInfo.FileName = pathHelpFile.FullName;
                            process.StartInfo.UseShellExecute = true;
                            process.Start();
                        }
                        // The first candidate that exists wins, and returning skips the later
                        // candidates.
                        return;
                    }

                    pathHelpFile = new FileInfo(Path.Combine(pathExtracted, "ARAEvolve_TEMP", "Axis_METIS_Plugin_Help_File", "Start_BelvoNia.html"));
                    if (pathHelpFile.Exists)
                    {
                        log.Info($"Opening file in the local blob store: {pathHelpFile}");
                        using (Process process = new Process())
                        {
                            process.StartInfo.FileName = pathHelpFile.FullName;
                            process.StartInfo.UseShellExecute = true;
                            process.Start();
                        }
                        return;
                    }

                    // If neither candidate exists, the path launched here is the sync result if
                    // that call returned before the launch failed, and otherwise the initial
                    // value.
                    log.Info("Trying to open the default location" + pathLookUpHelpfiles);

                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = pathLookUpHelpfiles;
                        process.StartInfo.UseShellExecute = true;
                        process.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // The logger is fetched again because the outer try can throw before the first
                // assignment, for example inside SetDefaultAxisSkin.
                log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
                ErrorMessage = ex.Message;
                XtraMessageBox.Show("Error: Command " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + " failed to execute" + "\n" + ex.Message, "Error Meessage", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
