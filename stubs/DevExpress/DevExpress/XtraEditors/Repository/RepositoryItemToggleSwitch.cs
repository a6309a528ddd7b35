// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch: on/off texts of a ToggleSwitch.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemToggleSwitch : RepositoryItemCheckEdit
    {
        private string onText = "On", offText = "Off";

        public RepositoryItemToggleSwitch() { Caption = string.Empty; }

        public override string EditorTypeName => "ToggleSwitch";
        public string OnText { get => onText; set { onText = value ?? string.Empty; OnPropertiesChanged(); } }
        public string OffText { get => offText; set { offText = value ?? string.Empty; OnPropertiesChanged(); } }
        public bool ShowText { get; set; } = true;

        protected override string GetDisplayTextCore(object editValue) =>
            GetStateByValue(editValue) == System.Windows.Forms.CheckState.Checked ? onText : offText;

        protected override BaseEdit CreateEditorCore() => new ToggleSwitch();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemToggleSwitch t) { onText = t.onText; offText = t.offText; ShowText = t.ShowText; }
        }
    }
}
