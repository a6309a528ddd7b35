// Stand-in for DevExpress.XtraRichEdit.API.Native.SectionCollection: the sections of a document (at least one).
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class SectionCollection : IEnumerable<Section>
    {
        internal readonly List<Section> sections = new List<Section> { new Section() };

        internal SectionCollection() { }

        public Section this[int index] => sections[index];
        public IEnumerator<Section> GetEnumerator() => sections.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
