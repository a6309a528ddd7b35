// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsEditForm: settings of a GridView'\''s edit form.
using System;
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsEditForm
    {
        public int PopupEditFormWidth { get; set; } = 500;
        public int EditFormColumnCount { get; set; } = 3;
    }
}
