// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemProgressBar: range/step of a ProgressBarControl; title is the percentage.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        private int minimum, maximum = 100, step = 10;

        public override string EditorTypeName => "ProgressBarControl";
        public int Minimum { get => minimum; set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get => step; set { step = value; OnPropertiesChanged(); } }
        public bool PercentView { get; set; } = true;

        public int Clamp(int value) => Math.Max(minimum, Math.Min(Math.Max(minimum, maximum), value));

        protected override string GetDisplayTextCore(object editValue)
        {
            int pos;
            try { pos = Clamp(Convert.ToInt32(editValue)); } catch (FormatException) { return string.Empty; } catch (InvalidCastException) { return string.Empty; }
            if (!PercentView) return pos.ToString();
            int range = maximum - minimum;
            return range <= 0 ? "0%" : ((pos - minimum) * 100 / range) + "%";
        }

        protected override BaseEdit CreateEditorCore() => new ProgressBarControl();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemProgressBar p) { minimum = p.minimum; maximum = p.maximum; step = p.step; PercentView = p.PercentView; }
        }
    }
}
