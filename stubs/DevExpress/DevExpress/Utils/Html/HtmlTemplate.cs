// Stand-in for DevExpress.Utils.Html.HtmlTemplate: HTML markup + CSS styles of a templated element.
namespace DevExpress.Utils.Html
{
    public class HtmlTemplate
    {
        public HtmlTemplate() { }
        public HtmlTemplate(string template, string styles) { Template = template; Styles = styles; }

        public string Template { get; set; } = string.Empty;
        public string Styles { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public bool IsEmpty => string.IsNullOrEmpty(Template);

        public void Assign(HtmlTemplate source)
        {
            if (source == null) { Template = Styles = string.Empty; return; }
            Template = source.Template ?? string.Empty; Styles = source.Styles ?? string.Empty; Name = source.Name;
        }

        public override string ToString() => Template;
    }
}
