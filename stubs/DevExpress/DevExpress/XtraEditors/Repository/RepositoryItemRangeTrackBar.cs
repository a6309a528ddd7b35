// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemRangeTrackBar: the scale of a RangeTrackBarControl.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRangeTrackBar : RepositoryItem
    {
        private int minimum, maximum = 10;

        public override string EditorTypeName => "RangeTrackBarControl";
        public int Minimum { get => minimum; set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public int TickFrequency { get; set; } = 1;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public bool ShowLabels { get; set; }

        protected override BaseEdit CreateEditorCore() => new RangeTrackBarControl();
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemRangeTrackBar r) { minimum = r.minimum; maximum = r.maximum; TickFrequency = r.TickFrequency; }
        }
    }
}
