// Stand-in for DevExpress.Utils.CheckContextButton: a context item that is checked or not.
namespace DevExpress.Utils
{
    public class CheckContextButton : ContextItem
    {
        public bool Checked { get; set; }
    }
}
