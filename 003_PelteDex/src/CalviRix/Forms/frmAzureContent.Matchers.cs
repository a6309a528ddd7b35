/*
 * Two predicates for picking out file items, one by numeric id and one by a file name built from a
 * stored reference item.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CalviRix.Diagnostics;
using AxisWindowsForms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using CalviRix.Classes.ParameterManagment;
using AzureBlobRestAPI.DataTypes.Classes;
using static CalviRix.Classes.ParameterManagment.SpecialParameterManager;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private sealed partial class BlobHashMatch
        {
            /// <summary>
            /// True only when the item's IdAsLong equals this match's ItemId.
            /// </summary>
            internal bool MatchesId(LanvaBexFileItem fileItem)
            {
                return fileItem.IdAsLong == ItemId;
            }
        }

        private sealed class FileNameMatcher
        {
            /// <summary>
            /// Reference item whose name the candidates are compared against. It must be set before
            /// MatchesFileName runs, because that method reads it without a null check.
            /// </summary>
            public LanvaBexFileItem FileItem;

            internal bool MatchesFileName(LanvaBexFileItem fileItem)
            {
                // Both sides are lowercased before comparing. The candidate's name must equal the
                // reference file's name without its extension plus the StringLookup.cob suffix, so
                // a reference Report.txt matches "report" followed by that suffix.
                return fileItem.LocalFile.Name.ToLower() ==
                       Path.GetFileNameWithoutExtension(FileItem.LocalFile.FullName).ToLower() + StringLookup.cob(996068589);
            }
        }
    }
}
