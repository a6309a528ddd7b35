using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The collision domain button (AxisCollisionDomainCommand): each selected camera's field of view drawn as filled regions in the plan view.</summary>
    public class CollisionDomainTests
    {
        private const string Command = "PelteDex.PridaDor.Functions.AxisCollisionDomainCommand";

        private static FilledRegion[] Regions(Document doc) =>
            new FilteredElementCollector(doc).OfClass(typeof(FilledRegion)).Cast<FilledRegion>().ToArray();

        [Fact]
        public void DrawsARegionPerSelectedCameraInThePlanView()
        {
            string model = TestHost.CopyModel(); // plan view 3 active, cameras 20 and 21 selected

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            FilledRegion[] regions = Regions(doc);
            Assert.Equal(2, regions.Length);
            Assert.All(regions, r => Assert.Equal(3L, r.OwnerViewId.Value));
            Assert.Contains(new FilteredElementCollector(doc).OfClass(typeof(FilledRegionType)).Cast<FilledRegionType>(), t => t.Name == "Axis Field of view Type");
        }

        [Fact]
        public void NotAPlanViewIsRefusedAndNothingIsDrawn()
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            json["activeViewId"] = 2; // the {3D} view
            File.WriteAllText(model, json.ToString());

            Assert.Equal(Result.Cancelled, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Assert.Empty(Regions(new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model)));
        }
    }
}
