// Stand-in for DevExpress.XtraGrid.GridControl: a WinForms control that shows its DataSource through its MainView.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize, DevExpress.XtraEditors.ISearchControlClient
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private object dataSource;
        private string dataMember = string.Empty;
        private BaseView mainView;
        private int initCount;

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection(this);
            EmbeddedNavigator = new GridControlNavigator(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public ViewRepositoryCollection ViewCollection { get; }

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource == value) return;
                if (dataSource is IBindingList oldList) oldList.ListChanged -= OnListChanged;
                dataSource = value;
                if (dataSource is IBindingList newList) newList.ListChanged += OnListChanged;
                OnDataSourceChanged();
            }
        }

        public string DataMember
        {
            get => dataMember;
            set { dataMember = value ?? string.Empty; OnDataSourceChanged(); }
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value != null)
                {
                    if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                    value.SetGridControl(this);
                    value.OnDataSourceChanged();
                }
                Invalidate();
            }
        }

        public BaseView DefaultView => MainView;
        public BaseView FocusedView { get => MainView; set => MainView = value; }

        public bool UseEmbeddedNavigator { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public GridControlNavigator EmbeddedNavigator { get; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public bool ShowOnlyPredefinedDetails { get; set; }

        public bool IsLoading => initCount > 0;

        public void BeginInit() => initCount++;
        public void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) OnDataSourceChanged();
        }

        public void BeginUpdate() => initCount++;
        public void EndUpdate() => EndInit();

        public void ForceInitialize() => mainView?.OnDataSourceChanged();

        public void RefreshDataSource() => mainView?.RefreshData();

        /// <summary>Filters the main view's rows by a SearchControl's text.</summary>
        public void ApplyFindFilter(DevExpress.XtraEditors.SearchInfoBase searchInfo) => (mainView as ColumnView)?.ApplyFindFilter(searchInfo?.SearchText);

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (IsLoading) return;
            if (InvokeRequired) { BeginInvoke(new Action(() => mainView?.RefreshData())); return; }
            mainView?.RefreshData();
        }

        protected virtual void OnDataSourceChanged()
        {
            if (IsLoading) return;
            mainView?.OnDataSourceChanged();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            mainView?.Draw(e.Graphics, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            mainView?.OnMouseDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            mainView?.OnMouseWheel(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            mainView?.OnKeyDown(e);
        }

        protected override bool IsInputKey(Keys keyData) =>
            keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Home || keyData == Keys.End || base.IsInputKey(keyData);
    }
}
