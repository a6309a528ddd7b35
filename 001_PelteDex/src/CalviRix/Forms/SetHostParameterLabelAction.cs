/*
 * Applies one configured edit to a family document: Configure fills the host parameter name and
 * family name from a dialog, and Execute later uses them inside one transaction. Execute finds the
 * family parameter by definition name and points a built-in parameter of each matching family
 * instance at that parameter's id. It then commits with a failures preprocessor attached and saves
 * only when at least one instance was changed.
 */
using PelteDex.CalviRix.Forms.FamilyManager;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Linq;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public class SetHostParameterLabelAction : FamilyManagerActionBase
    {
        public SetHostParameterLabelAction(long id) : base()
        {
            ID = id;
            Name = "Set Host Parameter Label";
        }

        public string HostParameter { get; set; } = string.Empty;
        public string FamilyName { get; set; } = string.Empty;
        public string SymbolName { get; set; } = string.Empty;

        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, System.IO.FileInfo file)
        {
            var result = false;
            using (var trans = new Transaction(document, "Set Parameter Labels"))
            {
                trans.Start();

                result = false;

                var parameters = document.GetAllParameterGroups();
                var familyManager = document.FamilyManager;
                var familyParameters = familyManager.GetParameters().ToList();
                // FirstOrDefault gives null when no family parameter has exactly this name, so the
                // instance loop is skipped and nothing is saved.
                var hostParameter = familyParameters.Where(x => x.Definition.Name == HostParameter).FirstOrDefault();
                if (hostParameter != null)
                {
                    var collector = new FilteredElementCollector(document);
                    var familyInstances = collector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
                    // Matching is a prefix test on the family name, so "Door" also matches "Door
                    // Panel".
                    var instances = familyInstances.Where(x=>x.Symbol.FamilyName.StartsWith(FamilyName)).ToList();
                    foreach (var instance in instances)
                    {
                        var parameter = instance.get_Parameter((BuiltInParameter)(-1002008));
                        if (parameter != null)
                        {
                            parameter.Set(hostParameter.Id);
                            result = true;
                        }
                    }
                }

                var failOpt = trans.GetFailureHandlingOptions();
                failOpt.SetFailuresPreprocessor(new FailureSwallower());
                // The preprocessor reaches Commit through these options, so it handles the
                // failures raised by this commit.
                trans.Commit(failOpt);

                if (result)
                {
                    document.Save();
                }
            }

            // Returns true whether or not any instance changed; result only decides the save.
            return true;
        }

        public override bool Configure()
        {
            var dialog = new ConfigSetHostParameterLabelActionForm(this);

            // When the dialog is not closed with OK, the fields keep their earlier values and
            // false is returned.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                HostParameter = dialog.HostParameter.Text;
                FamilyName = dialog.FamilyName.Text;
                SymbolName = dialog.SymbolName.Text;
                return true;
            }

            return false;
        }
    }
}
