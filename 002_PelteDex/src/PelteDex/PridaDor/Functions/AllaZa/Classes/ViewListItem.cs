using Autodesk.Revit.DB;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes;

public class ViewListItem
{
    private string name = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long id;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long parentID;

    private bool _isChecked = false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private View viewObject;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Element elementObject;

    /// <summary>
    /// With the optional arguments left out, both references stay null, so Name returns
    /// displayText.
    /// </summary>
    public ViewListItem(long id, long parentID, string displayText, View viewObject = null,
        Element element = null)
    {
        ID = id;
        ParentID = parentID;
        Name = displayText;
        ViewObject = viewObject;
        ElementObject = element;
    }

    public long ID { get => id; set => id = value; }

    public long ParentID { get => parentID; set => parentID = value; }

    public string Name
    {
        // A ViewSheet numbered A101 and named Plan yields "A101 - Plan", ignoring the stored name;
        // any other view, or none, returns the stored name.
        get => ViewObject == null
            ? name
            : ViewObject is ViewSheet vs ? vs.SheetNumber + " - " + vs.Name : name;
        set => name = value;
    }

    [Display(AutoGenerateField = false)]
    public bool isChecked { get => _isChecked; set => _isChecked = value; }

    [Display(AutoGenerateField = false)]
    public View ViewObject { get => viewObject; set => viewObject = value; }

    [Display(AutoGenerateField = false)]
    public Element ElementObject { get => elementObject; set => elementObject = value; }
}
