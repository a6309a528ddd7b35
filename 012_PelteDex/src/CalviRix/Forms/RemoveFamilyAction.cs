/*
 * Deletes every family whose name starts with any of the configured names, all in one transaction,
 * and then saves the document. Configure stores the names as one text, and Execute splits that
 * text into separate prefixes. Failure notices during commit go to the FailureSwallower
 * preprocessor. Any exception returns false before the save.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using XYZ = Autodesk.Revit.DB.XYZ;

namespace CalviRix.Forms
{
    public class RemoveFamilyAction : FamilyManagerActionBase
    {
        private string familyNames = string.Empty;
        private string symbolName = string.Empty;
        private string targetFamily = string.Empty;
        private decimal x = 0;
        private decimal y = 0;
        private decimal z = 0;

        public RemoveFamilyAction(long id)
        {
            this.ID = id;
            this.Name = bx.vx(-1416767177);
        }

        public string FamilyNames
        {
            get { return this.familyNames; }
            set { this.familyNames = value; }
        }
        public string SymbolName
        {
            get { return this.symbolName; }
            set { this.symbolName = value; }
        }
        public string TargetFamily
        {
            get { return this.targetFamily; }
            set { this.targetFamily = value; }
        }
        public decimal X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        public decimal Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
        public decimal Z
        {
            get { return this.z; }
            set { this.z = value; }
        }

        public override bool Execute(UIDocument uiDoc, Autodesk.Revit.DB.Document document, ExternalCommandData commandData, FileInfo file)
        {
            try
            {
                using (Transaction transaction = new Transaction(document, bx.vx(-1416766761)))
                {
                    transaction.Start();

                    string[] familyNames;
                    // RemoveEmptyEntries drops the empty pieces left by blank lines or trailing
                    // separators. This matters because every family name starts with an empty
                    // string, so an empty entry would match all families.
                    string[] familyNames2 = (FamilyNames.Split(
                        new string[]
                        {
                            bx.vx(-1416766725), 
                            bx.vx(-1416823019)
                        }, 
                        StringSplitOptions.RemoveEmptyEntries));
                    familyNames = familyNames2;
                    for (int i = 0; i < familyNames.Length; i++)
                    {
                        string familyName = familyNames[i];
                        // ToList fixes the matches before any deletion, so the collector is not
                        // being enumerated while elements are removed.
                        List<Family> familiesToDelete = new FilteredElementCollector(document)
                            .OfClass(typeof(Family))
                            .Cast<Family>()
                            .Where(x => x.Name.StartsWith(familyName))
                            .ToList();

                        foreach (Family familyToDelete in familiesToDelete)
                            document.Delete(familyToDelete.Id);
                    }

                    var options = transaction.GetFailureHandlingOptions();
                    options.SetFailuresPreprocessor(new FailureSwallower());
                    transaction.Commit(options);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // The save runs after every successful commit, even when no family matched and nothing
            // was deleted.
            document.Save();
            return true;
        }

        public override bool Configure()
        {
            ConfigRemoveFamilyActionForm form = new ConfigRemoveFamilyActionForm(this);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only the name list is taken from the dialog. The symbol, target and coordinate
                // properties are not filled by Configure.
                this.FamilyNames = form.FamilyNames.Text;
                return true;
            }
            return false;
        }
    }
}
