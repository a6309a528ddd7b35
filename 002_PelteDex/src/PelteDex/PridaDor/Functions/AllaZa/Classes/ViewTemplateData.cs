using System.ComponentModel;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes;

/// <summary>
///     A class that stores the elementId and string
///     of a view template for easy comboBox use.
/// </summary>
public class ViewTemplateData
{
    private string _name;

    private ElementId _id;

    /// <summary>
    /// Copies name and id once, so a later rename of the template is not reflected.
    /// </summary>
    public ViewTemplateData(View vt)
    {
        Name = vt.Name;
        Id = vt.Id;
    }

    public string Name { get => _name; set => _name = value; }

    [Browsable(false)]
    public ElementId Id { get => _id; set => _id = value; }

    /// <summary>
    /// Returns Name so a combo box bound to these items displays the template name.
    /// </summary>
    public override string ToString()
    {
        string s = Name;
        return s;
    }
}
