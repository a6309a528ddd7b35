// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTextEdit: settings of a TextEdit.
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private char passwordChar;
        private bool useSystemPasswordChar;
        private CharacterCasing characterCasing;

        public override string EditorTypeName => "TextEdit";
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get => characterCasing; set { characterCasing = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get; set; } = string.Empty;
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get => Mask.UseMaskAsDisplayFormat; set { Mask.UseMaskAsDisplayFormat = value; MaskSettings.UseMaskAsDisplayFormat = value; } }
        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public bool AllowNullInput { get; set; } = true;
        public ContextImageOptions ContextImageOptions { get; } = new ContextImageOptions();
        public DevExpress.Utils.HorzAlignment TextAlignment { get; set; }

        /// <summary>The mask expression in use (MaskSettings, else the legacy Mask.EditMask).</summary>
        public string GetMaskExpression()
        {
            string m = MaskSettings.MaskExpression;
            return string.IsNullOrEmpty(m) ? Mask.EditMask : m;
        }

        /// <summary>With UseMaskAsDisplayFormat, numbers and dates are shown through their mask.</summary>
        protected override string GetDisplayTextCore(object editValue)
        {
            string mask = GetMaskExpression();
            if (UseMaskAsDisplayFormat && !string.IsNullOrEmpty(mask) && editValue is System.IFormattable f)
            {
                try
                {
                    if ((mask[0] == 'd' || mask[0] == 'D') && (editValue is decimal || editValue is double || editValue is float))
                        return System.Convert.ToInt64(editValue).ToString(mask, System.Globalization.CultureInfo.CurrentCulture);
                    return f.ToString(mask, System.Globalization.CultureInfo.CurrentCulture);
                }
                catch (System.FormatException) { }
                catch (System.OverflowException) { }
            }
            return base.GetDisplayTextCore(editValue);
        }

        protected override BaseEdit CreateEditorCore() => new TextEdit();

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                if (item is RepositoryItemTextEdit t)
                {
                    maxLength = t.maxLength; passwordChar = t.passwordChar; useSystemPasswordChar = t.useSystemPasswordChar;
                    characterCasing = t.characterCasing; NullValuePrompt = t.NullValuePrompt; HideSelection = t.HideSelection;
                    Mask.MaskType = t.Mask.MaskType; Mask.EditMask = t.Mask.EditMask; Mask.UseMaskAsDisplayFormat = t.Mask.UseMaskAsDisplayFormat;
                    MaskSettings.MaskManagerType = t.MaskSettings.MaskManagerType;
                    foreach (var n in t.MaskSettings.OptionNames) MaskSettings.Set(n, t.MaskSettings.Get(n));
                }
            }
            finally { EndUpdate(); }
        }
    }
}
