/*
 * Collects and submits a support request from inside Revit. It logs and records the launch, then
 * copies the active rolling log file to a timestamped sibling so the form can offer it. It then
 * shows SupportForm; on OK the fields are packed into a SupportRequest and posted through
 * API.PostSupportRequest. A failed log copy is only logged, leaving the path empty, so the form
 * still opens. Any other exception is logged, copied into message for Revit to show, and returns
 * Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.CommonForms;
using TelnoBex;
using log4net;
using log4net.Appender;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace PelteDex.CommonFunctions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
public class AXISSupportRequest : IExternalCommand
{
    public Result Execute
    (
        ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        ILog log = null;
        // Stays empty unless a copy is made below; an empty path is passed to the form as is.
        string logPath = string.Empty;
        try
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("AXIS User Guide");
            TelemetryReporter.TrackEvent("AXIS User Guide",
                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
                null, null);
            try
            {
                // Takes the first rolling file appender only; with none configured this is null
                // and the copy is skipped.
                FileAppender fileAppender =
                    log.Logger.Repository.GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
                if (fileAppender != null)
                {
                    FileInfo logFile = new FileInfo(fileAppender.File);

                    if (logFile.Exists)
                    {
                        // The UTC stamp goes in front of every ".txt" in the path, so Log.txt
                        // becomes Log, then the stamp, then .txt. CopyTo does not overwrite, so a
                        // second copy in the same second, or a path with no ".txt", throws into
                        // the catch below.
                        FileInfo logCopy = logFile.CopyTo(fileAppender.File.Replace(".txt",
                            DateTime.UtcNow.ToString("MM-dd-yy-H-mm-ss") + ".txt"));
                        if (logCopy.Exists)
                        {
                            logPath = logCopy.FullName;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("could not copy log file: " + e.Message);
            }

            SupportForm form = new SupportForm(commandData, logPath);
            // Cancel or close skips posting and still returns Succeeded; the description sent
            // joins Description and AdditionalInformation with a blank line between them.
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Only an Accepted status shows the confirmation. Any other status shows an error,
                // and the command returns Failed.
                if (API.PostSupportRequest(new SupportRequest()
                    {
                        Email = form.Email.Text,
                        Name = form.CustomerName.Text,
                        Subject = form.Subject.Text,
                        Description = form.Description.Text + Environment.NewLine + Environment.NewLine +
                                      form.AdditionalInformation.Text,
                        Attatchment = form.AttatchmentPath.Text
                    }) == HttpStatusCode.Accepted)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Support request was submitted successfully.");
                }
                else
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Support request could not be sent.");
                    DevExpress.XtraEditors.XtraMessageBox.Show("Your request could not be sent. Please try again later.");
                    return Result.Failed;
                }
            }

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
