/*
 * Holds AEC placement settings: an optional Revit insertion point and a view template id stored as
 * a long.
 */
using Autodesk.Revit.DB;
using DevExpress.XtraBars;
using PelteDex.Classes.RevitExtensions;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class AecSettings
    {
        private Point insertionPoint_t = null;
        public Point insertionPoint
        {
            get { return insertionPoint_t; }
            set { insertionPoint_t = value; }
        }

        /// <summary>
        /// The id defaults to the value of ElementId.InvalidElementId, so an unset template reads
        /// as the invalid id rather than 0.
        /// </summary>
        private long viewTemplateId_t = Autodesk.Revit.DB.ElementId.InvalidElementId.GetValue() ;
        public long ViewTemplateId
        {
            get { return viewTemplateId_t; }
            set { viewTemplateId_t = value; }
        }
    }
}
