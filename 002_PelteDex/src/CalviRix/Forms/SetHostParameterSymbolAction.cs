/*
 * Sets the family parameter named HostParameter to the id of a family type: the type whose family
 * name equals FamilyName and whose own name equals SymbolName. The assignment runs once per placed
 * instance whose family name begins with FamilyName, so with no such instance nothing is written.
 * Configure collects the three names from a dialog. Execute does its work in one transaction and
 * saves only after an assignment.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using System.Collections.Generic;
using System.Linq;

namespace CalviRix.Forms;
public class SetHostParameterSymbolAction : FamilyManagerActionBase
{
    public SetHostParameterSymbolAction(long id)
    {
        ID = id;
        Name = "SetHostParameterSymbol";
    }

    public string HostParameter { get; set; } = string.Empty;
    public string FamilyName { get; set; } = string.Empty;
    public string SymbolName { get; set; } = string.Empty;

    public override bool Execute(Autodesk.Revit.UI.UIDocument uiDoc, Document document, Autodesk.Revit.UI.ExternalCommandData commandData, System.IO.FileInfo file)
    {
        bool isAssigned = false;
        using Transaction tx = new(document, "Assign Host Parameter to Symbol");

        tx.Start();
        {
            document.GetAllParameterGroups();
            Autodesk.Revit.DB.FamilyManager fm = document.FamilyManager;
            List<FamilyParameter> familyParams = fm.GetParameters().ToList();

            // Exact name match; if nothing matches, isAssigned stays false, so the document is
            // committed but not saved.
            FamilyParameter familyParam = familyParams
                .Where(fp => fp.Definition.Name == HostParameter)
                .FirstOrDefault()!;

            if (familyParam != null)
            {
                // Assign the matching symbol to the host parameter
                FilteredElementCollector collector = new(document);
                List<FamilyInstance> famInstances = collector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
                List<FamilyInstance> sheets = famInstances.Where(f => f.Symbol.FamilyName.StartsWith(FamilyName)).ToList();


                foreach (FamilyInstance? sheet in sheets)
                {
                    // The search uses only FamilyName and SymbolName, so every pass finds the same
                    // type; both names must match exactly, unlike the prefix test on instances.
                    FamilySymbol symbol = new FilteredElementCollector(document)
                        .OfClass(typeof(FamilySymbol))
                        .Cast<FamilySymbol>()
                        .FirstOrDefault(a => a.Family.Name == FamilyName && a.Name == SymbolName)!;

                    if (symbol != null)
                    {
                        // FamilyManager.Set writes the value for the current family type; the
                        // value stored is the symbol's element id.
                        fm.Set(familyParam, symbol.Id);
                        isAssigned = true;
                    }
                }
            }
        }

        // Swallow the failure
        FailureHandlingOptions failOpt = tx.GetFailureHandlingOptions();
        failOpt.SetFailuresPreprocessor(new FailureSwallower());
        _ = tx.Commit(failOpt);

        if (isAssigned == true)
        {
            document.Save();
        }

        return isAssigned;
    }

    public override bool Configure()
    {
        ConfigSetHostParameterSymbolActionForm form = new(this);

        // Only on OK are the form's text values copied into the properties and true returned.
        if (form.ShowDialog() == DialogResult.OK)
        {
            HostParameter = form.HostParameter.Text;
            FamilyName = form.FamilyName.Text;
            SymbolName = form.SymbolName.Text;

            return true;
        }

        return false;
    }
}
