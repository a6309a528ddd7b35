// Stand-in helper (no real counterpart): turns a DevExpress-style DataSource (IList, IListSource such as a DataTable, IEnumerable) into rows and reads/writes row values by field name.
using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.XtraGrid
{
    internal static class ListSourceHelper
    {
        public static IList GetList(object dataSource, string dataMember = null)
        {
            if (dataSource == null) return null;
            if (dataSource is IListSource ls)
            {
                var list = ls.GetList();
                if (!string.IsNullOrEmpty(dataMember) && list is ITypedList tl)
                {
                    var pd = tl.GetItemProperties(null)[dataMember];
                    if (pd != null && list.Count > 0) return pd.GetValue(list[0]) as IList;
                }
                return list;
            }
            if (dataSource is IList l) return l;
            if (dataSource is IEnumerable e)
            {
                var copy = new ArrayList();
                foreach (var o in e) copy.Add(o);
                return copy;
            }
            return new ArrayList { dataSource };
        }

        public static PropertyDescriptorCollection GetItemProperties(IList list)
        {
            if (list is ITypedList tl) return tl.GetItemProperties(null);
            if (list == null) return PropertyDescriptorCollection.Empty;
            var t = list.GetType();
            foreach (var i in t.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>))
                    return TypeDescriptor.GetProperties(i.GetGenericArguments()[0]);
            if (t.IsArray) return TypeDescriptor.GetProperties(t.GetElementType());
            if (list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            return PropertyDescriptorCollection.Empty;
        }

        public static PropertyDescriptor FindProperty(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            return TypeDescriptor.GetProperties(row).Find(fieldName, true);
        }

        public static object GetValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            if (row is System.Data.DataRow dr) return dr.Table.Columns.Contains(fieldName) ? dr[fieldName] : null;
            var pd = FindProperty(row, fieldName);
            return pd?.GetValue(row);
        }

        public static bool SetValue(object row, string fieldName, object value)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return false;
            if (row is System.Data.DataRow dr) { dr[fieldName] = value ?? DBNull.Value; return true; }
            var pd = FindProperty(row, fieldName);
            if (pd == null || pd.IsReadOnly) return false;
            if (value != null && !pd.PropertyType.IsInstanceOfType(value))
            {
                var target = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                try { value = target.IsEnum ? Enum.Parse(target, value.ToString()) : Convert.ChangeType(value, target); } catch { return false; }
            }
            pd.SetValue(row, value);
            if (row is IEditableObject eo) eo.EndEdit();
            return true;
        }
    }
}
