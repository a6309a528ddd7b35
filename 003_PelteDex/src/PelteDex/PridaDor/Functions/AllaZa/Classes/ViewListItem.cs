/*
 * Models rows for a checkable list of Revit views and elements, plus a small wrapper that presents
 * a view template by name. ViewListItem pairs an id and parent id with an optional view or
 * element, and derives its display name from the view when that view is a sheet.
 */
using Autodesk.Revit.DB;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes;

public class ViewListItem
{
    private string name = string.Empty;

    private bool check = false;

    public ViewListItem(

        long id,

        long parentID,

        string displayText,

        View viewObject = null,

        Element element = null)
    {
        ID = id;
        ParentID = parentID;
        Name = displayText;
        ViewObject = viewObject;
        ElementObject = element;
    }

    public long ID { get; set; }

    public long ParentID { get; set; }

    public string Name
    {
        get
        {
            if (ViewObject == null)
            {
                return name;
            }

            // Sheets show their number and name, so a sheet numbered A101 named Plan reads "A101 -
            // Plan"; any other view, or no view, returns the stored text, which means the setter
            // has no visible effect for sheets.
            return ViewObject as ViewSheet is ViewSheet viewSheet ? $"{viewSheet.SheetNumber} - {viewSheet.Name}" : name;
        }

        set
        {
            name = value;
        }
    }

    [Display(AutoGenerateField = false)]
    public bool isChecked { get => check; set => check = value; }

    [Display(AutoGenerateField = false)]
    public View ViewObject { get; set; }

    [Display(AutoGenerateField = false)]
    public Element ElementObject { get; set; }
}

public class ViewTemplateData
{
    private string _Name;
    private ElementId _Id;

    /// <summary>
    /// Copies the template's name and id once; later changes to the view are not reflected here.
    /// </summary>
    public ViewTemplateData(View vt)
    {
        Name = vt.Name;
        Id = vt.Id;
    }

    public string Name { get => _Name; set => _Name = value; }

    [System.ComponentModel.Browsable(false)]
    public ElementId Id { get => _Id; set => _Id = value; }

    /// <summary>
    /// Returning the name lets list controls that display items via ToString show the template
    /// name.
    /// </summary>
    public override string ToString()
    {
        return Name;
    }
}
