// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit: settings/events of a ButtonEdit (its buttons).
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
            Buttons.DefaultButton = new EditorButton();
            Buttons.Add(Buttons.DefaultButton);
        }

        public override string EditorTypeName => "ButtonEdit";
        public EditorButtonCollection Buttons { get; }
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowGlyphSkinning { get; set; }

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        public event CustomDrawButtonEventHandler CustomDrawButton;

        /// <summary>Raises CustomDrawButton for a button being painted; true when a handler drew it.</summary>
        protected internal virtual bool RaiseCustomDrawButton(CustomDrawButtonEventArgs e) { CustomDrawButton?.Invoke(OwnerEdit ?? (object)this, e); return e.Handled; }

        protected override BaseEdit CreateEditorCore() => new ButtonEdit();

        protected internal virtual void RaiseButtonClick(ButtonPressedEventArgs e) => ButtonClick?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseButtonPressed(ButtonPressedEventArgs e) => ButtonPressed?.Invoke(OwnerEdit ?? (object)this, e);

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                if (item is RepositoryItemButtonEdit b)
                {
                    textEditStyle = b.textEditStyle; ButtonsStyle = b.ButtonsStyle;
                    Buttons.Assign(b.Buttons);
                    ButtonClick += b.ButtonClick; ButtonPressed += b.ButtonPressed; CustomDrawButton += b.CustomDrawButton;
                }
            }
            finally { EndUpdate(); }
        }
    }
}
