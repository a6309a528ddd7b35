// Stand-in for Autodesk.Revit.DB.Document: an in-memory model of elements (levels, views, families,
// family types and family instances...), opened from and saved to a small JSON model file (format
// described in ModelFile.cs) through Application.OpenDocumentFile(path), Save(), SaveAs(path) and
// Close(). It records which elements a transaction added, changed or deleted, so that Transaction.Commit
// can run the updaters registered in UpdaterRegistry. SelectedElementIds is the selection stored in
// the model file (UIDocument.Selection answers with it).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    public class Document : IDisposable
    {
        private static int nextDocumentId = 1;
        private readonly Dictionary<long, Element> elements = new Dictionary<long, Element>();
        private readonly List<Element> order = new List<Element>();
        private long nextElementId = 1000;
        private string title;
        private ProjectInfo projectInfo;

        internal Document(Application application, string pathName)
        {
            Application = application;
            PathName = pathName ?? string.Empty;
            DocumentId = nextDocumentId++;
        }

        public Application Application { get; }
        public string PathName { get; private set; }
        public string Title
        {
            get { return !string.IsNullOrEmpty(title) ? title : string.IsNullOrEmpty(PathName) ? "Project1" : System.IO.Path.GetFileNameWithoutExtension(PathName); }
            internal set { title = value; }
        }
        public bool IsFamilyDocument { get; internal set; }
        public bool IsModified { get; internal set; }
        public bool IsReadOnly { get; internal set; }
        public bool IsReadOnlyFile { get; internal set; }
        public bool IsWorkshared { get { return false; } }
        public bool IsValidObject { get; private set; } = true;
        public bool IsModifiable { get { return OpenTransaction != null; } }
        internal int DocumentId { get; }

        /// <summary>Stand-in only (not in the host's API): the element ids selected in the model file; UIDocument.Selection reads and writes it.</summary>
        public IList<ElementId> SelectedElementIds { get; set; } = new List<ElementId>();

        private Units units = new Units(UnitSystem.Metric);

        public DisplayUnit DisplayUnitSystem { get { return units.UnitSystem == UnitSystem.Metric ? DisplayUnit.METRIC : DisplayUnit.IMPERIAL; } }
        public Units GetUnits() { return new Units(units); }
        public void SetUnits(Units newUnits) { units = new Units(newUnits); IsModified = true; }

        internal ElementId ActiveViewId { get; set; } = ElementId.InvalidElementId;

        public View ActiveView
        {
            get { return GetElement(ActiveViewId) as View ?? order.OfType<View>().FirstOrDefault(v => !v.IsTemplate); }
        }

        private ProjectLocation activeProjectLocation;
        // The project's one site; it places the internal origin at shared (0,0,0) until moved.
        public ProjectLocation ActiveProjectLocation { get { return activeProjectLocation ?? (activeProjectLocation = new ProjectLocation()); } }

        public ProjectInfo ProjectInformation
        {
            get
            {
                if (projectInfo == null || projectInfo.deleted)
                {
                    projectInfo = order.OfType<ProjectInfo>().FirstOrDefault();
                    if (projectInfo == null) { projectInfo = new ProjectInfo(); AddElementQuietly(projectInfo); }
                }
                return projectInfo;
            }
        }

        private DocumentPreviewSettings previewSettings;

        public DocumentPreviewSettings GetDocumentPreviewSettings() { return previewSettings ?? (previewSettings = new DocumentPreviewSettings(this)); }

        /// <summary>Draws the view(s) of the model into image files.</summary>
        public void ExportImage(ImageExportOptions options) { ImageExporter.Export(this, options); }

        public ModelPath GetWorksharingCentralModelPath() { return new ModelPath(string.Empty); }

        public void EraseSchemaAndAllEntities(Autodesk.Revit.DB.ExtensibleStorage.Schema schema)
        {
            if (schema == null) throw new ArgumentNullException(nameof(schema));
            foreach (var e in order) if (e.entities.Remove(schema.GUID)) NoteModified(e, false);
        }

        public Settings Settings { get; } = new Settings();

        public BindingMap ParameterBindings { get; } = new BindingMap();

        private FamilyManager familyManager;

        /// <summary>The parameters and types of a family document (null in a project).</summary>
        public FamilyManager FamilyManager
        {
            get { return IsFamilyDocument ? (familyManager ?? (familyManager = new FamilyManager(this))) : null; }
        }

        /// <summary>The family a family document defines (null in a project).</summary>
        public Family OwnerFamily
        {
            get
            {
                if (!IsFamilyDocument) return null;
                var owner = order.OfType<Family>().FirstOrDefault(f => f.IsOwnerFamily);
                if (owner == null)
                {
                    owner = new Family { IsOwnerFamily = true };
                    owner.Name = Title;
                    AddElementQuietly(owner);
                }
                return owner;
            }
        }

        public Autodesk.Revit.Creation.Document Create { get { return new Autodesk.Revit.Creation.Document(this); } }
        public Autodesk.Revit.Creation.FamilyItemFactory FamilyCreate { get { return new Autodesk.Revit.Creation.FamilyItemFactory(this); } }

        /// <summary>Opens a family of this project as a new family document.</summary>
        public Document EditFamily(Family loadedFamily)
        {
            if (loadedFamily == null || loadedFamily.Document != this) throw new Autodesk.Revit.Exceptions.ArgumentException("The family is not in this document.");
            if (IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("EditFamily cannot be called while a transaction is open.");
            var doc = FamilyTransfer.Edit(this, loadedFamily);
            Application?.AddDocument(doc);
            return doc;
        }

        /// <summary>Loads a family file (a JSON model file with "isFamilyDocument": true); the family is named after the file.</summary>
        public bool LoadFamily(string filename) { Family family; return LoadFamily(filename, null, out family); }

        public bool LoadFamily(string filename, out Family family) { return LoadFamily(filename, null, out family); }

        public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
        {
            family = null;
            if (!IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("LoadFamily needs an open transaction.");
            if (string.IsNullOrEmpty(filename) || !System.IO.File.Exists(filename)) return false;
            var familyDoc = new Document(Application, filename);
            ModelFile.Read(familyDoc, filename);
            familyDoc.IsFamilyDocument = true;
            return FamilyTransfer.Load(this, familyDoc, System.IO.Path.GetFileNameWithoutExtension(filename), familyLoadOptions, out family);
        }

        /// <summary>Loads a family file (as LoadFamily) and gives its type named name; false when the family was not (re)loaded or has no such type.</summary>
        public bool LoadFamilySymbol(string filename, string name, IFamilyLoadOptions familyLoadOptions, out FamilySymbol symbol)
        {
            symbol = null;
            Family family;
            bool loaded = LoadFamily(filename, familyLoadOptions, out family);
            if (family == null) return false;
            symbol = AllElements.OfType<FamilySymbol>().FirstOrDefault(s => s.FamilyId == family.Id && s.Name == name);
            return loaded && symbol != null;
        }

        /// <summary>Loads this family document into a project (or another family).</summary>
        public Family LoadFamily(Document targetDocument) { return LoadFamily(targetDocument, null); }

        public Family LoadFamily(Document targetDocument, IFamilyLoadOptions familyLoadOptions)
        {
            if (!IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Only a family document can be loaded into another document.");
            if (targetDocument.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The target document has an open transaction.");
            Family family = null;
            using (var t = new Transaction(targetDocument, "Load Family"))
            {
                t.Start();
                bool loaded = FamilyTransfer.Load(targetDocument, this, OwnerFamily.Name, familyLoadOptions ?? new OverwriteFamilyLoadOptions(), out family);
                t.Commit();
                if (!loaded) family = targetDocument.AllElements.OfType<Family>().FirstOrDefault(f => f.Name == OwnerFamily.Name);
            }
            return family;
        }

        // Loading an edited family back always replaces the loaded one, as the host does.
        private sealed class OverwriteFamilyLoadOptions : IFamilyLoadOptions
        {
            public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues) { overwriteParameterValues = true; return true; }
            public bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameterValues) { source = FamilySource.Family; overwriteParameterValues = true; return true; }
        }

        internal IEnumerable<Element> AllElements { get { return order; } }

        public Element GetElement(ElementId id)
        {
            Element e;
            return id != null && elements.TryGetValue(id.Value, out e) ? e : null;
        }

        public Element GetElement(string uniqueId)
        {
            return uniqueId == null ? null : order.FirstOrDefault(e => e.UniqueId == uniqueId);
        }

        public ICollection<ElementId> Delete(ElementId elementId)
        {
            return Delete(new List<ElementId> { elementId });
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            var result = new List<ElementId>();
            foreach (var id in elementIds.ToList())
            {
                var e = GetElement(id);
                if (e == null) continue;
                // Deleting a family deletes its types, deleting a type deletes its instances.
                var dependents = order.Where(x => (x is FamilySymbol s && s.FamilyId == id) || (x is FamilyInstance fi && fi.SymbolId == id)).Select(x => x.Id).ToList();
                if (dependents.Count > 0) result.AddRange(Delete(dependents));
                RemoveElement(e);
                result.Add(id);
            }
            return result;
        }

        public void Regenerate() { }

        public bool Save() { return Save(null); }

        public bool Save(SaveOptions options)
        {
            if (string.IsNullOrEmpty(PathName)) throw new InvalidOperationException("The document has never been saved; use SaveAs.");
            if (IsReadOnly) throw new InvalidOperationException("The document is read-only.");
            ModelFile.Write(this, PathName);
            IsModified = false;
            Application?.RaiseDocumentSaved(this);
            return true;
        }

        public void SaveAs(string filepath) { SaveAs(filepath, null); }

        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (string.IsNullOrEmpty(filepath)) throw new ArgumentException("The path is empty.", nameof(filepath));
            if (System.IO.File.Exists(filepath) && (options == null || !options.OverwriteExistingFile) && !string.Equals(System.IO.Path.GetFullPath(filepath), System.IO.Path.GetFullPath(PathName.Length == 0 ? filepath + "~" : PathName), StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The file already exists: " + filepath);
            ModelFile.Write(this, filepath);
            PathName = filepath;
            title = null;
            IsModified = false;
            Application?.RaiseDocumentSaved(this);
        }

        public bool Close() { return Close(true); }

        public bool Close(bool saveModified)
        {
            if (!IsValidObject) return false;
            if (saveModified && IsModified && !string.IsNullOrEmpty(PathName)) Save();
            IsValidObject = false;
            Application?.CloseDocument(this);
            return true;
        }

        public void Dispose() { }

        #region element store used by the rest of the stand-in

        internal long NewElementId() { return nextElementId++; }

        internal long NextElementId { get { return nextElementId; } set { nextElementId = Math.Max(nextElementId, value); } }

        // Adds an element (giving it an id when it has none) and records the addition.
        internal T AddElement<T>(T element) where T : Element
        {
            AddElementQuietly(element);
            IsModified = true;
            Journal?.Added(element);
            return element;
        }

        // Adds an element without recording a change (used when a model file is read).
        internal void AddElementQuietly(Element element)
        {
            if (element.Id == null || element.Id == ElementId.InvalidElementId || elements.ContainsKey(element.Id.Value))
                element.Id = new ElementId(NewElementId());
            else if (element.Id.Value >= nextElementId)
                nextElementId = element.Id.Value + 1;
            element.Document = this;
            element.deleted = false;
            // Host-style unique id: a GUID and the element id in hex.
            if (string.IsNullOrEmpty(element.UniqueId)) element.UniqueId = Guid.NewGuid().ToString() + "-" + element.Id.Value.ToString("x8");
            elements[element.Id.Value] = element;
            order.Add(element);
        }

        internal void RemoveElement(Element element)
        {
            elements.Remove(element.Id.Value);
            order.Remove(element);
            element.deleted = true;
            SelectedElementIds.Remove(element.Id);
            IsModified = true;
            Journal?.Deleted(element);
        }

        internal void NoteModified(Element element, bool geometry)
        {
            if (element.deleted || !elements.ContainsKey(element.Id.Value)) return;
            IsModified = true;
            Journal?.Modified(element, geometry);
        }

        // The outermost started transaction and the record of its changes (sub-transactions and nested
        // transactions write into the same record).
        internal Transaction OpenTransaction { get; set; }
        internal TransactionJournal Journal { get { return OpenTransaction?.Journal; } }

        #endregion
    }
}
