// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnViewOptionsView: view settings of a column view.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsView
    {
        public bool ShowViewCaption { get; set; }
        public bool ShowFilterPanel { get; set; }
    }
}
