// Stand-in for Autodesk.Revit.UI.ExternalEvent: Raise runs the handler's Execute at once with the current
// UIApplication (the last one the stand-in host created), since there is no host idle loop to wait for.
using System;

namespace Autodesk.Revit.UI
{
    public class ExternalEvent : IDisposable
    {
        private readonly IExternalEventHandler handler;
        private bool disposed;

        private ExternalEvent(IExternalEventHandler handler)
        {
            this.handler = handler ?? throw new ArgumentNullException(nameof(handler));
        }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            return new ExternalEvent(handler);
        }

        public ExternalEventRequest Raise()
        {
            if (disposed) return ExternalEventRequest.Denied;
            handler.Execute(UIApplication.Current);
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { disposed = true; }
    }
}
