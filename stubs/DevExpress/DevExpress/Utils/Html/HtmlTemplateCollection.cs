// Stand-in for DevExpress.Utils.Html.HtmlTemplateCollection: named HTML templates.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Utils.Html
{
    public class HtmlTemplateCollection : Collection<HtmlTemplate>, IComponent
    {
        public HtmlTemplateCollection() { }
        public HtmlTemplateCollection(IContainer container) { container?.Add(this); }

        public HtmlTemplate this[string name] => this.FirstOrDefault(t => t.Name == name);
        public void AddRange(HtmlTemplate[] templates) { foreach (var t in templates) Add(t); }

        public ISite Site { get; set; }
        public event System.EventHandler Disposed;
        public void Dispose() => Disposed?.Invoke(this, System.EventArgs.Empty);
    }
}
