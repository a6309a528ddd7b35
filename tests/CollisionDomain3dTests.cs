using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The 3D collision button (AxisCollisionDomain3dCommand): each selected camera's collision domain as a DirectShape, its field-of-view solid cut where the rays cast in 3D hit the model.</summary>
    public class CollisionDomain3dTests
    {
        private const string Command = "PelteDex.PridaDor.Functions.AxisCollisionDomain3dCommand";

        private static DirectShape[] Shapes(Document doc) =>
            new FilteredElementCollector(doc).OfClass(typeof(DirectShape)).Cast<DirectShape>().ToArray();

        [Fact]
        public void BuildsOneShapePerCameraCutAtTheWall()
        {
            // {3D} view active, cameras 20 and 21 selected; their FOVs 43/44 made version-2 FOVs
            // (a warning distance) with a wedge solid: 43 looks along +Y, 44 along -X toward the wall at x = 15.
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            json["activeViewId"] = 2;
            foreach (JObject fov in json["elements"].Where(e => (long)e["id"] == 43 || (long)e["id"] == 44))
            {
                fov["parameters"]["Axis Warning Distance"] = 16.4042;
                fov["solid"] = (long)fov["id"] == 43
                    ? JObject.Parse("{ 'outline': [[3.2808, 6.5617], [22.2177, 39.3701], [-15.6561, 39.3701]], 'zMin': 0, 'zMax': 9.8425 }")
                    : JObject.Parse("{ 'outline': [[26.2467, 6.5617], [-6.5617, -12.3752], [-6.5617, 25.4986]], 'zMin': 0, 'zMax': 9.8425 }");
            }
            File.WriteAllText(model, json.ToString());

            // A second run replaces each camera's shape.
            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));

            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            DirectShape[] shapes = Shapes(doc);
            Assert.Equal(new[] { "20", "21" }, shapes.Select(s => s.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString()).OrderBy(c => c));
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(View3D))); // the working views are deleted again
            View plan = (View)doc.GetElement(new ElementId(3L)), view3d = (View)doc.GetElement(new ElementId(2L));
            foreach (DirectShape s in shapes)
            {
                Assert.Equal("2", s.ApplicationDataId);
                Assert.True(s.IsHidden(plan));
                Assert.False(s.IsHidden(view3d));
            }
            // Camera 21's shape stops at the wall's near face (x = 15.25, less the 50 mm margin).
            BoundingBoxXYZ box = shapes.Single(s => s.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString() == "21").get_Geometry(new Options()).OfType<Solid>().Single().GetBoundingBox();
            Assert.InRange(box.Transform.Origin.X + box.Min.X, 15.0, 15.25);
        }

        [Fact]
        public void NotA3dViewIsRefusedAndNothingIsBuilt()
        {
            string model = TestHost.CopyModel(); // plan view 3 active

            TestHost.Host.RunCommand(Command, model, TextWriter.Null);
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            Assert.Empty(Shapes(doc));
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(View3D)));
        }
    }
}
