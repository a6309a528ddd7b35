// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewClientControl: the content panel of a backstage view tab.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewClientControl : Panel
    {
    }
}
