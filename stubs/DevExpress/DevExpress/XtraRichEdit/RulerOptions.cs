// Stand-in for the ruler options of DevExpress.XtraRichEdit (HorizontalRulerOptions/VerticalRulerOptions).
namespace DevExpress.XtraRichEdit
{
    public class RulerOptions
    {
        public RichEditRulerVisibility Visibility { get; set; } = RichEditRulerVisibility.Auto;
    }
}
