/*
 * Captures a view template's name and element id when built; ToString returns the name for list
 * display, and the id is hidden from property browsing.
 */
using Autodesk.Revit.DB;
using System.ComponentModel;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public class ViewTemplateData
    {
        public ViewTemplateData( View viewTemplate )
        {
            Name = viewTemplate.Name;
            Id = viewTemplate.Id;
        }

        public string Name { get; set; }

        [Browsable( false )]
        public ElementId Id { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
