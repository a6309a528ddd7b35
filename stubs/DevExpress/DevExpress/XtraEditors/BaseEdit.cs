// Stand-in for DevExpress.XtraEditors.BaseEdit: an editor holding an EditValue, with its settings/events in Properties.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : BaseControl
    {
        private readonly RepositoryItem properties;
        private object editValue;
        private bool updatingDisplay;
        private Control innerControl;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.SetOwnerEdit(this);
            properties.Appearance.Changed += (s, e) => ApplyAppearance();
            SetStyle(ControlStyles.Selectable, true);
        }

        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties => properties;

        public virtual string EditorTypeName => properties.EditorTypeName;

        public object OldEditValue { get; private set; }
        public bool IsModified { get; set; }
        public string ErrorText { get; set; } = string.Empty;
        public bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }
        public bool EnterMoveNextControl { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public bool InplaceType => false;

        [Bindable(true)]
        public virtual object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                var args = new ChangingEventArgs(editValue, value);
                properties.RaiseEditValueChanging(args);
                if (args.Cancel) { UpdateDisplay(); return; }
                OldEditValue = editValue;
                editValue = args.NewValue;
                IsModified = true;
                OnEditValueChanged();
            }
        }

        /// <summary>Display text of the edit value; setting it sets the edit value.</summary>
        [Bindable(true)]
        public override string Text
        {
            get => base.Text;
            set => EditValue = value;
        }

        public event EventHandler EditValueChanged { add => properties.EditValueChanged += value; remove => properties.EditValueChanged -= value; }
        public event ChangingEventHandler EditValueChanging { add => properties.EditValueChanging += value; remove => properties.EditValueChanging -= value; }
        public event CustomDisplayTextEventHandler CustomDisplayText { add => properties.CustomDisplayText += value; remove => properties.CustomDisplayText -= value; }

        protected virtual void OnEditValueChanged()
        {
            UpdateDisplay();
            properties.RaiseEditValueChanged(EventArgs.Empty);
        }

        /// <summary>Sets the edit value without raising EditValueChanging (used when the user edits the inner control).</summary>
        protected void SetEditValueFromUser(object value)
        {
            if (updatingDisplay) return;
            EditValue = value;
        }

        protected bool IsUpdatingDisplay => updatingDisplay;

        /// <summary>Puts the edit value's display text into Text and the inner control.</summary>
        protected void UpdateDisplay()
        {
            if (updatingDisplay) return;
            updatingDisplay = true;
            try
            {
                string t = properties.GetDisplayText(editValue);
                if (base.Text != t) base.Text = t;
                UpdateInnerControl();
            }
            finally { updatingDisplay = false; }
            Invalidate();
        }

        protected virtual void UpdateInnerControl() { }

        protected internal virtual void OnPropertiesChanged() => UpdateDisplay();

        /// <summary>Tab stop of the inner control (the editor itself is passed over by Tab so that focus is not bounced).</summary>
        public new bool TabStop
        {
            get => innerControl?.TabStop ?? base.TabStop;
            set { if (innerControl != null) innerControl.TabStop = value; else base.TabStop = value; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (innerControl != null && innerControl.CanFocus && !innerControl.Focused) innerControl.Focus();
        }

        protected override void OnClick(EventArgs e) { base.OnClick(e); properties.RaiseClick(e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); properties.RaiseDoubleClick(e); }
        protected override void OnValidating(CancelEventArgs e) { base.OnValidating(e); if (!e.Cancel) properties.RaiseValidating(e); }

        /// <summary>Raises Validating/Validated for the current value; false when a handler cancels.</summary>
        public virtual bool DoValidate()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }

        public virtual void Reset() => EditValue = null;
        public virtual void SelectAll() { }
        public virtual void ClosePopup() { }
        public virtual void ShowPopup() { }
        public virtual void RefreshEditValue() => UpdateDisplay();

        protected virtual void ApplyAppearance()
        {
            var a = properties.Appearance;
            if (a.Options.UseFont) Font = a.Font;
            if (a.Options.UseForeColor) ForeColor = a.ForeColor;
            if (a.Options.UseBackColor) BackColor = a.BackColor;
        }

        protected override void OnStyleControllerChanged(object sender, EventArgs e)
        {
            var sc = StyleController?.Appearance;
            if (sc != null && sc.Options.UseFont && !properties.Appearance.Options.UseFont) Font = sc.Font;
            ApplyAppearance();
        }

        /// <summary>Docks a WinForms control inside this editor and forwards its input events.</summary>
        protected void HostInner(Control inner)
        {
            innerControl = inner;
            base.TabStop = false;
            inner.Dock = DockStyle.Fill;
            ForwardEvents(inner);
            Controls.Add(inner);
        }
    }
}
