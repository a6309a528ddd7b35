using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The collision-detection buttons (Show/Hide/Clear in 3D) on a model whose 3D view holds
    /// overlays: a filled region linking cameras 20 and 21, a shape linking 22, one linking 21, and one
    /// naming an id that is no camera.</summary>
    public class CollisionDetectionTests
    {
        private const string Ns = "PelteDex.Features.CollisionDetection.";

        /// <summary>A copy of the example model, active view {3D}, the first three cameras' types marked as
        /// Axis cameras (unless the model marks them), the overlays added; hidden: the ids the 3D view hides, selection: the selection.</summary>
        private static string OverlayModel(int[] hidden, int[] selection)
        {
            string path = TestHost.CopyModel();
            var model = JObject.Parse(File.ReadAllText(path));
            model["activeViewId"] = 2;
            model["selection"] = new JArray(selection);
            var elements = (JArray)model["elements"];
            elements.OfType<JObject>().First(e => (int)e["id"] == 2)["hidden"] = new JArray(hidden);
            foreach (var symbol in new[] { (931, "P3265-LVE", "AXIS P3265-LVE Dome Camera"), (932, "Q1656-LE", "AXIS Q1656-LE Box Camera") })
                if (!elements.OfType<JObject>().Any(e => (string)e["class"] == "FamilySymbol" && (string)e["name"] == symbol.Item2))
                    elements.Insert(0, new JObject { ["id"] = symbol.Item1, ["class"] = "FamilySymbol", ["name"] = symbol.Item2, ["family"] = symbol.Item3,
                        ["category"] = "OST_SecurityDevices", ["parameters"] = new JObject { ["QUAVOTRA ID"] = symbol.Item2 } });
            elements.Add(JObject.Parse("{ 'id': 901, 'class': 'FilledRegion', 'category': 'OST_DetailComponents', 'ownerViewId': 2, 'parameters': { 'Comments': '20-21' } }"));
            elements.Add(JObject.Parse("{ 'id': 902, 'class': 'DirectShape', 'category': 'OST_GenericModel', 'parameters': { 'Comments': '22' } }"));
            elements.Add(JObject.Parse("{ 'id': 903, 'class': 'DirectShape', 'category': 'OST_GenericModel', 'parameters': { 'Comments': '99' } }"));
            elements.Add(JObject.Parse("{ 'id': 904, 'class': 'DirectShape', 'category': 'OST_GenericModel', 'parameters': { 'Comments': '21' } }"));
            File.WriteAllText(path, model.ToString());
            return path;
        }

        private static Document Run(string command, string model)
        {
            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(Ns + command, model, TextWriter.Null));
            return new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
        }

        private static bool Hidden(Document doc, int id) => doc.GetElement(new ElementId(id)).IsHidden((View)doc.GetElement(new ElementId(2)));

        [Fact]
        public void ShowUnhidesTheOverlaysOfTheSelectedCamerasOnly()
        {
            Document doc = Run("ShowCollisionDetectionCommand", OverlayModel(new[] { 901, 902, 903 }, new[] { 20, 21 }));

            Assert.False(Hidden(doc, 901));
            Assert.True(Hidden(doc, 902));
            Assert.True(Hidden(doc, 903));
        }

        [Fact]
        public void ShowWithNothingSelectedUnhidesEveryCamerasOverlayButNotOthers()
        {
            Document doc = Run("ShowCollisionDetectionCommand", OverlayModel(new[] { 901, 902, 903 }, new int[0]));

            Assert.False(Hidden(doc, 901));
            Assert.False(Hidden(doc, 902));
            Assert.True(Hidden(doc, 903));
        }

        [Fact]
        public void HideHidesTheOverlaysOfTheSelectedCameras()
        {
            Document doc = Run("HideCollisionDetectionCommand", OverlayModel(new int[0], new[] { 20, 21 }));

            Assert.True(Hidden(doc, 901));
            Assert.True(Hidden(doc, 904));
            Assert.False(Hidden(doc, 902));
            Assert.False(Hidden(doc, 903));
        }

        [Fact]
        public void ClearDeletesTheVisibleOverlaysOfTheSelectedCameras()
        {
            Document doc = Run("ClearCollisionDetectionCommand", OverlayModel(new[] { 901 }, new[] { 20, 21 }));

            Assert.Null(doc.GetElement(new ElementId(904)));
            Assert.NotNull(doc.GetElement(new ElementId(902)));
            Assert.NotNull(doc.GetElement(new ElementId(903)));
        }
    }
}
