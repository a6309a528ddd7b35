/*
 * A family-manager step named for parameter setup: Execute returns true without touching the
 * document, and Configure only shows a message box and returns false, so no settings are ever
 * stored.
 */
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.IO;
using XtraMessageBox = DevExpress.XtraEditors.XtraMessageBox;

namespace CalviRix.Forms
{
    public class ParameterAction : FamilyManagerActionBase
    {
        public ParameterAction(long id)
        {
            ID = id;
            Name = "Paramétrage";
        }

        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            return true;
        }

        public override bool Configure()
        {
            XtraMessageBox.Show("Configuration du paramétrage.");
            return false;
        }
    }
}
