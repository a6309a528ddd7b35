// Stand-in for DevExpress.XtraEditors.DirectXFormContainerControl: the container that hosts ordinary controls
// on a DirectXForm.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class DirectXFormContainerControl : ContainerControl
    {
    }
}
