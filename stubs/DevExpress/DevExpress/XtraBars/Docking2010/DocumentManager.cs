// Stand-in for DevExpress.XtraBars.Docking2010.DocumentManager (tabbed/MDI document hosting); callers only import the namespace.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : Component
    {
        public ContainerControl ContainerControl { get; set; }
        public Form MdiParent { get; set; }
    }
}
