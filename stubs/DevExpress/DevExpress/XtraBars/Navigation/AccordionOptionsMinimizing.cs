// Stand-in for DevExpress.XtraBars.Navigation.AccordionOptionsMinimizing.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionOptionsMinimizing
    {
        public DefaultBoolean AllowMinimizeMode { get; set; } = DefaultBoolean.Default;
    }
}
