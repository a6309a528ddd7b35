// Stand-in internals (not in the host's API): the user-interface state of one session (Application):
// the active document, the views opened per document with their zoom, and the ViewActivated handlers
// shared by the UIApplication and UIControlledApplication objects made on that session.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    internal class UISession
    {
        private static readonly ConditionalWeakTable<Application, UISession> sessions = new ConditionalWeakTable<Application, UISession>();
        private readonly ConditionalWeakTable<Document, List<ElementId>> openViews = new ConditionalWeakTable<Document, List<ElementId>>();
        private readonly Dictionary<Tuple<Document, ElementId>, XYZ[]> zoom = new Dictionary<Tuple<Document, ElementId>, XYZ[]>();
        private Document active;

        private UISession(Application application)
        {
            Application = application;
        }

        public static UISession Of(Application application)
        {
            if (application == null) throw new ArgumentNullException(nameof(application));
            return sessions.GetValue(application, a => new UISession(a));
        }

        public Application Application { get; }
        public UIApplication UIApplication { get; set; }
        public EventHandler<ViewActivatedEventArgs> ViewActivated;
        public EventHandler<IdlingEventArgs> Idling;

        /// <summary>The document last activated while still open, else the last document opened.</summary>
        public Document ActiveDocument
        {
            get
            {
                var docs = Application.Documents.Cast<Document>().Where(d => d.IsValidObject).ToList();
                return active != null && docs.Contains(active) ? active : docs.LastOrDefault();
            }
        }

        /// <summary>Makes the document and view active (the document's active view when view is null), opening the view, and raises ViewActivated.</summary>
        public void Activate(Document document, View view)
        {
            var previousDocument = ActiveDocument;
            Activate(document, view, previousDocument, previousDocument?.ActiveView);
        }

        /// <summary>The same, when the document and view active before are known (a document just opened is already the last one).</summary>
        public void Activate(Document document, View view, Document previousDocument, View previous)
        {
            active = document;
            if (view != null)
            {
                if (view.Document != document) throw new Autodesk.Revit.Exceptions.ArgumentException("The view does not belong to the document.");
                document.ActiveViewId = view.Id;
            }
            var current = document.ActiveView;
            if (current != null && !OpenViews(document).Contains(current.Id)) OpenViews(document).Add(current.Id);
            if (previous == null || current == null || previous.Id != current.Id || previousDocument != document)
                ViewActivated?.Invoke(UIApplication ?? new UIApplication(Application), new ViewActivatedEventArgs(document, previous, current));
        }

        /// <summary>The ids of the views open in the document (the active one at least).</summary>
        public List<ElementId> OpenViews(Document document)
        {
            var list = openViews.GetValue(document, d => new List<ElementId>());
            list.RemoveAll(id => !(document.GetElement(id) is View));
            var activeView = document.ActiveView;
            if (list.Count == 0 && activeView != null) list.Add(activeView.Id);
            return list;
        }

        public XYZ[] GetZoom(Document document, ElementId viewId)
        {
            XYZ[] corners;
            return zoom.TryGetValue(Tuple.Create(document, viewId), out corners) ? corners : null;
        }

        public void SetZoom(Document document, ElementId viewId, XYZ[] corners)
        {
            zoom[Tuple.Create(document, viewId)] = corners;
        }
    }
}
