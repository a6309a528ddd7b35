// Stand-in for DevExpress.XtraRichEdit.API.Native.Field: a field of a document part: its code and its result, spans of the part's text.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class Field
    {
        private readonly SubDocument owner;
        internal int codeStart, codeLength, resultLength;

        internal Field(SubDocument owner, int codeStart, int codeLength, int resultLength)
        {
            this.owner = owner; this.codeStart = codeStart; this.codeLength = codeLength; this.resultLength = resultLength;
        }

        public DocumentRange CodeRange => new DocumentRange(owner, codeStart, codeLength);
        public DocumentRange ResultRange => new DocumentRange(owner, codeStart + codeLength, resultLength);
        internal string Result => owner.GetText(ResultRange);

        /// <summary>There is no field calculator here: the result stays as it is (as set through Replace).</summary>
        public void Update() { }
    }
}
