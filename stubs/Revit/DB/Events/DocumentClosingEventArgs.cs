// Stand-in for Autodesk.Revit.DB.Events.DocumentClosingEventArgs.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : RevitAPIEventArgs
    {
        internal DocumentClosingEventArgs(Document document) { Document = document; }

        public Document Document { get; }
        public int DocumentId { get { return Document.DocumentId; } }
        public bool IsCancelled() { return Cancelled; }
        public void Cancel() { Cancelled = true; }
        internal bool Cancelled { get; private set; }
    }
}
