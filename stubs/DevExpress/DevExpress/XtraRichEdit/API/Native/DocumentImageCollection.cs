// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentImageCollection: the inline pictures of a document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentImageCollection
    {
        private readonly SubDocument owner;

        internal DocumentImageCollection(SubDocument owner) { this.owner = owner; }

        /// <summary>Puts the picture into the table cell of the position, or at the end of the document as a paragraph of its own.</summary>
        public void Insert(DocumentPosition pos, DocumentImageSource imageSource)
        {
            if (pos?.Cell != null) pos.Cell.Images.Add(imageSource.Image);
            else owner.blocks.Add(imageSource.Image);
        }
    }
}
