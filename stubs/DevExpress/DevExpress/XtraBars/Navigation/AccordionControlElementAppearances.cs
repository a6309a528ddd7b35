// Stand-in for DevExpress.XtraBars.Navigation.AccordionControlElementAppearances: an element's appearance in each state.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionControlElementAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Default { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }
}
