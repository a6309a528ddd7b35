// Stand-in for DevExpress.Utils.ContextItem: an item (button, check button...) shown over a view's item; called members only.
namespace DevExpress.Utils
{
    public class ContextItem
    {
        public string Name { get; set; }
    }
}
