/*
 * Holds two actions that follow the Configure/Execute contract of FamilyManagerActionBase.
 * ParameterAction does no work: Execute reports success, and Configure shows a notice and reports
 * that nothing was configured. RemoveFamilyAction gets a newline-separated list of name prefixes
 * from its dialog. Inside one transaction it deletes each family whose name starts with one of
 * those prefixes, then commits and saves the document.
 */
using PelteDex.CalviRix.Forms.FamilyManager;
using CalviRix.Class;
using CalviRix.Class.Commands;
using CalviRix.Forms.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
    public class ParameterAction : FamilyManagerActionBase
    {
        public ParameterAction(long id)
        {
            ID = id;
            Name = "Parameters";
        }

        /// <summary>
        /// Succeeds unconditionally without reading or changing the document.
        /// </summary>
        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            return true;
        }

        /// <summary>
        /// Returning false after the message tells the caller that configuration did not complete,
        /// the same result the dialog-based actions give on cancel.
        /// </summary>
        public override bool Configure()
        {
            DevExpress.XtraEditors.XtraMessageBox.Show("Right clicks applies to selected families.");
            return false;
        }
    }

    public class RemoveFamilyAction : FamilyManagerActionBase
    {
        public RemoveFamilyAction(long id)
        {
            ID = id;
            Name = "패밀리 삭제하기";
        }

        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string familyNames = string.Empty;
        /// <summary>
        /// One prefix per line as typed in the dialog; Execute drops blank lines when it splits the
        /// text.
        /// </summary>
        public string FamilyNames
        {
            get
            {
                return familyNames;
            }
            set
            {
                familyNames = value;
            }
        }

        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string symbolName = string.Empty;
        public string SymbolName
        {
            get
            {
                return symbolName;
            }
            set
            {
                symbolName = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string targetFamily = string.Empty;
        public string TargetFamily
        {
            get
            {
                return targetFamily;
            }
            set
            {
                targetFamily = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal x = default;
        public decimal X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal y = default;
        public decimal Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal z = default;
        public decimal Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }

        /// <summary>
        /// Returns false if anything inside the transaction throws, leaving it uncommitted.
        /// Otherwise it commits, saves and returns true, even when no family matched any prefix.
        /// </summary>
        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            try
            {
                // "\r\n" is listed before "\n" so that a Windows line break is split as one
                // separator. With "\n" alone, each name would keep a trailing "\r" and fail the
                // prefix match.
                string[] separator = { "\r\n", "\n" };

                using (var trans = new Transaction(document, "Remove Family"))
                {
                    //Start Transaction
                    trans.Start();

                    string[] familyNames = FamilyNames.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < familyNames.Length; i++)
                    {
                        var familyName = familyNames[i];

                        // Matching is by prefix, so the entry Door also matches Door_Single.
                        // ToList takes a snapshot so the deletions do not disturb the collector
                        // during enumeration. The collector is rebuilt for each entry, so a family
                        // deleted under an earlier prefix is not found again.
                        var fams = new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>().Where(x => x.Name.StartsWith(familyName)).ToList();

                        foreach (var fam in fams)
                        {
                            // Deleting a family also removes its types and their placed instances.
                            document.Delete(fam.Id);
                        }
                    }

                    FailureHandlingOptions options = trans.GetFailureHandlingOptions();
                    options.SetFailuresPreprocessor(new FailureSwallower());
                    trans.Commit(options);
                }
            }
            catch (System.Exception)
            {
                return false;
            }

            document.Save();

            return true;
        }

        public override bool Configure()
        {   
            // Only FamilyNames is read back from the dialog, and only on OK.
            ConfigRemoveFamilyActionForm actionForm = new ConfigRemoveFamilyActionForm(this);

            bool result = actionForm.ShowDialog() == DialogResult.OK;

            if (result)
            {
                FamilyNames = actionForm.FamilyNames.Text;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
