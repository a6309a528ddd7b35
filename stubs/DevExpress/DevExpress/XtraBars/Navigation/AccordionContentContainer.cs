// Stand-in for DevExpress.XtraBars.Navigation.AccordionContentContainer: a panel shown as an accordion element's content.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionContentContainer : Panel
    {
    }
}
