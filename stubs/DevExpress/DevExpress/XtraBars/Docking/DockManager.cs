// Stand-in for DevExpress.XtraBars.Docking.DockManager (docking panels of a form); callers only import the namespace.
namespace DevExpress.XtraBars.Docking
{
    public class DockManager : System.ComponentModel.Component { public System.Windows.Forms.ContainerControl Form { get; set; } }
}
