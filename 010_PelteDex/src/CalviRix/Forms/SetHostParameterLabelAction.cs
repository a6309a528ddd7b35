/*
 * Links family instances to a family parameter by label. Execute looks up a family parameter by
 * its exact name in HostParameter. For every family instance whose family name starts with
 * FamilyName, it points that instance's FAMILY_LABEL built-in parameter at the family parameter's
 * id. All of this runs in one transaction, and the document is saved only if at least one instance
 * was changed. Configure fills the three properties from a dialog.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using Form = System.Windows.Forms.Form;

namespace CalviRix.Forms;

public class SetHostParameterLabelAction : FamilyManagerActionBase
{
    /// <summary>
    /// ID and Name are inherited from FamilyManagerActionBase; Name is the fixed display text for
    /// this action.
    /// </summary>
    public SetHostParameterLabelAction(long id)
    {
        ID = id;
        Name = "Set Host Param Label";
    }

    public string HostParameter { get; set; } = string.Empty;
    public string FamilyName { get; set; } = string.Empty;
    public string SymbolName { get; set; } = string.Empty;

    public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
    {
        var success = false;
        // The edits must run inside this transaction, which is disposed by the using declaration
        // when Execute returns.
        using var transaction = new Transaction(document, "AXIS Set Host Param Label Action Execute");
        transaction.Start();
        document.GetAllParameterGroups();
        var fm = document.FamilyManager;

        var allParameters = fm.GetParameters().ToList();

        // The match is exact and case-sensitive, and the first hit wins. If no parameter matches,
        // nothing is changed, but the transaction is still committed.
        var parameter = allParameters.Where(p => p.Definition.Name == HostParameter).FirstOrDefault();
        if (parameter is not null)
        {
            var collector = new FilteredElementCollector(document);
            var instances = collector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            // This is a prefix match, so FamilyName "Door" also matches "Doors-Single". An empty
            // FamilyName matches every instance.
            var foundInstances = instances.Where(e => e.Symbol.FamilyName.StartsWith(FamilyName)).ToList();
            foreach (var instance in foundInstances)
            {
                var param = instance.get_Parameter(BuiltInParameter.FAMILY_LABEL);
                // Instances that lack the label parameter are skipped without error.
                if (param is not null)
                {
                    param.Set(parameter.Id);
                    success = true;
                }
            }
        }

        // Commit uses these options, so the FailureSwallower preprocessor sees any failures raised
        // by the changes.
        var failOps = transaction.GetFailureHandlingOptions();
        failOps.SetFailuresPreprocessor(new FailureSwallower());
        transaction.Commit(failOps);

        // Saving happens after the commit, so the change is already part of the document.
        if (success)
            document.Save();

        // Returns true whether or not any parameter or instance matched.
        return true;
    }

    public override bool Configure()
    {
        var configForm = new ConfigSetHostParameterLabelActionForm(this);
        // Returns true only when the dialog returns OK. On cancel the properties keep their
        // previous values.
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
