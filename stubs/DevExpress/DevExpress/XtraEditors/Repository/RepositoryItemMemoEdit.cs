// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit: settings of a MemoEdit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars scrollBars = ScrollBars.Vertical;
        private bool wordWrap = true;

        public override string EditorTypeName => "MemoEdit";
        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get => wordWrap; set { wordWrap = value; OnPropertiesChanged(); } }
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }

        protected override BaseEdit CreateEditorCore() => new MemoEdit();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemMemoEdit m) { scrollBars = m.scrollBars; wordWrap = m.wordWrap; AcceptsReturn = m.AcceptsReturn; AcceptsTab = m.AcceptsTab; }
        }
    }
}
