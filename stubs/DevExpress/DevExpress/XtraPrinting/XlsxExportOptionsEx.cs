// Stand-in for DevExpress.XtraPrinting.XlsxExportOptionsEx: settings of a view's export to an .xlsx file.
using DevExpress.Utils;
namespace DevExpress.XtraPrinting
{
    public class XlsxExportOptionsEx
    {
        public DefaultBoolean AllowGrouping { get; set; } = DefaultBoolean.Default;
    }
}
