// Stand-in for DevExpress.XtraEditors.SearchControl: a text box for search text with search/clear buttons.
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class SearchControl : ButtonEdit
    {
        public SearchControl()
        {
            Properties.Buttons.Clear();
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Clear));
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Search));
            Properties.NullValuePrompt = "Enter text to search...";
            Size = new Size(150, 20);
        }

        private ISearchControlClient client;

        /// <summary>The control whose rows the search text filters.</summary>
        public ISearchControlClient Client
        {
            get => client;
            set { client = value; ApplyFilter(); }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ApplyFilter();
        }

        private void ApplyFilter() => client?.ApplyFindFilter(new SearchInfoBase(EditValue as string ?? Text));

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (button.Kind == ButtonPredefines.Clear) EditValue = null;
        }
    }
}
