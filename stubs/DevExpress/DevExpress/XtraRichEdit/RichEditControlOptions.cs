// Stand-in for DevExpress.XtraRichEdit.RichEditControlOptions: settings of a RichEditControl.
namespace DevExpress.XtraRichEdit
{
    public class RichEditControlOptions
    {
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
    }
}
