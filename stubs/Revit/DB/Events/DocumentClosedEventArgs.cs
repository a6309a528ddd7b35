// Stand-in for Autodesk.Revit.DB.Events.DocumentClosedEventArgs: the closed document is gone, only its id remains.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosedEventArgs : RevitAPIEventArgs
    {
        internal DocumentClosedEventArgs(int documentId, RevitAPIEventStatus status) { DocumentId = documentId; Status = status; }

        public int DocumentId { get; }
        public RevitAPIEventStatus Status { get; }
    }
}
