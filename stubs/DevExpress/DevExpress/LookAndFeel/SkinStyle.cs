// Stand-in for DevExpress.LookAndFeel.SkinStyle (the built-in skin names).
namespace DevExpress.LookAndFeel
{
    public class SkinStyle
    {
        public SkinStyle(string skinName) { SkinName = skinName; }
        public string SkinName { get; }
        public override string ToString() => SkinName;

        public static SkinStyle Basic { get; } = new SkinStyle("Basic");
        public static SkinStyle WXI { get; } = new SkinStyle("WXI");
        public static SkinStyle Bezier { get; } = new SkinStyle("The Bezier");
        public static SkinStyle Office2019Colorful { get; } = new SkinStyle("Office 2019 Colorful");
        public static SkinStyle DevExpress { get; } = new SkinStyle("DevExpress Style");
    }
}
