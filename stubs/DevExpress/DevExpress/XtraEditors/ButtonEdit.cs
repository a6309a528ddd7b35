// Stand-in for DevExpress.XtraEditors.ButtonEdit: a TextEdit with real buttons beside the text; a click raises ButtonPressed then ButtonClick.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        private readonly List<Control> buttonControls = new List<Control>();

        public ButtonEdit()
        {
            RebuildButtons();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }

        /// <summary>Clicks the button: ButtonPressed then ButtonClick.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button == null || !button.Enabled) return;
            OnClickButton(button);
        }

        protected virtual void OnClickButton(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            Properties.RaiseButtonPressed(e);
            Properties.RaiseButtonClick(e);
        }

        protected override bool IsTextReadOnly => base.IsTextReadOnly || (Properties != null && Properties.TextEditStyle != TextEditStyles.Standard);

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            RebuildButtons();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Properties != null)
                foreach (var b in Properties.Buttons)
                    if (b.Visible && b.Enabled && b.Shortcut != null && b.Shortcut.IsExist && b.Shortcut.Key == keyData) { OnClickButton(b); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>The WinForms control that stands for an editor button; a click runs OnClickButton.</summary>
        protected virtual Control CreateButtonControl(EditorButton eb)
        {
            var btn = new Button
            {
                Text = eb.DisplayCaption, Image = eb.ImageOptions.GetImage(), Enabled = eb.Enabled, TabStop = false,
                Tag = eb, Margin = Padding.Empty
            };
            btn.FlatStyle = btn.Image == null ? FlatStyle.System : FlatStyle.Standard;
            btn.Click += (s, e) => OnClickButton(eb);
            btn.Paint += (s, e) => Properties.RaiseCustomDrawButton(new CustomDrawButtonEventArgs(eb, e.Graphics, btn.ClientRectangle));
            return btn;
        }

        protected void RebuildButtons()
        {
            if (Properties == null || TextBox == null) return;
            SuspendLayout();
            foreach (var c in buttonControls) { Controls.Remove(c); c.Dispose(); }
            buttonControls.Clear();
            var style = Properties.TextEditStyle;
            TextBox.Visible = style != TextEditStyles.HideTextEditor;
            foreach (var eb in Properties.Buttons)
            {
                if (!eb.Visible) continue;
                var btn = CreateButtonControl(eb);
                btn.Dock = style == TextEditStyles.HideTextEditor ? DockStyle.Fill : (eb.IsLeft ? DockStyle.Left : DockStyle.Right);
                btn.Width = eb.Width > 0 ? eb.Width : 22;
                buttonControls.Add(btn);
                Controls.Add(btn);
            }
            TextBox.BringToFront();   // docked last, so it fills what the buttons leave (first button leftmost)
            ResumeLayout(true);
        }
    }
}
