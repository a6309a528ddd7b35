/*
 * Opens the add-in's log4net rolling log file in whatever program the shell associates with it, as
 * a read-only Revit command. Execute applies the default skin, logs the command name and reports
 * it to Telemetry. It then looks up the first RollingFileAppender in the logger's repository and
 * starts its File path. Any exception is logged, stored in ErrorMessage and shown in a message
 * box.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.Attributes;
using PelteDex.Common;
using log4net;
using log4net.Appender;
using RevitToolkit.External;

namespace PelteDex.CommonFunctions
{
    [Transaction( TransactionMode.ReadOnly )]
    [Regeneration( RegenerationOption.Manual )]
    [Journaling( JournalingMode.NoCommandData )]
    public class AXISLogCommand : ExternalCommand
    {
        public override void Execute()
        {
            var log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
            try
            {
                PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin();
                log.Info( StringConstants.CommandName.LogManageDropdown );
                Telemetry.Show2( StringConstants.CommandName.LogManageDropdown, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null );
                // Only the first RollingFileAppender counts; with no such appender configured
                // FirstOrDefault yields null and the else branch just logs No_Open.
                var fileAppender = LogManager
                    .GetLogger( MethodBase.GetCurrentMethod().DeclaringType ).Logger.Repository.GetAppenders()
                    .OfType<RollingFileAppender>().FirstOrDefault();

                if( fileAppender != null )
                {
                    // UseShellExecute true makes the shell pick the application for the file's
                    // type instead of trying to run the log as an executable.
                    Process.Start( new ProcessStartInfo( fileAppender.File ) { UseShellExecute = true } );
                    log.DebugFormat( Strings.File_An_Open, fileAppender.File );
                }
                else
                {
                    log.Info( Strings.No_Open );
                }
            }
            catch( Exception ex )
            {
                var log2 = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
                log2.Error( ex.Message ?? string.Empty );
                ErrorMessage                                                   = ex.Message;
                // The text starts with the declaring class name, here AXISLogCommand, so the user
                // sees which command failed.
                DevExpress.XtraEditors.XtraMessageBox.Show( "Error in: " + System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name + "\n" + ex.Message,Strings.File_Error,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
