// Stand-in for DevExpress.XtraEditors.CheckedComboBoxEdit: a drop-down WinForms CheckedListBox of Properties.Items;
// closing it applies the checks, and EditValue is the checked values joined by the separator.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckedComboBoxEdit();
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                base.EditValue = value;
                if (value == null || value is string) Properties.SetCheckedFromText(value as string);
            }
        }

        public void CheckAll() { foreach (var i in Properties.Items) if (i.Enabled) i.CheckState = CheckState.Checked; RefreshCheckedValue(); }
        public void SetEditValue(object value) => EditValue = value;

        /// <summary>Raised for each item whose check state the drop-down changed, when it closes.</summary>
        public event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

        /// <summary>Sets EditValue from the items' current check states.</summary>
        public void RefreshCheckedValue() => base.EditValue = Properties.GetCheckedValuesText();

        public override void ShowPopup()
        {
            if (!CanShowPopup()) return;
            var items = Properties.Items;
            var list = new CheckedListBox { CheckOnClick = true, IntegralHeight = false, BorderStyle = BorderStyle.None, Font = Font };
            foreach (var item in items) list.Items.Add(item.ToString(), item.CheckState);
            int rows = Math.Max(1, Math.Min(Math.Max(items.Count, 1), Properties.DropDownRows));
            list.Size = new Size(Math.Max(Width, Properties.PopupFormSize.Width), rows * list.ItemHeight + 6);
            bool cancelled = false;
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape) { cancelled = true; ClosePopup(PopupCloseMode.Cancel); e.Handled = true; }
                else if (e.KeyCode == Keys.Enter) { ClosePopup(PopupCloseMode.Normal); e.Handled = true; }
            };
            ShowDropDown(list, mode =>
            {
                if (cancelled) return;
                for (int i = 0; i < items.Count && i < list.Items.Count; i++)
                {
                    var state = list.GetItemCheckState(i);
                    if (items[i].CheckState == state) continue;
                    items[i].CheckState = state;
                    ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(i, state));
                }
                RefreshCheckedValue();
            });
        }
    }
}
