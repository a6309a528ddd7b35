// Stand-in for DevExpress.XtraVerticalGrid.PropertyDescriptionControl: shows the name and description of the property
// selected in its PropertyGrid. (Created by dxa: no helper owns XtraVerticalGrid.)
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyDescriptionControl : Control
    {
        private readonly Label title = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
        private readonly Label description = new Label { Dock = DockStyle.Fill, AutoSize = false };
        private PropertyGridControl grid;

        public PropertyDescriptionControl()
        {
            title.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(description);
            Controls.Add(title);
            Height = 60;
        }

        public PropertyGridControl PropertyGrid
        {
            get => grid;
            set
            {
                if (grid != null) grid.SelectedGridItemChanged -= OnSelectedItemChanged;
                grid = value;
                if (grid != null) grid.SelectedGridItemChanged += OnSelectedItemChanged;
                Show(grid?.SelectedGridItem);
            }
        }

        private bool autoHeight;

        /// <summary>When true, the height follows the shown description.</summary>
        public bool AutoHeight { get => autoHeight; set { autoHeight = value; FitHeight(); } }

        private void FitHeight()
        {
            if (!autoHeight) return;
            var size = TextRenderer.MeasureText(description.Text, description.Font, new Size(System.Math.Max(1, Width), int.MaxValue), TextFormatFlags.WordBreak);
            Height = title.Height + size.Height + 6;
        }

        protected override void OnResize(System.EventArgs e) { base.OnResize(e); FitHeight(); }

        private void OnSelectedItemChanged(object sender, SelectedGridItemChangedEventArgs e) => Show(e.NewSelection);

        private void Show(GridItem item)
        {
            title.Text = item?.Label ?? string.Empty;
            description.Text = item?.PropertyDescriptor?.Description ?? string.Empty;
            FitHeight();
        }
    }
}
