namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        void OnLookUpPopupSelectionChanged(object sender, DevExpress.XtraEditors.Controls.PopupSelectionChangedEventArgs e)
        {
            var edit = sender as DevExpress.XtraEditors.LookUpEdit;
            if (edit != null)
            {
                var treeList = this.bbi;
                var node = treeList.FocusedNode;
                if (node != null && !(bool)node.GetValue(Resources.Key_0_187))
                {
                    this.bef(node);
                    treeList.RefreshNode(node);
                }
            }
        }

        void OnUpdateListRequested(object sender, System.EventArgs e)
        {
            this.bct(false);
        }

        void OnUpdateListItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.bct(true);
        }

        void OnCustomColumnDisplayText(object sender, DevExpress.XtraTreeList.CustomColumnDisplayTextEventArgs e)
        {
        }

        void OnBestFitRequested(object sender, System.EventArgs e)
        {
            this.bbi.PostEditor();
            this.bbi.BestFitColumns();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.azt != null)
            {
                this.azt.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
