// Stand-in for Autodesk.Revit.UI.Events.ViewActivatedEventArgs: raised when a view becomes the active one.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatedEventArgs : RevitAPIEventArgs
    {
        internal ViewActivatedEventArgs(Document document, View previousActiveView, View currentActiveView)
        {
            Document = document;
            PreviousActiveView = previousActiveView;
            CurrentActiveView = currentActiveView;
        }

        public Document Document { get; }
        public View PreviousActiveView { get; }
        public View CurrentActiveView { get; }
        public RevitAPIEventStatus Status { get { return RevitAPIEventStatus.Succeeded; } }
    }
}
