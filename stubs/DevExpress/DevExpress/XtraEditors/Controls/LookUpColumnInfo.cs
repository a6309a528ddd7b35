// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfo: a column of a LookUpEdit's drop-down.
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() : this(string.Empty) { }
        public LookUpColumnInfo(string fieldName) : this(fieldName, fieldName) { }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, int width) : this(fieldName) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;
        public HorzAlignment Alignment { get; set; }
    }
}
