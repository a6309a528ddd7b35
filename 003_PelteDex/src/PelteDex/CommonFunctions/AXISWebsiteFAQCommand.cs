/*
 * Opens the FAQ page, formed by appending "/faq" to StringConstants.AxisSetup.WebsiteUrl, in the
 * default browser as a read-only Revit command. It follows the same sequence as the other website
 * commands: skin, log entry, Telemetry report and shell start, with exceptions logged, stored in
 * ErrorMessage and shown.
 */
using System;
using System.Diagnostics;
using Autodesk.Revit.Attributes;
using log4net;
using RevitToolkit.External;
using System.Reflection;
using PelteDex.PridaDor.Functions;
using PelteDex.Common;
using DevExpress.XtraEditors;

namespace PelteDex.CommonFunctions
{
    [Transaction( TransactionMode.ReadOnly )]
    [Regeneration( RegenerationOption.Manual )]
    [Journaling( JournalingMode.NoCommandData )]
    public class AXISWebsiteFAQCommand : ExternalCommand
    {
        public override void Execute()
        {
            var log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
            try
            {
                PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin();
                log.Info( StringConstants.CommandName.WebsiteFaqs );
                Telemetry.Show2( StringConstants.CommandName.WebsiteFaqs, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null );
                // The suffix is appended verbatim to the base URL with no separator handling, so a
                // base of X gives X/faq, and UseShellExecute true lets the shell open it in the
                // registered browser.
                Process.Start( new ProcessStartInfo(( StringConstants.AxisSetup.WebsiteUrl + "/faq" ))
                {   UseShellExecute = true});
            }
            catch( Exception ex )
            {
                var log2 = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
                log2.Error( ex.Message ?? string.Empty );
                ErrorMessage                                                   = ex.Message;
                // The caption is the FAQ command name rather than a generic error title, and the
                // text starts with the class name.
                XtraMessageBox.Show( "Error in: " + System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name + "\n" + ex.Message,StringConstants.CommandName.WebsiteFaqs,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
