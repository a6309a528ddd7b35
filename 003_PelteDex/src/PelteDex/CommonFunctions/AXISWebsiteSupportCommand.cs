/*
 * Records use of the website-support command as a read-only Revit command: it sets the default
 * skin, writes the command name to the log and reports it, with the qualified method name, to
 * Telemetry. Any exception is logged, stored in ErrorMessage and shown in a message box whose text
 * begins with the class name and whose caption is the command name.
 */
using System;
using Autodesk.Revit.Attributes;
using log4net;
using RevitToolkit.External;
using System.Reflection;
using DevExpress.XtraEditors;
using PelteDex.PridaDor.Functions;
using PelteDex.Common;

namespace PelteDex.CommonFunctions
{
    [Transaction( TransactionMode.ReadOnly )]
    [Regeneration( RegenerationOption.Manual )]
    [Journaling( JournalingMode.NoCommandData )]
    public class AXISWebsiteSupportCommand : ExternalCommand
    {
        public override void Execute()
        {
            var log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
            try
            {
                PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin();
                log.Info( StringConstants.CommandName.WebsiteSupport );
                // The second argument joins the declaring type's full name and "Execute" with a
                // dot; the two trailing arguments are passed as null.
                Telemetry.Show2( StringConstants.CommandName.WebsiteSupport, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null );
            }
            catch( Exception ex )
            {
                var log2 = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
                log2.Error( ex.Message ?? string.Empty );
                ErrorMessage                                                   = ex.Message;
                XtraMessageBox.Show( "Error in: " + System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name + "\n" + ex.Message,StringConstants.CommandName.WebsiteSupport,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
