/*
 * Links every placed family instance whose family name begins with FamilyName to the family
 * parameter named HostParameter. It does so by setting each instance's FAMILY_ANCHOR parameter to
 * that parameter's id inside one transaction. Configure fills HostParameter, FamilyName and
 * SymbolName from a dialog before Execute runs. Execute saves the document only when at least one
 * instance was changed, and returns whether that happened.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Extensions;

namespace CalviRix.Forms;
public class SetHostParameterLabelAction : FamilyManagerActionBase
{
    public SetHostParameterLabelAction(long id)
    {
        ID = id;
        Name = "SlotParameter";
    }

    public string HostParameter { get; set; } = string.Empty;
    public string FamilyName { get; set; } = string.Empty;
    public string SymbolName { get; set; } = string.Empty;

    public override bool Execute(Autodesk.Revit.UI.UIDocument uiDoc, Document document, Autodesk.Revit.UI.ExternalCommandData commandData, System.IO.FileInfo file)
    {
        bool retVal = false;
        using Transaction tx = new(document, "Assign Host Parameter to Anchor");

        tx.Start();
        {
            _ = document.GetAllParameterGroups();
            Autodesk.Revit.DB.FamilyManager fm = document.FamilyManager;
            List<FamilyParameter> familyParams = fm.GetParameters().ToList();
            // The match on the definition name is exact and case-sensitive; with no match the
            // block is skipped and Execute returns false without saving.
            FamilyParameter familyParam = familyParams
                .Where(fp => fp.Definition.Name == HostParameter)
                .FirstOrDefault()!;

            if (familyParam != null)
            {
                // Assign the family anchor to the host parameter
                FilteredElementCollector collector = new(document);
                List<FamilyInstance> famInstances = collector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
                // StartsWith is a prefix test, so FamilyName "Sheet" also matches "Sheet_A1", and
                // an empty FamilyName matches every instance.
                List<FamilyInstance> sheets = famInstances.Where(f => f.Symbol.FamilyName.StartsWith(FamilyName)).ToList();


                foreach (FamilyInstance? sheet in sheets)
                {
                    Parameter anchorParam = sheet.get_Parameter(BuiltInParameter.FAMILY_ANCHOR);

                    // Instances without a FAMILY_ANCHOR parameter are passed over; retVal becomes
                    // true as soon as one is set.
                    if (anchorParam != null)
                    {
                        anchorParam.Set(familyParam.Id);
                        retVal = true;
                    }
                }
            }
        }

        // Swallow the failure
        FailureHandlingOptions failOpt = tx.GetFailureHandlingOptions();
        failOpt.SetFailuresPreprocessor(new FailureSwallower());
        // The commit result is discarded, so the return value reflects only whether a parameter
        // was set.
        _ = tx.Commit(failOpt);

        if (retVal == true)
        {
            document.Save();
        }

        return retVal;
    }

    public override bool Configure()
    {
        ConfigSetHostParameterLabelActionForm form = new(this);

        // On cancel the three properties keep their previous values.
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
