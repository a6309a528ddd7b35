// Stand-in for Autodesk.Revit.DB.Events.DocumentOpenedEventArgs.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : RevitAPIEventArgs
    {
        internal DocumentOpenedEventArgs(Document document, RevitAPIEventStatus status) { Document = document; Status = status; }

        public Document Document { get; }
        public RevitAPIEventStatus Status { get; }
    }
}
