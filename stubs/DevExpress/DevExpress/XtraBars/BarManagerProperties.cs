// Stand-in for DevExpress.XtraBars.BarManagerProperties: bar settings shared through a BarAndDockingController.
namespace DevExpress.XtraBars
{
    public class BarManagerProperties
    {
        public bool AllowLinkLighting { get; set; } = true;
    }
}
