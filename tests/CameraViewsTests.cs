using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The 3D camera views button (Views3DCreateForFlatLand: PelteDex.PridaDor.Functions.Command).</summary>
    public class CameraViewsTests
    {
        private const string Command = "PelteDex.PridaDor.Functions.Command";

        private static Document Open(string model) => new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);

        private static View3D[] CameraViews(Document doc) =>
            new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View3D>().Where(v => v.Id.Value != 2).ToArray();

        [Fact]
        public void MakesOneLinkedViewPerSelectedCameraHidingItsCameraAndTheConesAndReusesThemOnASecondRun()
        {
            string model = TestHost.CopyModel(); // cameras 20 and 21 selected

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Document doc = Open(model);
            View3D[] views = CameraViews(doc);
            Schema schema = Schema.Lookup(new Guid("48fb5a40-202f-11e8-b467-0ed5f89f718b"));
            Assert.Equal(new long[] { 20, 21 }, views.Select(v => v.GetEntity(schema).Get<ElementId>("3D2ED030-AEAA-4ADE-AB11-52F9AEC56EBF").Value));
            Assert.Equal(2, views.Select(v => v.Name).Distinct().Count());
            foreach (View3D v in views)
            {
                long camera = v.GetEntity(schema).Get<ElementId>("3D2ED030-AEAA-4ADE-AB11-52F9AEC56EBF").Value;
                Assert.True(v.IsHidden(new ElementId(camera)));
                Assert.True(v.IsHidden(new ElementId(40L)) && v.IsHidden(new ElementId(41L)));
            }
            Assert.Equal(views.Last().Id, doc.ActiveView.Id);

            TestHost.Host.RunCommand(Command, model, TextWriter.Null);
            Assert.Equal(views.Select(v => v.Id.Value), CameraViews(Open(model)).Select(v => v.Id.Value));
        }

        [Fact]
        public void AMirroredFovGivesTheSameOrientationOnEveryRead()
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            json["elements"].First(e => (long)e["id"] == 43)["facingFlipped"] = true;
            File.WriteAllText(model, json.ToString());

            var fov = new PelteDex.PridaDor.Functions.FieldOfView(Open(model), new ElementId(43L), null);
            XYZ first = fov.ViewOrientation3D.ForwardDirection;
            Assert.True(first.IsAlmostEqualTo(fov.ViewOrientation3D.ForwardDirection));
        }

        [Fact]
        public void MakesNoViewWhenTheSelectionHoldsNoCamera()
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            json["selection"] = new JArray(1); // the level
            File.WriteAllText(model, json.ToString());

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Command, model, TextWriter.Null));
            Assert.Empty(CameraViews(Open(model)));
        }
    }
}
