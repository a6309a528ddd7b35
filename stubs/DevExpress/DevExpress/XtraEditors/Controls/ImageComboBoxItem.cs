// Stand-in for DevExpress.XtraEditors.Controls.ImageComboBoxItem: a value with its caption and image index.
namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) : base(value) { }
        public ImageComboBoxItem(string description, object value) : base(value) { Description = description; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, (object)description, imageIndex) { }

        public string Description { get; set; } = string.Empty;
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => string.IsNullOrEmpty(Description) ? base.ToString() : Description;
    }
}
