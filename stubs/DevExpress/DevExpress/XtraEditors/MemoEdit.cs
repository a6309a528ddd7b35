// Stand-in for DevExpress.XtraEditors.MemoEdit: a multi-line TextEdit.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            ApplyMemo();
            Size = new Size(100, 96);
        }

        protected override TextBox CreateTextBox() => new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, WordWrap = true };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        public string[] Lines { get => TextBox.Lines; set => Text = string.Join(Environment.NewLine, value ?? new string[0]); }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            ApplyMemo();
        }

        private void ApplyMemo()
        {
            if (TextBox == null) return;
            TextBox.ScrollBars = Properties.ScrollBars;
            TextBox.WordWrap = Properties.WordWrap;
            TextBox.AcceptsReturn = Properties.AcceptsReturn;
            TextBox.AcceptsTab = Properties.AcceptsTab;
        }
    }
}
