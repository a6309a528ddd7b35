// Stand-in for Autodesk.Revit.DB.Events.DocumentSavedEventArgs.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentSavedEventArgs : RevitAPIEventArgs
    {
        internal DocumentSavedEventArgs(Document document, RevitAPIEventStatus status) { Document = document; Status = status; }

        public Document Document { get; }
        public RevitAPIEventStatus Status { get; }
    }
}
