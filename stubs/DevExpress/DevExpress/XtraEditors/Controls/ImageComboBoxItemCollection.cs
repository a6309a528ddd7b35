// Stand-in for DevExpress.XtraEditors.Controls.ImageComboBoxItemCollection: the items of an image combo box, read as ImageComboBoxItems.
namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] => (ImageComboBoxItem)base[index];
    }
}
