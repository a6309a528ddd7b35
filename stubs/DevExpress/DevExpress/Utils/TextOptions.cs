// Stand-in for DevExpress.Utils.TextOptions (text alignment/wrapping of an appearance).
namespace DevExpress.Utils
{
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }

        public void Assign(TextOptions source)
        {
            if (source == null) return;
            HAlignment = source.HAlignment; VAlignment = source.VAlignment;
            WordWrap = source.WordWrap; Trimming = source.Trimming;
        }
    }
}
