/*
 * Collects a support request from the user and sends it, with log and environment details, through
 * MailerHelperClasses.ReportIssue. Execute first tries to copy the current rolling log file to a
 * timestamped name and passes that copy's path to SupportForm. If the dialog closes with OK, it
 * builds base64 attachments from the form's log text and optional file, and gathers the Revit and
 * add-in version strings plus the document's unit system. It then submits the subject, the
 * composed body, the attachments, the versions and the email. A confirmation appears only for a
 * success status, and exceptions outside the inner copy step are logged and shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using DevExpress.XtraEditors;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes.Email;
using PelteDex.CommonForms;
using PelteDex.Common;
using log4net;
using log4net.Appender;
using RevitToolkit.External;
using Application = System.Windows.Forms.Application;

namespace PelteDex.CommonFunctions
{
    [Transaction( TransactionMode.ReadOnly )]
    [Regeneration( RegenerationOption.Manual )]
    [Journaling( JournalingMode.NoCommandData )]
    public class AXISSupportRequest : ExternalCommand
    {
        public override void Execute()
        {
            var log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
            try
            {
                PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin();
                log.Info( StringConstants.CommandName.Support );
                Telemetry.Show2( StringConstants.CommandName.Support, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null );
                var attachmentFile = string.Empty;

                // Copy failures are caught here so the form still opens, just with an empty
                // attachmentFile.
                try
                {

                    var fileAppender =
                        log.Logger.Repository.GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();

                    FileInfo log4NetLogInfo = null;
                    
                    if(fileAppender != null)
                        log4NetLogInfo = new FileInfo(fileAppender.File);
                    

                    // The property pattern is true only when a FileInfo was created and the file
                    // exists, so a missing appender or an absent log skips the copy.
                    if(log4NetLogInfo is { Exists: true })
                    {
                        var dateNow = DateTime.UtcNow;
                        // Every occurrence of the extension text in the path gets the UTC
                        // timestamp in yyyyMMdd_HH_mm_ss form put before it, so name plus
                        // extension becomes name, timestamp, extension. CopyTo does not overwrite,
                        // so if the extension text is absent (the destination equals the source)
                        // or a copy from the same second exists, it throws and the inner catch
                        // leaves attachmentFile empty.
                        var copiedLogInfo = log4NetLogInfo.CopyTo(fileAppender.File.Replace(StringConstants.StandardOutputFileExtention, dateNow.ToString("yyyyMMdd_HH_mm_ss") + StringConstants.StandardOutputFileExtention));
                        if(copiedLogInfo.Exists)
                        {
                            attachmentFile = copiedLogInfo.FullName;
                        }
                    }
                }
                catch( Exception ex )
                {
                    log.Error("Error in Support Request Log Info " + ex.Message );
                }

                var supportForm = new SupportForm( ExternalCommandData, attachmentFile );
                if(supportForm.ShowDialog() == DialogResult.OK)
                {
                    var sendingAttachments = new System.Collections.Generic.List<PelteDex.Classes.Email.Attachment>();
                    // The form's log text is encoded as an in-memory attachment under the standard
                    // output file name; empty text adds nothing.
                    if(!string.IsNullOrEmpty( supportForm.LogInfoNRows ))
                    {
                        var logInfoAttachment = new PelteDex.Classes.Email.Attachment()
                        {
                            name   = StringConstants.StandardOutputFileName, base64 = MailerHelperClasses.StringToBase64(supportForm.LogInfoNRows)
                        };
                        sendingAttachments.Add(logInfoAttachment);
                    }

                    // A user-chosen file is attached only when its path points at an existing
                    // file; otherwise it is skipped without a message.
                    if(!string.IsNullOrEmpty(supportForm.AttatchmentPath.Text))
                    {
                        FileInfo picAttachment = new FileInfo(supportForm.AttatchmentPath.Text);
                        if(picAttachment.Exists)
                        {
                            var attDataPic = new PelteDex.Classes.Email.Attachment()
                            {
                                name   = picAttachment.Name, base64 = MailerHelperClasses.FileToBase64(picAttachment)
                            };
                            sendingAttachments.Add(attDataPic);
                        }
                    }
                    
                    var addInVersion = StringConstants.AddInSetup.LabelAddInVersion + Global.ieu();
                    var revitVersion = StringConstants.AddInSetup.LabelRevitVersion + ExternalCommandData.Application.Application.VersionNumber;
                    var revitBuild = StringConstants.AddInSetup.LabelRevitBuild + ExternalCommandData.Application.Application.VersionBuild;

                    // Stays empty when Revit has no active UI document, so the versions list still
                    // has four entries.
                    var unitSystem = string.Empty;
                    var uiDoc = ExternalCommandData.Application.ActiveUIDocument;
                    if(uiDoc != null)
                    {
                        var document = uiDoc.Document;
                        
                        if(document != null)
                        {
                            unitSystem = Application.CurrentCulture.TextInfo.ToTitleCase(document.DisplayUnitSystem.ToString()) ?? string.Empty;
                        }
                    }

                    // Each entry has the unit-system label text stripped out before it is sent.
                    var versions = new System.Collections.Generic.List<string>()
                                             {
                                                 revitVersion.Replace(StringConstants.AddInSetup.LabelRevitUnitSystem, string.Empty),
                                                 revitBuild.Replace(StringConstants.AddInSetup.LabelRevitUnitSystem, string.Empty),
                                                 addInVersion.Replace(StringConstants.AddInSetup.LabelRevitUnitSystem, string.Empty),
                                                 unitSystem.Replace(StringConstants.AddInSetup.LabelRevitUnitSystem, string.Empty)
                                             };

                    var response =  MailerHelperClasses.ReportIssue(
                                                            supportForm.Subject.Text , 
                                                            $"{supportForm.CustomerName.Text}{Environment.NewLine}{Environment.NewLine}{supportForm.Description.Text}{Environment.NewLine}{Environment.NewLine}{supportForm.AdditionalInformation.Text}", 
                                                            sendingAttachments,
                                                            versions,
                                                            supportForm.Email.Text);

                    // Non-success responses show no message to the user.
                    if(response.IsSuccessStatusCode)
                    {
                        XtraMessageBox.Show(Strings.Toast_Message4);
                    }
                }
            }
            catch( Exception ex )
            {
                var log2 = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
                log2.Error( ex.Message ?? string.Empty );
                ErrorMessage = ex.Message;
                XtraMessageBox.Show( "Error in: " + System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name + "\n" + ex.Message,StringConstants.CommandName.Support,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
