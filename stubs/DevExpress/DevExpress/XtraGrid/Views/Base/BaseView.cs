// Stand-in for DevExpress.XtraGrid.Views.Base.BaseView: the base of the views a GridControl shows its data through.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private int updateCount;

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this);
                OnDataSourceChanged();
            }
        }

        internal void SetGridControl(GridControl grid) { if (gridControl != grid) { gridControl = grid; } }

        public string Name { get; set; }
        public virtual string ViewCaption { get; set; }
        public object Tag { get; set; }

        public virtual object DataSource => GridControl?.DataSource;

        public bool IsLoading => updateCount > 0;
        public virtual void BeginInit() => updateCount++;
        public virtual void EndInit() { if (updateCount > 0) updateCount--; if (updateCount == 0) OnDataSourceChanged(); }
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() => EndInit();
        public virtual void BeginDataUpdate() => BeginUpdate();
        public virtual void EndDataUpdate() => EndUpdate();

        public virtual object GetRow(int rowHandle) => null;

        public virtual void RefreshData() { OnDataSourceChanged(); }
        public virtual void LayoutChanged() => Invalidate();
        public virtual void Invalidate() => GridControl?.Invalidate();

        internal virtual void OnDataSourceChanged() { }
        internal virtual void Draw(Graphics g, Rectangle bounds) { }
        internal virtual void OnMouseDown(MouseEventArgs e) { }
        internal virtual void OnMouseWheel(MouseEventArgs e) { }
        internal virtual void OnKeyDown(KeyEventArgs e) { }
    }
}
