using System.Collections.Concurrent;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.RenraBex.RenraBex.Core.Utils;



/// <summary>
/// Collects the ids of elements added, deleted or changed in one project, taken from the
/// application-wide DocumentChanged event, and hands them out in batches. The queues are
/// concurrent, so the event handler and the draining caller can run on different threads.
/// </summary>
internal sealed class CacheWriter
  {
    private readonly ILogger Logger = new ProductSelectorLogger(typeof(CacheWriter));

    /// <summary>
    /// 
    /// Liste, die die IDs der neuen Elemente im Dokument enthält. Ausgefüllt wird die Liste in
    /// ModelChanged.
    /// 
    /// </summary>
    private readonly ConcurrentQueue<ElementId> AddedElementIDs = new();

    /// <summary>
    /// 
    /// Diese Liste wird zur Verwaltung von Elemente verwendet, welche im Modell gelöscht werden.
    /// 
    /// </summary>
    private readonly ConcurrentQueue<ElementId> DeletedElementIDs = new();

    /// <summary>
    /// 
    /// Diese Liste wird zur Verwaltung von Elemente verwendet, welche im Modell geändert werden.
    /// 
    /// </summary>
    private readonly ConcurrentQueue<ElementId> ModifiedElementIDs = new();



    #region temporär zur Fehleranalyse
    /// <summary>
    /// 
    /// um Probleme mit Fremdherstellern oder fremden Projekten besser aufnehmen zu können
    /// 
    /// </summary>
    private string? _activeTitle;



    private string? _activePath;



    private Autodesk.Revit.ApplicationServices.Application? _revitApplication;
    #endregion // temporär zur Fehleranalyse



    public void Initialize(UIApplication uiApplication, Document? activeDocument)
    {
      // um Probleme mit Fremdherstellern oder fremden Projekten besser aufnehmen zu können
      this._activeTitle = activeDocument?.Title;
      // An unsaved project has an empty path, so ModelChanged then matches documents by title
      // instead.
      this._activePath  = activeDocument == null ? null : activeDocument.PathName;


      // die Verknüpfung
      this._revitApplication = uiApplication.Application;
      // Each call adds one more subscription. Pair every call with a Shutdown, or each change is
      // queued once per subscription.
      this._revitApplication.DocumentChanged += ModelChanged;

      this.Logger.Debug($"ReverseAPI - Projektprodukt-Liste - SubscribeEvents! Activ document \"{activeDocument?.Title ?? "-"}\", Path: \"{this._activePath}\".");
    }
    // public void Initialize()



    public void Shutdown()
    {
      // Calling this without Initialize, or a second time, only logs a warning. The queues are not
      // cleared in that case.
      if (this._revitApplication == null)
      {
        this.Logger.Warning("ReverseAPI - Projektprodukt-Liste - UnhookEvents! Revit application is null. Cannot unhook events.");
        return;
      }

      // Event-Verknüfung löschen
      this._revitApplication.DocumentChanged -= ModelChanged;

      // Verbindung löschen
      this._revitApplication = null;

      this.Logger.Debug("ReverseAPI - Projektprodukt-Liste - Listener stopped for active document: " + (this._activeTitle ?? "-"));

      #region temporär zur Fehleranalyse
      this._activeTitle = null;
      this._activePath  = null;
      #endregion // temporär zur Fehleranalyse

      #region Alle vorhandenen Einträge löschen
      // Pending ids are discarded, so a later Initialize never hands out ids from the previous
      // project.
      while (this.AddedElementIDs.TryDequeue(out _)) { }
      while (this.DeletedElementIDs.TryDequeue(out _)) { }
      while (this.ModifiedElementIDs.TryDequeue(out _)) { }
      #endregion Alle vorhandenen Einträge löschen

    }
    // public void Shutdown()



    /// <summary>
    /// 
    /// Tritt beim Updaten des Modells auf.
    /// 
    /// </summary>
    private void ModelChanged(object? sender, DocumentChangedEventArgs args)
    {
      // DocumentChanged fires for every open document in the application, not just the one given
      // to Initialize.
      var doc = args.GetDocument();
      if (doc == null)
      {
        this.Logger.Debug("ReverseAPI - Projektprodukt-Liste - There is no active document.");
        return;
      }
      // Documents are matched by path when one was known at Initialize, otherwise by title.
      bool isFile = !string.IsNullOrEmpty(this._activePath);
      bool isActive = isFile ? doc.PathName == this._activePath : doc.Title == this._activeTitle;

      #region Debug-Ausgabe
      // Changes in any other document are dropped here; nothing is queued for them.
      if (!isActive)
      {
        this.Logger.Debug(
          $"ReverseAPI - ModelChanged triggered,wrong document: {(isFile ? "0K" : "Title")} {(isFile ? this._activePath : this._activeTitle)}) ...  {(isFile ? doc.PathName : doc.Title)})");
        return;
      }

      // Gibt die Informationen zu neu hinzugefügten Elementen, gelöschten Elementen und geänderten Elementen zurück; aber hier in dem Fall für das Active
      // Dokment.
      var addedElements = args.GetAddedElementIds();
      var deletedElements = args.GetDeletedElementIds();
      var modifiedElements = args.GetModifiedElementIds();

      // Ids are appended exactly as they arrive, without de-duplication. An element changed in
      // several transactions is queued once per change.
      this.Logger.Debug($"ReverseAPI ** ModelChanged (Doc: {doc.Title}) ** Added: {addedElements.Count}, Deleted: {deletedElements.Count}, Modified: {modifiedElements.Count} | Pfad Project {(isFile ? "0K" : "Title")}");

      // Speichern der wirklich im Projektmanager benötigtem Elemente
      foreach (var element in addedElements) this.AddedElementIDs.Enqueue(element);
      foreach (var element in deletedElements) this.DeletedElementIDs.Enqueue(element);
      foreach (var element in modifiedElements) this.ModifiedElementIDs.Enqueue(element);

      this.Logger.Debug(
        $"ReverseAPI Queues - Added: {addedElements.Count},  " +
        $"Deleted: {deletedElements.Count},  " +
        $"Modified: {modifiedElements.Count} | Changes: {this.AddedElementIDs.Count}," +
        $" {this.DeletedElementIDs.Count}, {this.ModifiedElementIDs.Count}");

      #endregion Debug-Ausgabe

    }
    // private void ModelChanged(object? sender, DocumentChangedEventArgs args)



    public (IReadOnlyList<ElementId> Added, IReadOnlyList<ElementId> Deleted, IReadOnlyList<ElementId> Modified) DrainChangedIds()
    {

      // Kopie der ConcurrentQueues erstellen
      var addedElements = new List<ElementId>();
      // Returns empty lists, never null, when nothing is pending.
      var deletedElements = new List<ElementId>();
      var modifiedElements = new List<ElementId>();

      // The queues are drained one after another. An event arriving meanwhile can land partly in
      // this batch and partly in the next, but no id is lost or returned twice.
      while (this.AddedElementIDs.TryDequeue(out var element)) { addedElements.Add(element); }
      while (this.DeletedElementIDs.TryDequeue(out var element)) { deletedElements.Add(element); }
      while (this.ModifiedElementIDs.TryDequeue(out var element)) { modifiedElements.Add(element); }

      // Debug-Ausgabe
      this.Logger.Debug($"ReverseAPI - Extracted Elements - Added: {addedElements.Count}, Deleted: {deletedElements.Count}, Modified: {modifiedElements.Count}");

      // Kopie der gequeueden Elemente zurückgeben
      return (addedElements, deletedElements, modifiedElements);
    }
    // public (IReadOnlyList<ElementId> Added, IReadOnlyList<ElementId> Deleted, IReadOnlyList<ElementId> Modified) DrainChangedIds()



    public bool HasPendingChanges()
    {
      // True while any queue holds an id. With concurrent events this is only a snapshot and can
      // change right after it returns.
      return !(this.AddedElementIDs.IsEmpty && this.DeletedElementIDs.IsEmpty && this.ModifiedElementIDs.IsEmpty);
    }
  }
