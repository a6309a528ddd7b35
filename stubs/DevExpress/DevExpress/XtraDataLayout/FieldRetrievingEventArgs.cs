// Stand-in for DevExpress.XtraDataLayout.FieldRetrievingEventArgs: lets a handler choose the editor of a data field before it is created
// (the choices are applied only when Handled is set).
using System;
using System.Windows.Forms;

namespace DevExpress.XtraDataLayout
{
    public class FieldRetrievingEventArgs : EventArgs
    {
        public FieldRetrievingEventArgs(string fieldName, Type dataType, Type editorType, bool readOnly)
        {
            FieldName = fieldName; DataType = dataType; EditorType = editorType; ReadOnly = readOnly;
        }

        public string FieldName { get; }
        public Type DataType { get; }
        public Type EditorType { get; set; }
        public string PropertyName { get; set; } = "EditValue";
        public DataSourceUpdateMode DataSourceUpdateMode { get; set; } = DataSourceUpdateMode.OnValidation;
        public bool ReadOnly { get; set; }
        public bool Visible { get; set; } = true;
        public bool Handled { get; set; }
    }
}
