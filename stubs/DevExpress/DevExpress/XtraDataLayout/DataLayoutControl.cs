// Stand-in for DevExpress.XtraDataLayout.DataLayoutControl: a LayoutControl that creates one bound editor (and its layout item) per
// browsable property of its DataSource (RetrieveFields), raising FieldRetrieving/FieldRetrieved; a new DataSource rebinds the editors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

namespace DevExpress.XtraDataLayout
{
    public class DataLayoutControl : LayoutControl
    {
        private object dataSource;
        private readonly Dictionary<string, (BaseEdit Editor, string Property, DataSourceUpdateMode Mode)> fields =
            new Dictionary<string, (BaseEdit, string, DataSourceUpdateMode)>();

        public event FieldRetrievingEventHandler FieldRetrieving;
        public event FieldRetrievedEventHandler FieldRetrieved;

        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                foreach (var f in fields)
                {
                    // The old bindings write no more (Mono keeps a removed binding listening to its control).
                    foreach (Binding b in f.Value.Editor.DataBindings) b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                    f.Value.Editor.DataBindings.Clear();
                    if (dataSource != null) f.Value.Editor.DataBindings.Add(f.Value.Property, dataSource, f.Key, true, f.Value.Mode);
                }
            }
        }

        /// <summary>Creates an editor and a layout item for every browsable property of the data source not yet shown.</summary>
        public void RetrieveFields()
        {
            if (dataSource == null) return;
            BeginUpdate();
            int y = Root.Items.OfType<BaseLayoutItem>().Select(i => i.Location.Y + i.Size.Height).DefaultIfEmpty(0).Max();
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(dataSource))
            {
                if (!pd.IsBrowsable || fields.ContainsKey(pd.Name)) continue;
                var e = new FieldRetrievingEventArgs(pd.Name, pd.PropertyType, DefaultEditorType(pd.PropertyType), pd.IsReadOnly);
                FieldRetrieving?.Invoke(this, e);
                if (!e.Handled) e = new FieldRetrievingEventArgs(pd.Name, pd.PropertyType, DefaultEditorType(pd.PropertyType), pd.IsReadOnly);
                if (!e.Visible) continue;
                var editor = (BaseEdit)Activator.CreateInstance(e.EditorType);
                editor.Name = pd.Name;
                Type enumType = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                if (enumType.IsEnum && editor.Properties is RepositoryItemImageComboBox images) images.AddEnum(enumType);
                else if (enumType.IsEnum && editor.Properties is RepositoryItemComboBox combo) combo.Items.AddRange(Enum.GetNames(enumType));
                editor.Properties.ReadOnly = e.ReadOnly;
                editor.DataBindings.Add(e.PropertyName, dataSource, pd.Name, true, e.DataSourceUpdateMode);
                fields[pd.Name] = (editor, e.PropertyName, e.DataSourceUpdateMode);
                Controls.Add(editor);
                var item = Root.AddItem(pd.DisplayName, editor);
                item.Name = "ItemFor" + pd.Name;
                item.Location = new Point(0, y);
                item.Size = new Size(Math.Max(Width, 100), 24);
                y += 24;
                FieldRetrieved?.Invoke(this, new FieldRetrievedEventArgs(pd.Name, editor, editor.Properties, item));
            }
            EndUpdate();
        }

        /// <summary>Removes every item of the layout (and the generated editors; disposed when asked).</summary>
        public void Clear(bool clearHiddenItems, bool disposeControls)
        {
            foreach (var item in Root.Items.OfType<BaseLayoutItem>().ToList()) Root.Remove(item);
            foreach (var f in fields.Values)
            {
                f.Editor.DataBindings.Clear();
                Controls.Remove(f.Editor);
                if (disposeControls) f.Editor.Dispose();
            }
            fields.Clear();
            UpdateLayout();
        }

        public void Remove(BaseLayoutItem item)
        {
            (item?.Parent ?? Root).Remove(item);
            if (item is LayoutControlItem ci && ci.Control != null) Controls.Remove(ci.Control);
            UpdateLayout();
        }

        private static Type DefaultEditorType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) return typeof(CheckEdit);
            if (type.IsEnum) return typeof(ImageComboBoxEdit);
            if (type.IsPrimitive && type != typeof(char) || type == typeof(decimal)) return typeof(SpinEdit);
            return typeof(TextEdit);
        }
    }
}
