using Autodesk.Revit.DB;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace PelteDex.Classes.RevitExtensions
{
    /// <summary>
    /// General extensions of the Autodesk.Revit.DB.View class.
    /// </summary>
    public static class ViewExtension
    {
        /// <summary>
        /// Returns if a View is associated with a ViewTemplate
        /// </summary>
        /// <param name="View">The underlying View object.</param>
        public static bool HasViewTemplate( this View View )
        {
            // Returns true unless the template id is InvalidElementId; a null ViewTemplateId also
            // counts as having a template.
            return !( View.ViewTemplateId != null && View.ViewTemplateId.Value == ElementId.InvalidElementId.Value );
        }

        /// <summary>
        /// Calculates the cut height between the View base level offset and the project base offset.
        /// </summary>
        /// <param name="v">The underlying Autodesk.Revit.DB.View object.</param>
        public static double GetCutHeight( this View v )
        {
            ViewPlan viewPlan = v as ViewPlan;

            // Only plan views have a view range, so any other view type is rejected with an
            // exception.
            if ( viewPlan == null )
                throw new Exception( "Für diese Operation wird ein View vom Typ Planansicht benötigt." );

            XYZ projectLocationVec = v.Document.GetProjectBasePoint();
            PlanViewRange viewRange = viewPlan.GetViewRange();
            ProjectLocation activeProjectLocation = v.Document.ActiveProjectLocation;
            // The project elevation at the internal origin is subtracted below so the result is
            // relative to the project position.
            ProjectPosition projectPosition = activeProjectLocation.GetProjectPosition( XYZ.Zero );
            double elevation = projectPosition.Elevation;
            double offset = viewRange.GetOffset( PlanViewPlane.CutPlane );

            var cutPlaneLevelId = viewRange.GetLevelId( PlanViewPlane.CutPlane );

            Level level = v.Document.GetElement( viewRange.GetLevelId( PlanViewPlane.CutPlane ) ) as Level;

            double cutHeight;

            if ( level != null )
            {
                double baseLevelElevation = level.Elevation;

                LevelType levelType = v.Document.GetElement( level.GetTypeId() ) as LevelType;

                var elevationBaseParameter = levelType.get_Parameter( BuiltInParameter.LEVEL_RELATIVE_BASE_TYPE );

                // For levels measured from the survey point the base point Z is not added; otherwise it is, e.g.
                // 3.0 + 1.2 − 0.5 + 0.3 = 4.0.
                if ( elevationBaseParameter.AsInteger() == 1 )
                    cutHeight = baseLevelElevation + offset - elevation;
                else
                    cutHeight = baseLevelElevation + offset - elevation + projectLocationVec.Z;
            }
            else
                cutHeight = offset;

            return cutHeight;
        }

        /// <summary>
        /// Prüft, ob ein Element in einer Ansicht sichtbar ist
        /// </summary>
        public static bool IsElementVisibleInView( this View view, Element el )
        {
            if ( view == null )
                throw new ArgumentNullException( nameof( view ) );
            if ( el == null )
                throw new ArgumentNullException( nameof( el ) );

            Autodesk.Revit.DB.Document doc = el.Document;
            ElementId id = el.Id;
            // This rule compares the element id parameter against the element's own id.
            FilterRule idRule = ParameterFilterRuleFactory.CreateEqualsRule( new ElementId( BuiltInParameter.ID_PARAM ), id );
            ElementParameterFilter idFilter = new ElementParameterFilter( idRule );
            Category cat = el.Category;
            // el.Category must be non-null here; elements without a category would throw at this
            // point.
            ElementCategoryFilter elementCategory = new ElementCategoryFilter( cat.Id );

            // Collecting with the view id limits results to elements visible in that view.
            var elementCollector = new FilteredElementCollector( doc, view.Id )
                                    .WhereElementIsNotElementType()
                                    .WherePasses( elementCategory )
                                    .WherePasses( idFilter );

            return elementCollector.Any();
        }
    }
}
