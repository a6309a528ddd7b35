/*
 * Deletes families from the open document by name prefix, using a list of prefixes set beforehand
 * in a dialog. Configure stores the dialog text in FamilyNames. Execute splits that text into
 * lines and, in one transaction, deletes every family whose name starts with one of the lines,
 * then commits and saves the document.
 */
using PelteDex.CalviRix.Forms.FamilyManager;
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;

namespace CalviRix.Forms
{
    /// <summary>
    /// Action that removes the families whose names start with the given names
    /// </summary>
    public class RemoveFamilyAction : FamilyManagerActionBase
    {

        public RemoveFamilyAction(Int64 id)
        {
            ID = id;
            Name = "Remove Family";
        }

        /// <summary>
        /// One prefix per line; blank lines are ignored, but a line with only spaces is kept and
        /// matches only names that begin with those spaces.
        /// </summary>
        private string fgf = string.Empty; public string FamilyNames
        {
            get { return fgf; }
            set
            {
                fgf = value;
            }
        }

        private string fgg = string.Empty; public string SymbolName
        {
            get { return fgg; }
            set
            {
                fgg = value;
            }
        }
        private string fgh = string.Empty; public string TargetFamily
        {
            get { return fgh; }
            set
            {
                fgh = value;
            }
        }
        private decimal fgi = 0; public decimal X
        {
            get { return fgi; }
            set
            {
                fgi = value;
            }
        }
        private decimal fgj = 0; public decimal Y
        {
            get { return fgj; }
            set
            {
                fgj = value;
            }
        }
        private decimal fgk = 0; public decimal Z
        {
            get { return fgk; }
            set
            {
                fgk = value;
            }
        }


        /// <summary>
        /// Returns false only when an exception occurs inside the transaction; an empty FamilyNames
        /// or a prefix that matches nothing still commits, saves and returns true.
        /// </summary>
        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, System.IO.FileInfo file)
        {

            try
            {
                using (Transaction trans = new Transaction(document, "Remove Family"))
                {
                    trans.Start();
                    // Both Windows and Unix line breaks separate entries, so no trailing carriage
                    // return is left on a prefix.
                    var splitStrings = new string[] { "\r\n", "\n" };
                    string[] names = FamilyNames.Split(splitStrings, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string name in names)
                    {
                        // StartsWith is case-sensitive and culture-sensitive, so the prefix Door
                        // removes Door and Door-Double but not door. The collector is built again
                        // for each prefix, so a family already deleted under an earlier prefix is
                        // not collected again.
                        var families = new FilteredElementCollector(document)
                            .OfClass(typeof(Family))
                            .Cast<Family>().Where(f => f.Name.StartsWith(name))
                            .ToList();
                        foreach (Family family in families)
                        {
                            document.Delete(family.Id);
                        }
                    }

                    var failureHandlingOptions = trans.GetFailureHandlingOptions();
                    failureHandlingOptions.SetFailuresPreprocessor(new FailureSwallower());
                    trans.Commit(failureHandlingOptions);
                };
            }
            catch (Exception)
            {
                // Leaving the using block without Commit rolls the deletions back, and the save is
                // skipped.
                return false;
            }
            // Save runs outside the try block, so an exception from it reaches the caller.
            document.Save();
            return true;
        }

        /// <summary>
        /// Invokes a config form to allow configuration of the action
        /// </summary>
        /// <returns></returns>
        public override bool Configure()
        {
            ConfigRemoveFamilyActionForm dialog = new ConfigRemoveFamilyActionForm(this);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only FamilyNames is read back from the dialog, and only on OK.
                this.FamilyNames = dialog.FamilyNames.Text;
                return true;
            }
            return false;
        }
    }
}
