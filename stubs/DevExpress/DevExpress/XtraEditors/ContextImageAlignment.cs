// Stand-in for DevExpress.XtraEditors.ContextImageAlignment 
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum ContextImageAlignment { Near, Far }
}
