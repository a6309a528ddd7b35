// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar: settings of a marquee (busy) bar.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName => "MarqueeProgressBarControl";
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public bool Stopped { get; set; }
        public int MarqueeWidth { get; set; }

        protected override string GetDisplayTextCore(object editValue) => editValue?.ToString() ?? string.Empty;
        protected override BaseEdit CreateEditorCore() => new MarqueeProgressBarControl();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemMarqueeProgressBar m) { MarqueeAnimationSpeed = m.MarqueeAnimationSpeed; Stopped = m.Stopped; }
        }
    }
}
