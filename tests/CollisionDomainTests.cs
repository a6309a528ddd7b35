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

        /// <summary>A second run replaces the regions: each carries its camera's id, by which Hide Collision Detection finds them.</summary>
        [Fact]
        public void DrawsARegionPerSelectedCameraInThePlanView()
        {
            string model = TestHost.CopyModel(); // plan view 3 active, cameras 20 and 21 selected

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.Features.CollisionDetection.HideCollisionDetectionCommand", model, TextWriter.Null));
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            FilledRegion[] regions = Regions(doc);
            Assert.Equal(new[] { "20", "21" }, regions.Select(r => r.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString()).OrderBy(c => c));
            Assert.All(regions, r => Assert.Equal(3L, r.OwnerViewId.Value));
            Assert.All(regions, r => Assert.True(r.IsHidden((View)doc.GetElement(new ElementId(3L)))));
            Assert.All(regions, r => Assert.Equal("Axis Field of view Type", doc.GetElement(r.GetTypeId()).Name));
        }

        /// <summary>Camera 20 deletes only its own regions, not those of a camera whose id merely holds "20", such as 200.</summary>
        [Fact]
        public void KeepsTheRegionOfACameraWhoseIdHoldsTheSelectedId()
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            ((JArray)json["elements"]).Add(JObject.Parse("{ 'id': 900, 'class': 'FilledRegion', 'ownerViewId': 3, 'typeId': 94, 'parameters': { 'Comments': '200' } }"));
            File.WriteAllText(model, json.ToString());

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Assert.Contains(Regions(new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model)), r => r.Id.Value == 900);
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
