// Stand-in for DevExpress.XtraBars.BarItemLink: a place where a bar item is shown (a ribbon group, a status bar...).
namespace DevExpress.XtraBars
{
    public class BarItemLink
    {
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public string Caption => Item?.Caption;
        public object Data { get; set; }
        public void Focus() { }
    }
}
