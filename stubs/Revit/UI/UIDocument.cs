// Stand-in for Autodesk.Revit.UI.UIDocument: a document seen from the user interface: its selection (the one
// saved in the model file), its active view and its open views.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument : IDisposable
    {
        private readonly UISession session;

        public UIDocument(Document document)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
            session = UISession.Of(document.Application);
        }

        public Document Document { get; }
        public bool IsValidObject { get { return Document.IsValidObject; } }

        public UIApplication Application
        {
            get { return session.UIApplication ?? new UIApplication(Document.Application); }
        }

        public Autodesk.Revit.UI.Selection.Selection Selection
        {
            get { return new Autodesk.Revit.UI.Selection.Selection(Document); }
        }

        /// <summary>Setting it opens the view, makes it active and raises ViewActivated.</summary>
        public View ActiveView
        {
            get { return Document.ActiveView; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                session.Activate(Document, value);
            }
        }

        public IList<UIView> GetOpenUIViews()
        {
            return session.OpenViews(Document).Select(id => new UIView(Document, id)).ToList();
        }

        /// <summary>The host switches views once the command returns; the stand-in switches at once.</summary>
        public void RequestViewChange(View view)
        {
            ActiveView = view;
        }

        /// <summary>Nothing is drawn in the stand-in: the view shows the model's current state already.</summary>
        public void RefreshActiveView() { }

        /// <summary>Saves the document to its file and closes it; false when it has no file yet (the user would be asked
        /// where to save it). Another open document then becomes the active one.</summary>
        public bool SaveAndClose()
        {
            if (!Document.IsValidObject || string.IsNullOrEmpty(Document.PathName)) return false;
            bool wasActive = session.ActiveDocument == Document;
            if (Document.IsModified) Document.Save();
            Document.Close(false);
            var next = session.ActiveDocument;
            if (wasActive && next != null) session.Activate(next, null, null, null);
            return true;
        }

        /// <summary>The user places instances of the symbol by clicking in the view until pressing Escape, which ends the
        /// prompt with OperationCanceledException. The stand-in has no user clicking: the prompt ends at once, nothing placed.</summary>
        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            if (familySymbol == null || familySymbol.Document != Document) throw new Autodesk.Revit.Exceptions.ArgumentException("The family symbol does not belong to this document.");
            throw new Autodesk.Revit.Exceptions.OperationCanceledException("The placement was ended without placing an instance.");
        }

        public void Dispose() { }
    }
}
