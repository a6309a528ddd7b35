// Stand-in for DevExpress.XtraEditors.SpinEdit: a numeric editor; Value (decimal) is the EditValue, up/down buttons, keys and wheel step it.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            base.EditValue = 0m;
            IsModified = false;
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        public decimal Value
        {
            get => ToDecimal(EditValue);
            set => EditValue = value;
        }

        public event EventHandler ValueChanged;

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                if (value == null || value is DBNull) { base.EditValue = value; return; }
                base.EditValue = Properties.Clamp(ToDecimal(value));
            }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SpinUp() => Step(+1);
        public void SpinDown() => Step(-1);

        private void Step(int dir)
        {
            if (ReadOnly) return;
            EditValue = Value + dir * Properties.Increment;
        }

        protected override void OnTextBoxTextChanged()
        {
            if (TextBox.Text.Trim().Length == 0)
            {
                var afterDelete = Properties.MaskSettings.Get("ValueAfterDelete");
                if (afterDelete is DevExpress.Data.Mask.NumericMaskManager.ValueAfterDelete v)
                    SetEditValueFromUser(v == DevExpress.Data.Mask.NumericMaskManager.ValueAfterDelete.Zero ? (object)0m : null);
                return;
            }
            if (decimal.TryParse(TextBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d))
                SetEditValueFromUser(Properties.Clamp(d));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Up) { SpinUp(); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { SpinDown(); e.Handled = true; }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (Properties.AllowMouseWheel) Step(Math.Sign(e.Delta));
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            RefreshEditValue();
        }

        protected override Control CreateButtonControl(EditorButton eb)
        {
            if (eb.Kind == ButtonPredefines.Combo || eb.Kind == ButtonPredefines.SpinUp || eb.Kind == ButtonPredefines.SpinDown)
            {
                var panel = new TableLayoutPanel { RowCount = 2, ColumnCount = 1, Margin = Padding.Empty, Padding = Padding.Empty, Tag = eb };
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50)); panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
                var up = new Button { Text = "\u25B2", Dock = DockStyle.Fill, Margin = Padding.Empty, TabStop = false, Font = new Font(FontFamily.GenericSansSerif, 5f) };
                var down = new Button { Text = "\u25BC", Dock = DockStyle.Fill, Margin = Padding.Empty, TabStop = false, Font = new Font(FontFamily.GenericSansSerif, 5f) };
                up.Click += (s, e) => { OnClickButton(eb); SpinUp(); };
                down.Click += (s, e) => { OnClickButton(eb); SpinDown(); };
                panel.Controls.Add(up, 0, 0); panel.Controls.Add(down, 0, 1);
                return panel;
            }
            return base.CreateButtonControl(eb);
        }

        private static decimal ToDecimal(object value)
        {
            if (value == null || value is DBNull) return 0m;
            if (value is string s) return decimal.TryParse(s, NumberStyles.Number, CultureInfo.CurrentCulture, out var d) ? d : 0m;
            try { return Convert.ToDecimal(value, CultureInfo.CurrentCulture); } catch (FormatException) { return 0m; } catch (InvalidCastException) { return 0m; }
        }
    }
}
