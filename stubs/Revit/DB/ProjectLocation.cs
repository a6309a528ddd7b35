// Stand-in for Autodesk.Revit.DB.ProjectLocation: a named site placing the project's internal origin in shared coordinates.
namespace Autodesk.Revit.DB
{
    public class ProjectLocation : Element
    {
        // Offset of the internal origin; (0,0,0,0) until SetProjectPosition moves it.
        private ProjectPosition origin = new ProjectPosition(0, 0, 0, 0);

        protected internal ProjectLocation() { Name = "Internal"; }

        // The shared position of a point: the origin's position plus the point (angle not applied to it, as at angle 0).
        public ProjectPosition GetProjectPosition(XYZ point)
        {
            point = point ?? XYZ.Zero;
            return new ProjectPosition(origin.EastWest + point.X, origin.NorthSouth + point.Y, origin.Elevation + point.Z, origin.Angle);
        }

        public void SetProjectPosition(XYZ point, ProjectPosition position)
        {
            point = point ?? XYZ.Zero;
            origin = new ProjectPosition(position.EastWest - point.X, position.NorthSouth - point.Y, position.Elevation - point.Z, position.Angle);
        }
    }
}
