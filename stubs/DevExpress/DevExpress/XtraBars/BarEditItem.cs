// Stand-in for DevExpress.XtraBars.BarEditItem: a ribbon/bar item that hosts an editor and keeps its EditValue.
using System;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        private object editValue;

        public DevExpress.XtraEditors.Repository.RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = -1;
        public int EditHeight { get; set; } = -1;
        public DevExpress.Utils.HorzAlignment CaptionAlignment { get; set; } = DevExpress.Utils.HorzAlignment.Default;

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                OnItemChanged();
            }
        }

        public event EventHandler EditValueChanged;
    }
}
