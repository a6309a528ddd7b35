// Stand-in for DevExpress.XtraRichEdit.API.Native.Section: a section of a document: its page settings, headers and footers.
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class Section
    {
        internal readonly Dictionary<HeaderFooterType, SubDocument> headers = new Dictionary<HeaderFooterType, SubDocument>();
        internal readonly Dictionary<HeaderFooterType, SubDocument> footers = new Dictionary<HeaderFooterType, SubDocument>();

        internal Section() { }

        public SectionPage Page { get; } = new SectionPage();

        public bool HasHeader(HeaderFooterType type) => headers.ContainsKey(type);
        public bool HasFooter(HeaderFooterType type) => footers.ContainsKey(type);

        /// <summary>The primary header, made empty if the section has none.</summary>
        public SubDocument BeginUpdateHeader() => Get(headers, HeaderFooterType.Primary);
        public void EndUpdateHeader(SubDocument document) { }
        public SubDocument BeginUpdateFooter() => Get(footers, HeaderFooterType.Primary);
        public void EndUpdateFooter(SubDocument document) { }

        private static SubDocument Get(Dictionary<HeaderFooterType, SubDocument> parts, HeaderFooterType type)
        {
            if (!parts.TryGetValue(type, out var part)) parts[type] = part = new SubDocument();
            return part;
        }
    }
}
