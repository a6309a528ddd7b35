// Stand-in for DevExpress.XtraEditors.Controls.TextEditStyles.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
}
