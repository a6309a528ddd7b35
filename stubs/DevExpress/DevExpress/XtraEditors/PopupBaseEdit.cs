// Stand-in for DevExpress.XtraEditors.PopupBaseEdit: a ButtonEdit whose drop-down button opens a list in a real drop-down window;
// picking an entry sets EditValue.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown dropDown;
        private ListBox list;
        private bool closingByPick;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;

        public bool IsPopupOpen => dropDown != null && dropDown.Visible;

        public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
        public event EventHandler Popup { add => Properties.Popup += value; remove => Properties.Popup -= value; }
        public event ClosedEventHandler Closed { add => Properties.Closed += value; remove => Properties.Closed -= value; }

        /// <summary>Entries of the drop-down list: (value to set, text shown).</summary>
        protected virtual IList<KeyValuePair<object, string>> GetPopupEntries() => new List<KeyValuePair<object, string>>();

        /// <summary>Index of the current value among the entries.</summary>
        protected virtual int GetPopupSelectedIndex(IList<KeyValuePair<object, string>> entries)
        {
            for (int i = 0; i < entries.Count; i++) if (Equals(entries[i].Key, EditValue)) return i;
            return -1;
        }

        /// <summary>An entry was picked in the drop-down.</summary>
        protected virtual void OnPopupEntryPicked(object value) => EditValue = value;

        public override void ShowPopup()
        {
            if (!CanShowPopup()) return;
            var entries = GetPopupEntries();
            list = new ListBox { IntegralHeight = false, BorderStyle = BorderStyle.None, Font = Font };
            foreach (var en in entries) list.Items.Add(en.Value ?? string.Empty);
            list.SelectedIndex = GetPopupSelectedIndex(entries);
            int rows = Math.Max(1, Math.Min(Math.Max(entries.Count, 1), 7));
            list.Size = new Size(Math.Max(Width, Properties.PopupFormSize.Width), Math.Max(rows * list.ItemHeight + 4, Properties.PopupFormSize.Height));
            list.MouseClick += (s, e) => Pick(entries);
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { Pick(entries); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { ClosePopup(PopupCloseMode.Cancel); e.Handled = true; }
            };
            ShowDropDown(list, null);
        }

        /// <summary>False when the popup is open, disabled or cancelled by QueryPopUp.</summary>
        protected bool CanShowPopup()
        {
            if (IsPopupOpen || !Properties.ShowDropDown || ReadOnly || !Enabled) return false;
            var q = new CancelEventArgs();
            Properties.RaiseQueryPopUp(q);
            return !q.Cancel;
        }

        /// <summary>Shows content in a drop-down under the editor; onClosed gets the close mode.</summary>
        protected void ShowDropDown(Control content, Action<PopupCloseMode> onClosed)
        {
            var host = new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = content.Size };
            dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                var mode = closingByPick ? PopupCloseMode.Normal : PopupCloseMode.Cancel;
                closingByPick = false;
                onClosed?.Invoke(mode);
                Properties.RaiseClosed(new ClosedEventArgs(mode));
            };
            dropDown.Show(this, new Point(0, Height));
            content.Focus();
            Properties.RaisePopup(EventArgs.Empty);
        }

        private void Pick(IList<KeyValuePair<object, string>> entries)
        {
            int i = list.SelectedIndex;
            if (i < 0 || i >= entries.Count) return;
            closingByPick = true;
            dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
            OnPopupEntryPicked(entries[i].Key);
            Focus();
        }

        public override void ClosePopup() => ClosePopup(PopupCloseMode.Normal);

        protected void ClosePopup(PopupCloseMode mode)
        {
            if (!IsPopupOpen) return;
            closingByPick = mode == PopupCloseMode.Normal;
            dropDown.Close();
        }

        public void CancelPopup() => ClosePopup(PopupCloseMode.Cancel);

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)
            {
                if (IsPopupOpen) ClosePopup(); else ShowPopup();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.TextEditStyle != TextEditStyles.Standard && !IsPopupOpen) ShowPopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) { ShowPopup(); e.Handled = true; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) dropDown?.Dispose();
            base.Dispose(disposing);
        }
    }
}
