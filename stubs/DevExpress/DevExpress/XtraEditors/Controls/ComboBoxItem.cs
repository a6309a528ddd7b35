// Stand-in for DevExpress.XtraEditors.Controls.ComboBoxItem: an item wrapping a value.
namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(object value) { Value = value; }

        public object Value { get; set; }
        public override string ToString() => Value?.ToString() ?? string.Empty;
    }
}
