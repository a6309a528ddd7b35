// Stand-in for DevExpress.XtraEditors.ButtonPanel.IButton: a button of a group/panel header.
namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IButton
    {
        string Caption { get; set; }
        object Tag { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        bool Checked { get; set; }
    }
}
