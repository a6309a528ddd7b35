// Stand-in for DevExpress.Utils.Menu.DXMenuItem: one entry of a DevExpress context menu; clicking it raises Click.
using System;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }

        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }

        public event EventHandler Click;

        /// <summary>Raises Click as a user's click on the item does.</summary>
        public void GenerateClickEvent() { if (Enabled) Click?.Invoke(this, EventArgs.Empty); }
    }
}
