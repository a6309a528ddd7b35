/*
 * Shows a fixed-size dialog pre-filled with the family name, symbol text and host parameter of a
 * SetHostParameterLabelAction. The designer builds the labelled text boxes and the OK/Cancel
 * buttons, whose DialogResult values close the dialog. The constructor then adds SVG icons and
 * copies the action's values in.
 */
using PelteDex.CommonFunctions;

using DevExpress.XtraEditors;

using System.Windows.Forms;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
    /// <summary>
    /// Formulaire de config de l'action de définition du label du paramètre hôte.
    /// </summary>
    public partial class ConfigSetHostParameterLabelActionForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigSetHostParameterLabelActionForm"/> class.
        /// </summary>
        public ConfigSetHostParameterLabelActionForm(global::CalviRix.Forms.SetHostParameterLabelAction action)
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it sets images on buttons created there.
            InitializeForm();

            // Copies values into the text boxes; the action must not be null.
            this.HostParameter.Text = action.HostParameter;
            this.FamilyName.Text = action.FamilyName;
            this.SymbolName.Text = action.SymbolName;
        }

        private void InitializeForm()
        {
            var okSvg = SvgImageHelper.LoadSvgFromFile("CalviRix.Resources.Icons.okIcon.svg");
            // When no image is returned, the button keeps its caption without an icon.
            if (okSvg != null)
                this.OkButton.ImageOptions.SvgImage = okSvg;

            var cancelSvg = SvgImageHelper.LoadSvgFromFile("CalviRix.Resources.Icons.cancelIcon.svg");
            if (cancelSvg != null)
                this.CancelButton.ImageOptions.SvgImage = cancelSvg;

            var windowIconSvg = SvgImageHelper.LoadSvgFromFile("CalviRix.Resources.Icons.logoAxis.svg");
            if (windowIconSvg != null)
                this.IconOptions.SvgImage = windowIconSvg;
        }
    }
}
