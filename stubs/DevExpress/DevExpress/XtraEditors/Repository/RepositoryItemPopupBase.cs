// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPopupBase: settings/events of a drop-down editor.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase()
        {
            Buttons.Clear();
            Buttons.DefaultButton = new EditorButton(ButtonPredefines.Combo);
            Buttons.Add(Buttons.DefaultButton);
        }

        public override string EditorTypeName => "PopupBaseEdit";
        public bool PopupSizeable { get; set; } = true;
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool ShowPopupShadow { get; set; } = true;
        public bool ImmediatePopup { get; set; }
        public bool ShowDropDown { get; set; } = true;

        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event ClosedEventHandler Closed;

        protected internal void RaiseQueryPopUp(CancelEventArgs e) => QueryPopUp?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal void RaisePopup(EventArgs e) => Popup?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal void RaiseClosed(ClosedEventArgs e) => Closed?.Invoke(OwnerEdit ?? (object)this, e);

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupBase p)
            {
                PopupSizeable = p.PopupSizeable; PopupFormSize = p.PopupFormSize; ImmediatePopup = p.ImmediatePopup;
                QueryPopUp += p.QueryPopUp; Popup += p.Popup; Closed += p.Closed;
            }
        }
    }
}
