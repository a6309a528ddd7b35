// Stand-in for DevExpress.XtraEditors.DirectXForm: a form drawn from an HTML template; here an XtraForm whose
// child controls (ChildControls, the DirectXFormContainerControl hosts) are its own controls.
using System.Windows.Forms;
using DevExpress.Utils.Html;

namespace DevExpress.XtraEditors
{
    public class DirectXForm : XtraForm
    {
        /// <summary>The controls shown inside the form (the container controls the template places).</summary>
        public Control.ControlCollection ChildControls => Controls;

        /// <summary>The HTML markup and CSS styles the form is drawn from.</summary>
        public HtmlTemplate HtmlTemplate { get; } = new HtmlTemplate();
    }
}
