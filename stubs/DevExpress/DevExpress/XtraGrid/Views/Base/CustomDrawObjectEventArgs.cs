// Stand-in for DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs: custom draw of a view element (filter panel, footer...).
using System.Drawing;
using DevExpress.Utils;
namespace DevExpress.XtraGrid.Views.Base
{
    public class CustomDrawObjectEventArgs : CustomDrawEventArgs
    {
        public CustomDrawObjectEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance) : base(graphics, bounds, appearance) { }
    }
}
