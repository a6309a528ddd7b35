using System;
using DevExpress.XtraEditors;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalviRix.Forms
{
    /// <summary>
    /// Placeholder action for parameters; it makes no changes
    /// </summary>
    public class ParameterAction : FamilyManagerActionBase
    {
        public ParameterAction(Int64 id)
        {
            ID = id;
            Name = "Parameter Action";
        }

        /// <summary>
        /// This always reports success and does not change the document.
        /// </summary>
        public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, System.IO.FileInfo file)
        {
            return true;
        }

        /// <summary>
        /// Invokes a config form to allow configuration of the action
        /// </summary>
        /// <returns></returns>
        public override bool Configure()
        {
            // Configuration is never accepted. The method returns false after the message.
            XtraMessageBox.Show("TEST");
            return false;
        }
    }
}
