// Stand-in for Autodesk.Revit.UI.UIApplication: the session seen from the user interface: the active
// document, opening and activating model files, posting commands and the ViewActivated event.
// The stand-in host creates it with "new UIApplication(application)".
using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class UIApplication : IDisposable
    {
        private readonly UISession session;

        /// <summary>Stand-in only: the host creates it over its session.</summary>
        public UIApplication(Application application)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application));
            session = UISession.Of(application);
            if (session.UIApplication == null) session.UIApplication = this;
            Current = this;
        }

        /// <summary>Stand-in only: the UIApplication last created (ExternalEvent.Raise hands it to its handler).</summary>
        internal static UIApplication Current { get; private set; }

        public Application Application { get; }
        public bool IsValidObject { get { return true; } }

        public UIDocument ActiveUIDocument
        {
            get { var doc = session.ActiveDocument; return doc == null ? null : new UIDocument(doc); }
        }

        public event EventHandler<ViewActivatedEventArgs> ViewActivated
        {
            add { session.ViewActivated += value; }
            remove { session.ViewActivated -= value; }
        }

        public event EventHandler<IdlingEventArgs> Idling
        {
            add { session.Idling += value; }
            remove { session.Idling -= value; }
        }

        /// <summary>The add-in's panels on the tab: the same ribbon UIControlledApplication built at startup.</summary>
        public System.Collections.Generic.List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            return UIControlledApplication.PanelsOn(tabName);
        }

        /// <summary>Stand-in only: the host calls it when it is idle (between commands); it raises Idling once.</summary>
        public void RaiseIdling()
        {
            session.Idling?.Invoke(this, new IdlingEventArgs());
        }

        /// <summary>Opens the model file (or takes it when already open), makes it the active document and raises ViewActivated.</summary>
        public UIDocument OpenAndActivateDocument(string fileName)
        {
            var before = session.ActiveDocument;
            var beforeView = before?.ActiveView;
            var doc = Application.OpenDocumentFile(fileName);
            session.Activate(doc, null, before, beforeView);
            return new UIDocument(doc);
        }

        public bool CanPostCommand(RevitCommandId commandId)
        {
            return commandId != null && commandId.CanPostCommand;
        }

        /// <summary>The host runs a posted command once the current one returns; the stand-in has none of the host's own
        /// commands to run, so it prints the command posted.</summary>
        public void PostCommand(RevitCommandId commandId)
        {
            if (!CanPostCommand(commandId)) throw new Autodesk.Revit.Exceptions.ArgumentException("The command cannot be posted.");
            Console.WriteLine("[PostCommand] " + commandId.Name);
        }

        public void Dispose() { }
    }
}
