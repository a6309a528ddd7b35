/*
 * Dialog that shows a SetHostParameterSymbolAction's family name, symbol name and host parameter;
 * the constructor copies those three values into the designer's text boxes.
 */
using CalviRix.Forms;
using DevExpress.XtraEditors;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
    public partial class ConfigSetHostParameterSymbolActionForm : XtraForm
    {
        #region

        public ConfigSetHostParameterSymbolActionForm(SetHostParameterSymbolAction action)
        {
            InitializeComponent();

            this.HostParameter.Text = action.HostParameter;
            this.FamilyName.Text = action.FamilyName;
            this.SymbolName.Text = action.SymbolName;
        }

        #endregion
    }
}
