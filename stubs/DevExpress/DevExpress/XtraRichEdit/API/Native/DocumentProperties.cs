// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentProperties: the document's built-in properties (saved in the package's core properties).
using System;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentProperties
    {
        internal DocumentProperties() { }

        public DateTime Created { get; set; }
    }
}
