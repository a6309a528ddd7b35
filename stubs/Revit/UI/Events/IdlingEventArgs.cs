// Stand-in for Autodesk.Revit.UI.Events.IdlingEventArgs: raised when the host is idle (the stand-in host
// raises it with UIApplication.RaiseIdling()).
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : RevitAPIEventArgs
    {
        internal IdlingEventArgs() { }
    }
}
