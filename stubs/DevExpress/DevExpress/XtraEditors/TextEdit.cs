// Stand-in for DevExpress.XtraEditors.TextEdit: hosts a WinForms TextBox; typing sets EditValue (a string), EditValue/Text show in the box.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private readonly TextBox textBox;
        private bool fromTextBox;

        public TextEdit()
        {
            textBox = CreateTextBox();
            textBox.TextChanged += (s, e) =>
            {
                if (IsUpdatingDisplay) return;
                fromTextBox = true;
                try { OnTextBoxTextChanged(); } finally { fromTextBox = false; }
            };
            HostInner(textBox);
            Size = new Size(100, 20);
            ApplyProperties();
        }

        protected virtual TextBox CreateTextBox() => new TextBox();
        protected TextBox TextBox => textBox;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        /// <summary>The user typed: the text becomes the edit value.</summary>
        protected virtual void OnTextBoxTextChanged() => SetEditValueFromUser(textBox.Text);

        protected override void UpdateInnerControl()
        {
            if (fromTextBox) return;
            string t = GetEditingText();
            if (textBox.Text != t) textBox.Text = t;
        }

        /// <summary>The text put in the box for the current value (the formatted display text).</summary>
        /// <remarks>A null value shows Properties.NullText when the box cannot be typed in (it stays a prompt, not the Text).</remarks>
        protected virtual string GetEditingText()
        {
            if ((EditValue == null || EditValue is DBNull) && textBox.ReadOnly && !string.IsNullOrEmpty(Properties.NullText)) return Properties.NullText;
            return base.Text;
        }

        protected internal override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        /// <summary>Whether the box refuses typing.</summary>
        protected virtual bool IsTextReadOnly => Properties.ReadOnly;

        private void ApplyProperties()
        {
            if (textBox == null) return;
            var p = Properties;
            textBox.ReadOnly = IsTextReadOnly;
            textBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            textBox.PasswordChar = p.PasswordChar;
            textBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            textBox.CharacterCasing = p.CharacterCasing;
            textBox.HideSelection = p.HideSelection;
            textBox.TextAlign = p.TextAlignment == Utils.HorzAlignment.Center ? HorizontalAlignment.Center
                : p.TextAlignment == Utils.HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        public int SelectionStart { get => textBox.SelectionStart; set => textBox.SelectionStart = value; }
        public int SelectionLength { get => textBox.SelectionLength; set => textBox.SelectionLength = value; }
        public string SelectedText { get => textBox.SelectedText; set => textBox.SelectedText = value; }
        public override void SelectAll() => textBox.SelectAll();
        public void Select(int start, int length) => textBox.Select(start, length);
        public void DeselectAll() => textBox.DeselectAll();
        public void Copy() => textBox.Copy();
        public void Cut() => textBox.Cut();
        public void Paste() => textBox.Paste();
        public void Undo() => textBox.Undo();
        public bool CanUndo => textBox.CanUndo;
        public void ScrollToCaret() => textBox.ScrollToCaret();

        protected override void ApplyAppearance()
        {
            base.ApplyAppearance();
            if (textBox == null) return;
            var a = base.Properties.Appearance;
            if (a.Options.UseForeColor) textBox.ForeColor = a.ForeColor;
            if (a.Options.UseBackColor) textBox.BackColor = a.BackColor;
        }
    }
}
