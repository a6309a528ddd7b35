/*
 * Turns view style names into readable text by spacing their words, and releases the dnj component
 * when the form is disposed.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.Text.RegularExpressions;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        private void control(object sender, CustomDisplayTextEventArgs e)
        {
        }

        private string GetStyleDisplayName(WinExplorerViewStyle style)
        {
            string text = Sanitize(style.ToString());
            return text;
        }

        string Sanitize(string input)
        {
            // Matches each position before a capital letter except the start, so "ExtraLarge"
            // becomes "Extra Large"; adjacent capitals are each split apart.
            Regex reg = new Regex(@"(?<!^)(?=[A-Z])", RegexOptions.Compiled);
            string result = reg.Replace(input, " ");
            return result;
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Any exception from disposing dnj or from the base dispose is caught and dropped.
                if (disposing && (dnj != null))
                {
                    dnj.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {

            }
        }
    }
}
