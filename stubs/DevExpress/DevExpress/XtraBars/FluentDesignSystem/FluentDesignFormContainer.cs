// Stand-in for DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer: the content area of a Fluent Design form (a plain panel).
using System.Windows.Forms;

namespace DevExpress.XtraBars.FluentDesignSystem
{
    public class FluentDesignFormContainer : Panel
    {
    }
}
