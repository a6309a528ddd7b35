/*
 * Collects a support request from the user and sends it with log and version details. A
 * time-stamped copy of the current rolling log is made first, and its path is given to
 * SupportForm. If the dialog closes with OK, the form's log text and an optional user-chosen file
 * become base64 attachments. The Revit version, build, add-in version and display unit system go
 * into an info list passed to MailerHelperClasses.ReportIssue. The response status decides between
 * a confirmation box and a Failed result. Any other exception is logged and returned as the
 * failure message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes.Email;
using PelteDex.CommonForms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using log4net.Appender;
using System.Linq;
using System.Reflection;

namespace PelteDex.CommonFunctions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.UsingCommandData)]
public class AXISSupportRequest : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        ILog log = null;
        
        try
        {
            // Setting default AXIS skin style
            HelperFunctions.SetDefaultAxisSkin();

            if (log == null) log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("AXISSupportRequest");

            Logger.TrackOperation("AXISSupportRequest", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, null, null);

            var logFilePath = string.Empty;
            // Copying the log has its own try block, so a failure here is only logged and the form
            // still opens with an empty log path.
            try
            {
                var fileAppender = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Logger.Repository.GetAppenders().OfType<RollingFileAppender> ().FirstOrDefault();
                if (fileAppender != null)
                {
                    FileInfo fileToCopyInfo = new FileInfo(fileAppender.File);
                    if (fileToCopyInfo.Exists)
                    {
                        // The copy keeps the folder and inserts a fourteen-digit UTC stamp, from
                        // year down to second, before "Log.txt". If the path lacks "Log.txt", or a
                        // second request lands in the same second, CopyTo targets an existing file
                        // and throws. The catch below logs that.
                        FileInfo destFileCopyInfo = fileToCopyInfo.CopyTo(fileAppender.File.Replace("Log.txt", DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "Log.txt"));
                        if (destFileCopyInfo.Exists)
                        {
                            logFilePath = destFileCopyInfo.FullName;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                log.Error("Could not copy log file: " +e1.Message);
            }
            
            // SupportForm receives the copied log path, which stays empty when no copy was made.
            var f = new SupportForm(commandData, logFilePath);

            if (f.ShowDialog() == DialogResult.OK)
            {
                var attachments = new List<Attachment>();

                // LogInfoNRows is sent as text in an attachment named LogInfo.txt, and an empty
                // value adds no attachment.
                if (!string.IsNullOrEmpty(f.LogInfoNRows))
                {
                    var logAttachment = new Attachment();
                    logAttachment.FileName = "LogInfo.txt";
                    logAttachment.base64 = MailerHelperClasses.StringToBase64(f.LogInfoNRows);
                    attachments.Add(logAttachment);
                }

                // A path to a missing file is skipped without a message. An existing file is
                // attached under its own file name.
                if (!string.IsNullOrEmpty(f.AttatchmentPath.Text))
                {
                    FileInfo file = new FileInfo(f.AttatchmentPath.Text);
                    if (file.Exists)
                    {
                        Attachment filterAttachment = new Attachment()
                        {
                            FileName = file.Name,
                            base64 = MailerHelperClasses.FileToBase64(file)
                        };
                        attachments.Add(filterAttachment);
                    }
                }

                var axisver = $"AxisVersion: {Global.GetFullVersion()}";
                var revitver = $"RevitVersion: {commandData.Application.Application.VersionNumber}";
                var buildVer = $"AxisBuildVersion: {commandData.Application.Application.VersionBuild}";
                var unitOfMeasure = string.Empty;
                var activeDoc = commandData.Application.ActiveUIDocument;
                if (activeDoc != null)
                {
                    var archDoc = activeDoc.Document;
                    if (archDoc != null)
                    {
                        // The enum name of the document's DisplayUnitSystem goes through the
                        // current culture's ToTitleCase. With no active document, the unit entry
                        // stays empty.
                        unitOfMeasure = Application.CurrentCulture.TextInfo.ToTitleCase(archDoc.DisplayUnitSystem.ToString()) ?? string.Empty;
                    }
                }
                // Removing "Version: " joins each label to its value: "RevitVersion: " followed by
                // the number becomes "Revit" directly followed by it. The unit entry has no label
                // and passes through unchanged. The order is Revit, build, add-in, unit.
                List<string> info = new List<string>() { revitver.Replace("Version: ", string.Empty), buildVer.Replace("Version: ", string.Empty), axisver.Replace("Version: ", string.Empty), unitOfMeasure.Replace("Version: ", string.Empty) };
                // The body joins the customer name, description and additional information with
                // blank lines between them. Subject and Email go as separate arguments.
                var reportData = MailerHelperClasses.ReportIssue(f.Subject.Text, f.CustomerName.Text + Environment.NewLine + Environment.NewLine + f.Description.Text + Environment.NewLine + Environment.NewLine + f.AdditionalInformation.Text, attachments, info, f.Email.Text);
                // A success status shows a confirmation. A failed send shows an error, and the
                // command returns Failed.
                if (reportData.IsSuccessStatusCode)
                {
                    XtraMessageBox.Show("Your request has been sent successfully. Our Support team will review your request and will contact you soon.");
                }
                else
                {
                    log.Error("Support request could not be sent.");
                    XtraMessageBox.Show("Your request could not be sent. Please try again later.");
                    return Result.Failed;
                }
            }

            // A cancelled dialog also ends here as Succeeded, with nothing sent.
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
