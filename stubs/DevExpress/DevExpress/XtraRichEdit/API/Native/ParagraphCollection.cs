// Stand-in for DevExpress.XtraRichEdit.API.Native.ParagraphCollection: the paragraphs of a document part.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class ParagraphCollection
    {
        private readonly SubDocument owner;

        internal ParagraphCollection(SubDocument owner) { this.owner = owner; }

        /// <summary>Adds an empty paragraph at the end of the part (after its last table).</summary>
        public void Append() { owner.blocks.Add(string.Empty); }
    }
}
