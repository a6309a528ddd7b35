/*
 * Dialog that shows an action's family name, host parameter and symbol name in three text boxes
 * and closes with OK or Cancel through the buttons' DialogResult. The constructor copies the
 * action's values in; edits are not written back here, but the text boxes are public fields.
 */
using System.Windows.Forms;

using Autodesk.Revit.DB;

using PelteDex.CommonFunctions;

using CalviRix.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
    public partial class ConfigSetHostParameterSymbolActionForm : XtraForm
    {
        public ConfigSetHostParameterSymbolActionForm(global::CalviRix.Forms.SetHostParameterSymbolAction action)
        {
            // This must run first because it creates the text boxes and buttons that the following
            // lines set.
            InitializeComponent();
            LoadFormIcon();

            HostParameter.Text = action.HostParameter;
            FamilyName.Text = action.FamilyName;
            SymbolName.Text = action.SymbolName;
        }

        private void LoadFormIcon()
        {
            // Set the button image using SVG
            SvgImage? imageOk = SvgImageHelper.LoadSvgFromFile(Resources.SVGs.Icons.DarkAxisSadButton);
            // If an image fails to load, that control keeps its default look.
            if (imageOk != null) okButton.ImageOptions.SvgImage = imageOk;
            SvgImage? imageCancel = SvgImageHelper.LoadSvgFromFile(Resources.SVGs.Icons.DarkAxisSlashedRedButton);
            if (imageCancel != null) cancelButton.ImageOptions.SvgImage = imageCancel;

            // Set the form icon using SVG
            SvgImage? formIcon = SvgImageHelper.LoadSvgFromFile(Resources.SVGs.Icons.DarkAxisDevsUpgradeCategory44XXXX);
            if (formIcon != null) this.IconOptions.SvgImage = formIcon;
        }
    }
}
