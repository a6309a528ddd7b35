/*
 * Builds warning text for several file operations, colours grid cells and rows from item state,
 * and opens a shared find/replace window on a chosen tab. BuildValidationMessage joins
 * dash-prefixed, newline-ended lines for one context, and an unknown context gives an empty
 * string. The styling handlers get the row object for the row handle and ignore rows of other
 * types. The find and replace buttons share one window field, which is rebuilt only when it is
 * null or disposed.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraTab;
using System.IO;

using DevExpress.Utils;
using DevExpress.XtraEditors;

using AzureBlobRestAPI.Functions;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using PelteDex.CalviRix.Forms.AzureContent;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        /// <summary>
        /// The context must match one of the exact strings, and each failed check adds a line, so
        /// one item can get several. For example, "Create Sym. Model" with a missing local file
        /// "part.rfa" gives the missing-file line and the suffix line, because "part" does not end
        /// in _m or _sm.
        /// </summary>
        private string BuildValidationMessage(LanvaBexFileItem f, string context)
        {
            string strROut = String.Empty;
            if (context == "Create Sym. Model")
            {
                if (!f.LocalFile.Exists)
                {
                    strROut += "-System file does not exist.\n";
                }
                else
                {
                    strROut +=
                        $"-System {f.LocalFile.Name} will be overwritten\n";
                }

                string strSF = Path.GetFileNameWithoutExtension(f.LocalFile.FullName);
                // The suffix check ignores case and uses the name without its extension, so
                // "Door_SM.rfa" passes.
                if (!strSF.ToLower().EndsWith("_m") && !strSF.ToLower().EndsWith("_sm"))
                {
                    strROut += "-File doesn't contain _m or _sm at end.\n";
                }
            }

            if (context == "ImportModel")
            {
                // This is the reverse of the Create Sym. Model rule: here the family name must not
                // end in _m or _sm.
                if (f.FamilyName.ToLower().EndsWith("_m") ||
                    f.FamilyName.ToLower().EndsWith("_sm"))
                {
                    strROut += "-Family name contains _m or _sm at end.\n";
                }
            }

            if (context == "BatchImport")
            {
                // Counts image items whose RFIID equals this file item's Name, and zero matches
                // means no local RFI.
                int iRFI = imageItems.Count(cc => cc.RFIID == f.Name);
                if (iRFI == 0)
                {
                    strROut += "-RFI not found locally.\n";
                }
            }

            if (context == "Download Model File")
            {
                if (!f.LocalFile.Exists)
                {
                    strROut += "-System file does not exist.\n";
                }

                if (f.TypeFileVersion == "ARCHIVE")
                {
                    strROut += $"-Version has been archived.\n";
                }
            }

            return strROut;
        }

        private void HandleRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var item = imageGridView.GetRow(e.RowHandle) as LanvaBexImageItem;

            if (item != null)
            {
                // Only columns whose field name contains "Item1" are greyed when the image's local
                // file is missing, and other columns keep their default look.
                if (e.Column.FieldName.Contains("Item1"))
                {
                    //Check to see if the local file exists
                    bool bDownloaded = item.LocalFile.Exists;
                    if (!bDownloaded)
                    {
                        e.Appearance.ForeColor = Color.LightGray;
                    }
                }
            }
        }

        private void HandleRowStyle(object sender, RowStyleEventArgs e)
        {
            // Reads from whichever grid view is current, so the cast skips rows that are not file
            // items.
            var item = GetCurrentGridView()?.GetRow(e.RowHandle) as LanvaBexFileItem;
            if (item != null)
            {
                ApplyItemStatusStyle(e, item);
            }
        }

        private void HandleToolTipInfo(object sender,
            ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
        }

        #region "Button events"

        private void HandleTabPageSelected(object sender,
            TabPageEventArgs e)
        {
            UpdateStatusCaption();
        }

        private void HandleReloadClick(object sender, ItemClickEventArgs e)
        {
            UpdateStatusCaption();
        }

        private void HandleGridControlClick(object sender, ItemClickEventArgs e)
        {
            //Get what the last grid control was
            DevExpress.XtraGrid.GridControl gcCurrent =
                GetCurrentGridControl();
        }

        private void ShowFindTab(object sender, ItemClickEventArgs e)
        {
            // A disposed window cannot be shown again, so a new one is created and then reused by
            // both buttons.
            if (findReplaceForm == null || findReplaceForm.IsDisposed)
            {
                findReplaceForm = new frmAzureFindReplace(this, 1);
            }

            // Tab index 1 is used for find here, and ShowReplaceTab uses 0; Show(this) makes this
            // form the owner.
            findReplaceForm.SetDefaultTab(1);
            findReplaceForm.Visible = false;
            findReplaceForm.Show(this);
        }

        private void ShowReplaceTab(object sender, ItemClickEventArgs e)
        {
            if (findReplaceForm == null || findReplaceForm.IsDisposed)
            {
                findReplaceForm = new frmAzureFindReplace(this, 1);
            }

            findReplaceForm.SetDefaultTab(0);
            findReplaceForm.Visible = false;
            findReplaceForm.Show(this);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
