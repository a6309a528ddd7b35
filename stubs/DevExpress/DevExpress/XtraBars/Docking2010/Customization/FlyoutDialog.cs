// Stand-in for DevExpress.XtraBars.Docking2010.Customization.FlyoutDialog: shows a control modally over a form.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking2010.Customization
{
    public static class FlyoutDialog
    {
        public static DialogResult Show(Form owner, Control content)
        {
            using (var f = new Form { StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.None, ClientSize = content.Size })
            {
                content.Dock = DockStyle.Fill;
                f.Controls.Add(content);
                return f.ShowDialog(owner);
            }
        }
    }
}
