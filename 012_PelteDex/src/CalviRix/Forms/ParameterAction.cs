/*
 * Execute does nothing and always reports success, while Configure only shows a message box and
 * returns false, so this action offers no settings to accept.
 */
using System.IO;
using DevExpress.XtraEditors;

namespace CalviRix.Forms
{
    public class ParameterAction : FamilyManagerActionBase
    {
        #region Constructor
        public ParameterAction(long id)
        {
            ID = id;
            Name = bx.vx(-1416767140);
        }
        #endregion

        #region Methods
        public override bool Execute(Autodesk.Revit.UI.UIDocument uiDoc, Autodesk.Revit.DB.Document document, Autodesk.Revit.UI.ExternalCommandData commandData, FileInfo file)
        {
            return true;
        }
        public override bool Configure()
        {

            XtraMessageBox.Show(bx.vx(-1416767165));
            return false; 

        }
        #endregion


    }
}
