/*
 * A family-manager action named Parameter whose Execute returns true without touching the
 * document, while Configure only shows a message box and returns false.
 */
using System.IO;
using PelteDex.CalviRix.Class;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Library.Core.Classes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;

namespace CalviRix.Forms
{
    public class ParameterAction : FamilyManagerActionBase
    {
        public ParameterAction(long id)
        {
            ID = id;
            Name = "Parameter";
        }

        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
        {
            return true;
        }

        public override bool Configure()
        {
            // Display config form if needed
            XtraMessageBox.Show("This action will be implemented in the future");
            // False tells the caller that no configuration was accepted.
            return false;
        }
    }
}
