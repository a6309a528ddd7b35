// Stand-in for DevExpress.XtraGrid.GridControlNavigator: the record navigator a GridControl can show (UseEmbeddedNavigator); it moves the main view's focused row.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControlNavigator
    {
        private readonly GridControl grid;
        internal GridControlNavigator(GridControl grid) { this.grid = grid; }

        public Padding Margin { get; set; }
        public bool Visible => grid.UseEmbeddedNavigator;
        public string TextStringFormat { get; set; } = "Record {0} of {1}";

        private ColumnView View => grid.MainView as ColumnView;
        public void First() => View?.MoveFirst();
        public void Prev() => View?.MovePrev();
        public void Next() => View?.MoveNext();
        public void Last() => View?.MoveLast();
        public string Text => View == null ? string.Empty : string.Format(TextStringFormat, View.FocusedRowHandle + 1, View.RowCount);
    }
}
