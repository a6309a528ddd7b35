/*
 * Deletes every family in a Revit document whose name begins with any of a list of prefixes, then
 * saves the document. Configure takes the prefix list from a dialog, and Execute splits it and
 * performs all deletions inside one transaction whose failures go to the FailureSwallower
 * preprocessor.
 */
using System;
using System.IO;
using System.Linq;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Library.Core.Classes;
using DevExpress.XtraEditors;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public class RemoveFamilyAction : FamilyManagerActionBase
    {
        public RemoveFamilyAction(long id)
        {
            ID = id;
            Name = "Remove Family";
        }

        public string FamilyNames { get; set; } = string.Empty;
        public string SymbolName { get; set; } = string.Empty;
        public string TargetFamily { get; set; } = string.Empty;
        public decimal X { get; set; } = 0;
        public decimal Y { get; set; } = 0;
        public decimal Z { get; set; } = 0;

        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            try
            {
                using (Transaction transaction = new Transaction(document, "Execute RemoveFamilyAction"))
                {
                    transaction.Start();

                    // Entries are split on semicolons or commas, with empty ones dropped but not
                    // trimmed: "Door;;Window" gives Door and Window, while "Door, Window" gives
                    // Door and " Window".
                    var familyNames = this.FamilyNames.Split(new string[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var familyName in familyNames)
                    {
                        // Prefix match, so Door also selects Door_Double; ToList materializes the
                        // matches so the collector is not being enumerated while families are
                        // deleted.
                        var families = new FilteredElementCollector(document)
                            .OfClass(typeof(Family))
                            .Cast<Family>()
                            .Where(a => a.Name.StartsWith(familyName))
                            .ToList();
                        foreach (var family in families)
                        {
                            document.Delete(family.Id);
                        }
                    }

                    var options = transaction.GetFailureHandlingOptions();
                    options.SetFailuresPreprocessor(new FailureSwallower());
                    transaction.Commit(options);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            // The save runs even when nothing matched or FamilyNames was empty; only an exception
            // skips it and returns false.
            document.Save();
            return true;
        }

        public override bool Configure()
        {
            // Display config form if needed
            var actionFrm = new ConfigRemoveFamilyActionForm(this);
            if (actionFrm.ShowDialog() == DialogResult.OK)
            {
                FamilyNames = actionFrm.FamilyNames.Text;
                return true;
            }
            return false;
        }
    }
}
