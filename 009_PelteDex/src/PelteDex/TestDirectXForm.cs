/*
 * DevExpress DirectX form whose controls and HTML template come from InitializeComponent.
 */
namespace PelteDex
{
    public partial class TestDirectXForm : DevExpress.XtraEditors.DirectXForm
    {
        public TestDirectXForm()
        {
            InitializeComponent();
        }
    }
}
