/*
 * Holds a title, a Revit ElementId and a list of AccessoryCacheEntry items, read and written
 * through paired get and set methods.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

internal sealed class ExportRecord
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string title;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ElementId elementId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<AccessoryCacheEntry> items = new List<AccessoryCacheEntry>();

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public ElementId GetElementId()
	{
		return elementId;
	}

	public void SetElementId(ElementId value)
	{
		elementId = value;
	}

	/// <summary>
	/// Hands out the stored list itself, so caller edits change this record.
	/// </summary>
	public List<AccessoryCacheEntry> GetItems()
	{
		return items;
	}

	public void SetItems(List<AccessoryCacheEntry> value)
	{
		items = value;
	}
}
