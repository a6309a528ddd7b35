// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox: items are ImageComboBoxItems; the edit value is an item's Value.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        protected override ComboBoxItemCollection CreateItemCollection() => new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public DevExpress.Utils.HorzAlignment GlyphAlignment { get; set; }

        /// <summary>Adds one item per value of the enum (caption: the value's name).</summary>
        public void AddEnum(System.Type enumType)
        {
            Items.BeginUpdate();
            foreach (var v in System.Enum.GetValues(enumType)) Items.Add(new ImageComboBoxItem(System.Enum.GetName(enumType, v), v));
            Items.EndUpdate();
        }

        public void AddEnum<TEnum>() => AddEnum(typeof(TEnum));

        /// <summary>The item whose Value equals the value, or null.</summary>
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (var o in Items) if (o is ImageComboBoxItem i && RepositoryItemLookUpEditBase.KeyEquals(i.Value, value)) return i;
            return null;
        }

        protected override string GetDisplayTextCore(object editValue) => GetItem(editValue)?.ToString() ?? base.GetDisplayTextCore(editValue);

        protected override BaseEdit CreateEditorCore() => new ImageComboBoxEdit();
    }
}
