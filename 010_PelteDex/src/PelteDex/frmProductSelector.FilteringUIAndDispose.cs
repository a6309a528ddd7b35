/*
 * Holds the product selector form's filtering-UI and display-text handlers, the refresh handler, a
 * formatter that turns explorer view style values into readable names, and the form's disposal.
 */
using System.Text.RegularExpressions;
using DevExpress.Utils.Filtering;
using DevExpress.XtraGrid.Views.WinExplorer;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        
        private void HandleFieldRetrieved(object sender, DevExpress.Utils.Filtering.FilteringUIFieldRetrievedEventArgs e)
        {
        }

        private void HandleCustomizeTemplate(object sender, DevExpress.Utils.Filtering.FilteringUICustomizeTemplateEventArgs e)
        {
        }

        private void HandlePrepareTemplate(object sender, DevExpress.Utils.Filtering.FilteringUIPrepareTemplateEventArgs e)
        {
        }

        private void HandleRefreshEvent(object sender, System.EventArgs e)
        {
            // Each refresh event reruns dpProductProperties.
            dpProductProperties();
        }
        private void HandleCustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
        }

        private string GetStyleName(DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewStyle st)
        {
            // The enum value's name is spaced out for display, e.g. ExtraLarge becomes Extra
            // Large.
            var styleName = NormalizeStyleName(st.ToString());
            return styleName;
        }

        private string NormalizeStyleName(string col)
        {
            // A space goes only between a lowercase letter and the uppercase letter after it, so
            // runs of capitals stay joined.
            var result = Regex.Replace(col, @"([a-z])([A-Z])", @"$1 $2", RegexOptions.Compiled);
            return result;
        }







        #region Dispose()

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Child components are released only on explicit disposal, not from a finalizer.
                if (disposing && (components != null))
                    components.Dispose();
                // Any exception from either disposal step is swallowed, so Dispose never throws.
                base.Dispose(disposing);
            }
            catch { }
        }

        #endregion


    }
}
