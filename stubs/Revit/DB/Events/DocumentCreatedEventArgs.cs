// Stand-in for Autodesk.Revit.DB.Events.DocumentCreatedEventArgs.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentCreatedEventArgs : RevitAPIEventArgs
    {
        internal DocumentCreatedEventArgs(Document document, RevitAPIEventStatus status) { Document = document; Status = status; }

        public Document Document { get; }
        public RevitAPIEventStatus Status { get; }
    }
}
