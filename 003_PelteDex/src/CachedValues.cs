/*
 * Plain holder for one caption, one Revit ElementId and one tag, each read and replaced through
 * its own get/set method pair with no validation.
 */
using Autodesk.Revit.DB;

/// <summary>
/// Holds a caption, a source element and a tag
/// </summary>
internal sealed class CachedValues
{
    /// <summary>
    /// Fields stay null until set, so each getter can return null.
    /// </summary>
    private string _caption;
    private ElementId _sourceElement;
    private string _tag;

    public string GetCaption()
    {
        return _caption;
    }

    public void SetCaption(string caption)
    {
        _caption = caption;
    }

    public ElementId GetSourceElement()
    {
        return _sourceElement;
    }

    public void SetSourceElement(ElementId sourceElement)
    {
        _sourceElement = sourceElement;
    }

    public string GetTag()
    {
        return _tag;
    }

    public void SetTag(string tag)
    {
        _tag = tag;
    }
}
