// Stand-in for Autodesk.Revit.ApplicationServices.Application: the session. It opens documents from
// JSON model files (see Autodesk.Revit.DB.ModelFile), creates empty ones, keeps the open documents
// and raises the document events. The stand-in host creates it with "new Application()".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application : IDisposable
    {
        private readonly List<Document> documents = new List<Document>();

        /// <summary>Stand-in only: the host creates the session itself.</summary>
        public Application() : this("2024") { }

        /// <summary>Stand-in only: a session reporting the given version number (e.g. "2024").</summary>
        public Application(string versionNumber)
        {
            VersionNumber = versionNumber ?? "2024";
        }

        public string VersionNumber { get; }
        public string VersionName { get { return "Autodesk Revit " + VersionNumber; } }
        public string VersionBuild { get { return VersionNumber + "0000_0000(x64)"; } }
        public string SubVersionNumber { get { return VersionNumber + ".0"; } }
        public string Username { get; set; } = Environment.UserName;
        public bool IsValidObject { get { return true; } }

        /// <summary>The shared parameter file (tab-separated text, as in the host).</summary>
        public string SharedParametersFilename { get; set; } = string.Empty;

        /// <summary>Reads the shared parameter file; null when none is set or it does not exist.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename)) return null;
            return new DefinitionFile(SharedParametersFilename);
        }

        public double ShortCurveTolerance { get { return 1.0 / 384.0; } }
        public Autodesk.Revit.Creation.Application Create { get; } = new Autodesk.Revit.Creation.Application();

        public DocumentSet Documents
        {
            get { var set = new DocumentSet(); foreach (var d in documents) set.Insert(d); return set; }
        }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved;
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        /// <summary>Opens a JSON model file (a project or a family) into a new document.</summary>
        public Document OpenDocumentFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) throw new Autodesk.Revit.Exceptions.ArgumentException("The file name is empty.");
            string full = Path.GetFullPath(fileName);
            var open = documents.FirstOrDefault(d => string.Equals(d.PathName, full, StringComparison.OrdinalIgnoreCase));
            if (open != null) return open;
            if (!File.Exists(full)) throw new FileNotFoundException("The model file does not exist.", full);
            var doc = new Document(this, full);
            ModelFile.Read(doc, full);
            doc.IsReadOnlyFile = (File.GetAttributes(full) & FileAttributes.ReadOnly) != 0;
            doc.IsModified = false;
            documents.Add(doc);
            DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(doc, RevitAPIEventStatus.Succeeded));
            return doc;
        }

        /// <summary>Creates an empty, unsaved project document (the template is read as a model file when it exists).</summary>
        public Document NewProjectDocument(string templateFileName)
        {
            return NewDocument(templateFileName, false);
        }

        /// <summary>Creates an empty, unsaved family document (the template is read as a model file when it exists).</summary>
        public Document NewFamilyDocument(string templateFileName)
        {
            return NewDocument(templateFileName, true);
        }

        private Document NewDocument(string templateFileName, bool family)
        {
            var doc = new Document(this, null);
            if (!string.IsNullOrEmpty(templateFileName) && File.Exists(templateFileName)) ModelFile.Read(doc, templateFileName);
            doc.IsFamilyDocument = family || doc.IsFamilyDocument;
            doc.Title = null;
            doc.IsModified = false;
            documents.Add(doc);
            DocumentCreated?.Invoke(this, new DocumentCreatedEventArgs(doc, RevitAPIEventStatus.Succeeded));
            return doc;
        }

        internal void AddDocument(Document document)
        {
            documents.Add(document);
        }

        internal void CloseDocument(Document document)
        {
            DocumentClosing?.Invoke(this, new DocumentClosingEventArgs(document));
            documents.Remove(document);
            DocumentClosed?.Invoke(this, new DocumentClosedEventArgs(document.DocumentId, RevitAPIEventStatus.Succeeded));
        }

        internal void RaiseDocumentSaved(Document document)
        {
            DocumentSaved?.Invoke(this, new DocumentSavedEventArgs(document, RevitAPIEventStatus.Succeeded));
        }

        internal void RaiseDocumentChanged(DocumentChangedEventArgs args)
        {
            DocumentChanged?.Invoke(this, args);
        }

        public void Dispose() { }
    }
}
