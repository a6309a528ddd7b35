// Stand-in for DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection: the header buttons of a group (e.g. a layout group's CustomHeaderButtons).
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.ButtonPanel
{
    public class BaseButtonCollection : Collection<IButton>
    {
        public void AddRange(IButton[] buttons) { foreach (var b in buttons) Add(b); }
    }
}
