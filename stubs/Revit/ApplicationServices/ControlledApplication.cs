// Stand-in for Autodesk.Revit.ApplicationServices.ControlledApplication: the session as seen by an
// add-in at startup; its events are those of the Application it wraps.
using System;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private readonly Application application;

        /// <summary>Stand-in only: wraps the session (UIControlledApplication.ControlledApplication hands it out).</summary>
        public ControlledApplication(Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
        }

        public string VersionNumber { get { return application.VersionNumber; } }
        public string VersionName { get { return application.VersionName; } }
        public string VersionBuild { get { return application.VersionBuild; } }
        public string SubVersionNumber { get { return application.SubVersionNumber; } }
        public bool IsValidObject { get { return true; } }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add { application.DocumentOpened += value; } remove { application.DocumentOpened -= value; } }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add { application.DocumentCreated += value; } remove { application.DocumentCreated -= value; } }
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing { add { application.DocumentClosing += value; } remove { application.DocumentClosing -= value; } }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed { add { application.DocumentClosed += value; } remove { application.DocumentClosed -= value; } }
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved { add { application.DocumentSaved += value; } remove { application.DocumentSaved -= value; } }
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged { add { application.DocumentChanged += value; } remove { application.DocumentChanged -= value; } }
    }
}
