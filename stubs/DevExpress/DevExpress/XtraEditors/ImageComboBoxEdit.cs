// Stand-in for DevExpress.XtraEditors.ImageComboBoxEdit: picks among ImageComboBoxItems; EditValue is the picked item's Value.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit()
        {
            Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;

        protected override object ValueOfItem(object item) => item is ComboBoxItem i ? i.Value : item;

        protected override int IndexOfValue(object value)
        {
            var item = Properties.GetItem(value);
            return item == null ? -1 : Properties.Items.IndexOf(item);
        }
    }
}
