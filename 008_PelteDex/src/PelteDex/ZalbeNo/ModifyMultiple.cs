/*
 * Shows a dialog where the user picks a product family and then one of that family's symbols, with
 * OK enabled only once both lookups hold a value. The constructor binds the product list to the
 * family lookup. Changing the family rebinds the symbol lookup, and both change paths call
 * SetUpdateButton. The AsComboBox extensions turn a lookup into a single sorted display column,
 * and AddSpacesToSentence splits joined capitalised words.
 */
namespace PelteDex.ZalbeNo
{
    using DevExpress.Data;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraGrid.Views.Layout;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public partial class ModifyMultiple : XtraForm
    {
        public ModifyMultiple(BindingList<TelnoBex.Classes.ProductNew> products)
        {
            this.InitializeComponent();
            FontApplier.ApplyFont(this, ResourceStrings.GetString(271246743));
            // The default look and feel is turned off so that the skin set on the next line
            // applies to this form.
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.LookAndFeel.SetSkinStyle("Office 2010 Blue", "Office 2010 Blue");
            this.LookAndFeel.UpdateStyleSettings();

            // Each product appears in the family dropdown by its FamilyName property.
            this.FamilyName.Properties.DataSource = products;
            this.FamilyName.AsComboBox("FamilyName", "FamilyName");
        }

        private void SelectedSymbol_EditValueChanged(object sender, EventArgs e)
        {
            this.SetUpdateButton();
        }

        /// <summary>
        /// Changing the family runs this first, then clears the symbol, which fires the symbol
        /// handler and runs this again, so OK stays disabled until a symbol is picked for the new
        /// family.
        /// </summary>
        private void SetUpdateButton()
        {
            if (this.FamilyName.EditValue != null && this.SelectedSymbol.EditValue != null)
            {
                this.OKButton.Enabled = true;
            }
            else
            {
                this.OKButton.Enabled = false;
            }
        }
    }
    public static class RepositoryLookupEditExtension
    {
        public static void AsComboBox(this RepositoryItemLookUpEdit lookupEdit, string fieldName, string caption, bool showHeader = false, bool showFooter = false)
        {
            lookupEdit.ForceInitialize();
            // Existing columns are cleared so the dropdown shows only the one column added below.
            lookupEdit.Columns.Clear();
            lookupEdit.AllowNullInput = DefaultBoolean.True;
            lookupEdit.NullText = string.Empty;
            lookupEdit.ShowHeader = showHeader;
            lookupEdit.ShowFooter = showFooter;
            lookupEdit.DisplayMember = fieldName;
            LookUpColumnInfo lookUpColumnInfo = new LookUpColumnInfo(fieldName, caption);
            lookUpColumnInfo.AllowSort = DefaultBoolean.True;
            lookUpColumnInfo.SortOrder = ColumnSortOrder.Ascending;
            lookupEdit.Columns.Add(lookUpColumnInfo);
        }
        /// <summary>
        /// Same steps as the overload above, applied to the editor's Properties.
        /// </summary>
        public static void AsComboBox(this LookUpEdit lookupEdit, string fieldName, string caption, bool showHeader = false, bool showFooter = false)
        {
            lookupEdit.Properties.ForceInitialize();
            lookupEdit.Properties.Columns.Clear();
            lookupEdit.Properties.AllowNullInput = DefaultBoolean.True;
            lookupEdit.Properties.NullText = string.Empty;
            lookupEdit.Properties.ShowHeader = showHeader;
            lookupEdit.Properties.ShowFooter = showFooter;
            lookupEdit.Properties.DisplayMember = fieldName;
            LookUpColumnInfo lookUpColumnInfo = new LookUpColumnInfo(fieldName, caption);
            lookUpColumnInfo.AllowSort = DefaultBoolean.True;
            lookUpColumnInfo.SortOrder = ColumnSortOrder.Ascending;
            lookupEdit.Properties.Columns.Add(lookUpColumnInfo);
        }
        /// <summary>
        /// With preserveAcronyms true, "MyHTMLPage" becomes "My HTML Page"; with false it becomes
        /// "My HTMLPage", because a capital after a capital gets no space.
        /// </summary>
        public static string AddSpacesToSentence(this string text, bool preserveAcronyms)
        {
            if (string.IsNullOrWhiteSpace(text))
                return String.Empty;
            // The capacity covers the worst case of a space before every character, and the first
            // character is copied so it never gets a leading space.
            StringBuilder newText = new StringBuilder(text.Length * 2);
            newText.Append(text[0]);
            for (int i = 1; i < text.Length; i++)
            {
                if (Char.IsUpper(text[i]))
                    if ((text[i - 1] != ' ' && !Char.IsUpper(text[i - 1])) ||
                        (preserveAcronyms && Char.IsUpper(text[i - 1]) &&
                         i < text.Length - 1 && !Char.IsUpper(text[i + 1])))
                        newText.Append(' ');
                newText.Append(text[i]);
            }
            return newText.ToString();
        }
    }
}
