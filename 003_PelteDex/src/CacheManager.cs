using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

/// <summary>
/// Tracks Revit model changes (DocumentChanged events) of a single document.
/// </summary>
internal sealed class CacheManager
{
	private readonly ILogger _logger = new ProductSelectorLogger(typeof(CacheManager));

	private readonly ConcurrentQueue<ElementId> _addedIds = new ConcurrentQueue<ElementId>();

	private readonly ConcurrentQueue<ElementId> _deletedIds = new ConcurrentQueue<ElementId>();

	private readonly ConcurrentQueue<ElementId> _modifiedIds = new ConcurrentQueue<ElementId>();

	private string _documentTitle;

	private string _documentPath;

	private Autodesk.Revit.DB.Document _document;

	private Autodesk.Revit.ApplicationServices.Application _application;

	public CacheManager()
	{
	}

	/// <summary>
	/// Subscribes to the application's DocumentChanged event.
	/// Only changes within the specified document are tracked.
	/// </summary>
	public void Attach(UIApplication uiApplication, Autodesk.Revit.DB.Document document)
	{
		// With a null document, the title and path stay null, and the filter then compares
		// incoming documents against a null title.
		_documentTitle = document?.Title;
		_document = document;
		_documentPath = ((document != null) ? document.PathName : null);
		_application = uiApplication.Application;
		// DocumentChanged fires for every open document in the application, so OnDocumentChanged
		// must filter out changes from other models.
		_application.DocumentChanged += OnDocumentChanged;
		_logger.Debug(StringLookup.Get(996041045) + (((document != null) ? document.Title : null) ?? StringLookup.Get(996079409)) + StringLookup.Get(996040963) + _documentPath + StringLookup.Get(996062697));
	}

	/// <summary>
	/// Unsubscribes from DocumentChanged and cleans up.
	/// </summary>
	public void Detach()
	{
		Autodesk.Revit.ApplicationServices.Application application = _application;
		if (application == null)
		{
			_logger.Warning(StringLookup.Get(996040979));
			return;
		}
		// A newly built delegate for the same target and method still removes the handler that
		// Attach subscribed.
		application.DocumentChanged -= new EventHandler<DocumentChangedEventArgs>(OnDocumentChanged);
		_application = null;
		_logger.Debug(StringLookup.Get(996042362) + (_documentTitle ?? StringLookup.Get(996079409)));
		_documentTitle = null;
		_documentPath = null;
		_document = null;
		// Changes that were never drained are discarded, so a later Attach starts with empty
		// queues.
		while (_addedIds.TryDequeue(out _))
		{
		}
		while (_deletedIds.TryDequeue(out _))
		{
		}
		while (_modifiedIds.TryDequeue(out _))
		{
		}
	}

	/// <summary>
	/// Handles the DocumentChanged event from Revit, capturing added,
	/// modified, and deleted element IDs for the tracked document.
	/// </summary>
	private void OnDocumentChanged(object? sender, DocumentChangedEventArgs e)
	{
		Autodesk.Revit.DB.Document document = e.GetDocument();
		if (document == null)
		{
			_logger.Debug(StringLookup.Get(996042290));
			return;
		}
		// The attached document instance identifies the document, so a later save or rename still
		// matches. Without one, the path is compared when known; an unsaved document has an empty
		// PathName, so the title is compared instead.
		bool hasDocumentPath = !string.IsNullOrEmpty(_documentPath);
		if ((_document != null) ? !document.Equals(_document) : (hasDocumentPath ? (document.PathName != _documentPath) : (document.Title != _documentTitle)))
		{
			string keyName = hasDocumentPath ? StringLookup.Get(996041874) : StringLookup.Get(996041870);
			_logger.Debug(StringLookup.Get(996042582) + StringLookup.Get(996041983) + keyName
				+ StringLookup.Get(996041891) + (hasDocumentPath ? _documentPath : _documentTitle) + StringLookup.Get(996074209)
				+ StringLookup.Get(996041916) + (hasDocumentPath ? document.PathName : document.Title) + StringLookup.Get(996074209));
			return;
		}
		ICollection<ElementId> addedIds = e.GetAddedElementIds();
		ICollection<ElementId> deletedIds = e.GetDeletedElementIds();
		ICollection<ElementId> modifiedIds = e.GetModifiedElementIds();
		_logger.Debug(StringLookup.Get(996041801) + document.Title + StringLookup.Get(996074209)
			+ StringLookup.Get(996041757) + addedIds.Count + StringLookup.Get(996041766) + deletedIds.Count
			+ StringLookup.Get(996041782) + modifiedIds.Count + StringLookup.Get(996042176)
			+ StringLookup.Get(996042192) + (hasDocumentPath ? StringLookup.Get(996041874) : StringLookup.Get(996041870)));
		// IDs are queued as reported, with no de-duplication. One element can appear several times
		// across events, or in more than one queue.
		foreach (ElementId addedId in addedIds)
		{
			_addedIds.Enqueue(addedId);
		}
		foreach (ElementId deletedId in deletedIds)
		{
			_deletedIds.Enqueue(deletedId);
		}
		foreach (ElementId modifiedId in modifiedIds)
		{
			_modifiedIds.Enqueue(modifiedId);
		}
		_logger.Debug(StringLookup.Get(996042217) + addedIds.Count + StringLookup.Get(996042134) + deletedIds.Count
			+ StringLookup.Get(996042150) + modifiedIds.Count + StringLookup.Get(996042172)
			+ StringLookup.Get(996042063) + _addedIds.Count + StringLookup.Get(996042083) + _deletedIds.Count
			+ StringLookup.Get(996042098) + _modifiedIds.Count);
	}

	/// <summary>
	/// Drains the change queues and returns the collected element IDs.
	/// </summary>
	/// <returns>
	/// A tuple of (added, deleted, modified) element ID lists.
	/// Queues are cleared after this call.
	/// </returns>
	public (IReadOnlyList<ElementId> Added, IReadOnlyList<ElementId> Deleted, IReadOnlyList<ElementId> Modified) DrainChanges()
	{
		List<ElementId> added = new List<ElementId>();
		List<ElementId> deleted = new List<ElementId>();
		List<ElementId> modified = new List<ElementId>();
		// Each queue is drained separately while events may still arrive. An ID enqueued during
		// the drain can land in this result or the next one, so the three lists are not a single
		// snapshot.
		while (_addedIds.TryDequeue(out var addedId))
		{
			added.Add(addedId);
		}
		while (_deletedIds.TryDequeue(out var deletedId))
		{
			deleted.Add(deletedId);
		}
		while (_modifiedIds.TryDequeue(out var modifiedId))
		{
			modified.Add(modifiedId);
		}
		_logger.Debug(StringLookup.Get(996041996) + added.Count + StringLookup.Get(996042134) + deleted.Count + StringLookup.Get(996047559) + modified.Count + StringLookup.Get(996042172));
		return (Added: added, Deleted: deleted, Modified: modified);
	}

	/// <summary>
	/// Returns true if there are any changes pending across all queues.
	/// </summary>
	public bool HasPendingChanges()
	{
		// This is only a momentary check. The queues can change right after it returns.
		if (!_addedIds.IsEmpty || !_deletedIds.IsEmpty || !_modifiedIds.IsEmpty)
		{
			return true;
		}
		return false;
	}
}
