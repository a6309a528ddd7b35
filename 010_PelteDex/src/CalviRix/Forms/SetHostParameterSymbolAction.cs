/*
 * Sets a family parameter to a chosen family type. Execute finds the family parameter named
 * HostParameter. If any instance's family name starts with FamilyName, it assigns that parameter
 * the id of the FamilySymbol whose family is exactly FamilyName and whose type is SymbolName.
 * FamilyManager.Set applies the value to the current family type. The change is committed with the
 * FailureSwallower preprocessor, and the document is saved only when a value was set. Configure
 * copies the dialog's three text fields into the properties on OK.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using Form = System.Windows.Forms.Form;

namespace CalviRix.Forms;

public class SetHostParameterSymbolAction : FamilyManagerActionBase
{
    /// <summary>
    /// ID and Name are inherited; Name is the label shown for this action.
    /// </summary>
    public SetHostParameterSymbolAction(long id)
    {
        ID = id;
        Name = "Set Host Param Symbol";
    }

    public string HostParameter { get; set; } = string.Empty;
    public string FamilyName { get; set; } = string.Empty;
    public string SymbolName { get; set; } = string.Empty;

    public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
    {
        var success = false;
        using var transaction = new Transaction(document, "AXIS Set Host Param Symbol Action Execute");
        transaction.Start();
        document.GetAllParameterGroups();
        var fm = document.FamilyManager;

        var allParameters = fm.GetParameters().ToList();

        // This uses an exact, case-sensitive name match and takes the first hit. Without a match
        // the transaction commits with no changes.
        var parameter = allParameters.Where(p => p.Definition.Name == HostParameter).FirstOrDefault();
        if (parameter is not null)
        {
            var collector = new FilteredElementCollector(document);
            var instances = collector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            // Instances are matched by family-name prefix, while the symbol lookup below needs an
            // exact family name. So FamilyName "Door" can select instances of "Doors-Single" and
            // still find no symbol.
            var foundInstances = instances.Where(e => e.Symbol.FamilyName.StartsWith(FamilyName)).ToList();
            foreach (var instance in foundInstances)
            {
                var collector2 = new FilteredElementCollector(document);
                var symbols = collector2.OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
                // The lookup runs again for each matching instance with the same criteria. With
                // three matching instances the same symbol id is written three times; with none,
                // the parameter is left alone.
                var foundSymbol = symbols.Where(f => f.Family.Name == FamilyName && f.Name == SymbolName)
                    .FirstOrDefault();
                if (foundSymbol is not null)
                {
                    // FamilyManager.Set writes the value for the family's current type only.
                    fm.Set(parameter, foundSymbol.Id);
                    success = true;
                }
            }
        }

        // Failures raised by the change go to FailureSwallower during commit.
        var failOps = transaction.GetFailureHandlingOptions();
        failOps.SetFailuresPreprocessor(new FailureSwallower());
        transaction.Commit(failOps);
        // The save happens after the commit and only when a symbol was found.
        if (success)
            document.Save();

        return true;
    }

    public override bool Configure()
    {
        var configForm = new ConfigSetHostParameterSymbolActionForm(this);
        // Returns true only on OK; on cancel the existing values remain.
        var retVal = configForm.ShowDialog() == DialogResult.OK;
        if (retVal)
        {
            HostParameter = configForm.HostParameter.Text;
            FamilyName = configForm.FamilyName.Text;
            SymbolName = configForm.SymbolName.Text;
            return true;
        }

        return false;
    }
}
