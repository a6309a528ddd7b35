// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemBaseProgressBar: shared progress bar settings.
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        private bool showTitle;

        public override string EditorTypeName => "BaseProgressBar";
        public bool ShowTitle { get => showTitle; set { showTitle = value; OnPropertiesChanged(); } }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public DevExpress.XtraEditors.Controls.ProgressViewStyle ProgressViewStyle { get; set; }
        public System.Windows.Forms.Orientation ProgressKind { get; set; }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemBaseProgressBar p) { showTitle = p.showTitle; StartColor = p.StartColor; EndColor = p.EndColor; }
        }
    }
}
