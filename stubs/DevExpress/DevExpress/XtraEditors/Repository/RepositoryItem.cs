// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItem: the settings and events of an editor,
// shared by the standalone editor that owns it (OwnerEdit) and by grids that create editors from it.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        private string nullText = string.Empty;
        private int lockUpdate;

        public BaseEdit OwnerEdit { get; private set; }
        internal void SetOwnerEdit(BaseEdit edit) => OwnerEdit = edit;

        public virtual string EditorTypeName => "BaseEdit";
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public string NullText { get => nullText; set { nullText = value ?? string.Empty; OnPropertiesChanged(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        public bool IsLoading => lockUpdate > 0;

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event EventHandler PropertiesChanged;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event CancelEventHandler Validating;

        /// <summary>The text shown for a value: formatted, NullText for null, then CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            string text = editValue == null || editValue is DBNull ? string.Empty : GetDisplayTextCore(editValue);
            if (CustomDisplayText != null)
            {
                var e = new CustomDisplayTextEventArgs(editValue, text);
                CustomDisplayText(OwnerEdit ?? (object)this, e);
                text = e.DisplayText;
            }
            return text ?? string.Empty;
        }

        public string GetDisplayText(FormatInfo format, object editValue) => GetDisplayText(editValue);

        protected virtual string GetDisplayTextCore(object editValue) => DisplayFormat.GetDisplayText(editValue);

        /// <summary>Creates a standalone editor with a copy of these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            var edit = CreateEditorCore();
            edit.Properties.Assign(this);
            return edit;
        }

        protected virtual BaseEdit CreateEditorCore() => new BaseEdit();

        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            try
            {
                readOnly = item.readOnly; nullText = item.nullText; AutoHeight = item.AutoHeight; AllowFocused = item.AllowFocused;
                Name = item.Name; Tag = item.Tag; BorderStyle = item.BorderStyle; AllowHtmlDraw = item.AllowHtmlDraw;
                DisplayFormat.Assign(item.DisplayFormat); EditFormat.Assign(item.EditFormat);
                Appearance.Assign(item.Appearance);
                EditValueChanged += item.EditValueChanged; EditValueChanging += item.EditValueChanging;
                CustomDisplayText += item.CustomDisplayText; Click += item.Click; DoubleClick += item.DoubleClick;
                Validating += item.Validating;
            }
            finally { EndUpdate(); }
        }

        public void BeginUpdate() => lockUpdate++;
        public void EndUpdate() { if (lockUpdate > 0 && --lockUpdate == 0) OnPropertiesChanged(); }
        public void CancelUpdate() { if (lockUpdate > 0) lockUpdate--; }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();

        protected internal virtual void OnPropertiesChanged()
        {
            if (lockUpdate > 0) return;
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
            OwnerEdit?.OnPropertiesChanged();
        }

        protected internal virtual void RaiseEditValueChanged(EventArgs e) => EditValueChanged?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseEditValueChanging(ChangingEventArgs e) => EditValueChanging?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseClick(EventArgs e) => Click?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseValidating(CancelEventArgs e) => Validating?.Invoke(OwnerEdit ?? (object)this, e);
    }
}
