using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The camera commands of the PridaDor functions, run as a click on their buttons runs them.</summary>
    public class CameraCommandsTests
    {
        private static View PlanView(Document doc) => doc.GetElement(new ElementId(3L)) as View;

        private static string ModelWithSelection(params long[] ids)
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            json["selection"] = new JArray(ids);
            File.WriteAllText(model, json.ToString());
            return model;
        }

        [Fact]
        public void HideFieldOfViewHidesTheFieldsOfViewOfTheSelectedCamerasAndShowBringsThemBack()
        {
            string model = TestHost.CopyModel(); // cameras 20 and 21 selected

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisHideFieldOfViewCommand", model, TextWriter.Null));
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            Assert.Equal(new long[] { 40, 41 }, new long[] { 40, 41, 42 }.Where(id => PlanView(doc).IsHidden(new ElementId(id))));

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisShowFieldOfViewCommand", model, TextWriter.Null));
            doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            Assert.DoesNotContain(new long[] { 40, 41, 42 }, id => PlanView(doc).IsHidden(new ElementId(id)));
        }

        [Fact]
        public void HideFieldOfViewTakesEveryFieldOfViewWithoutSelectionAndNoneForASelectionWithoutCameras()
        {
            string none = ModelWithSelection();
            string level = ModelWithSelection(1);

            TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisHideFieldOfViewCommand", none, TextWriter.Null);
            TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisHideFieldOfViewCommand", level, TextWriter.Null);

            Document all = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(none);
            Assert.All(new long[] { 40, 41, 42 }, id => Assert.True(PlanView(all).IsHidden(new ElementId(id))));
            Document nothing = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(level);
            Assert.DoesNotContain(new long[] { 40, 41, 42 }, id => PlanView(nothing).IsHidden(new ElementId(id)));
        }

        [Fact]
        public void ExportedParametersOfTheCamerasTickedInTheFormGoBackIntoTheModelOnImport()
        {
            // The Backup and Restore buttons run these two commands.
            Assert.Equal(AxisActions.CommandKeys.btnNameBackup, typeof(PelteDex.PridaDor.Functions.AxisExportParametersCommand).FullName);
            Assert.Equal(AxisActions.CommandKeys.btnNameRevert, typeof(PelteDex.PridaDor.Functions.AxisImportParametersCommand).FullName);
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(TestHost.CopyModel());
            Element gate = doc.GetElement(new ElementId(24L)), yard = doc.GetElement(new ElementId(25L));
            log4net.ILog log = log4net.LogManager.GetLogger(typeof(CameraCommandsTests));

            // As the export command: every camera of the project in the form, the selected one ticked.
            var form = new PelteDex.PridaDor.Functions.XtraFormAxisExportImportParameters(new System.Collections.Generic.List<Element> { gate, yard }, new System.Collections.Generic.List<Element> { yard });
            Assert.Equal(new[] { yard.Id }, form.SelectedCameras().Select(e => e.Id));
            var exported = PelteDex.PridaDor.Functions.JaldeRo.GetFromSelection(new System.Collections.Generic.List<Element> { gate, yard }, log);
            string file = Newtonsoft.Json.JsonConvert.SerializeObject(exported, Newtonsoft.Json.Formatting.Indented);

            using (var t = new Transaction(doc, "edit"))
            {
                t.Start();
                gate.LookupParameter("FOV_Azimuth").Set(0.0);
                yard.LookupParameter("Camera _ Name").Set("Renamed");
                t.Commit();
            }

            var imported = Newtonsoft.Json.JsonConvert.DeserializeObject<PelteDex.PridaDor.Functions.JaldeRo>(file);
            int count;
            using (var t = new Transaction(doc, "import"))
            {
                t.Start();
                count = imported.UpdateModel(new System.Collections.Generic.List<Element> { gate, yard }, log, 0);
                t.Commit();
            }

            Assert.Equal(2, count);
            Assert.Equal(0.7854, gate.LookupParameter("FOV_Azimuth").AsDouble(), 4);
            Assert.Equal("Yard", yard.LookupParameter("Camera _ Name").AsString());
        }

        [Fact]
        public void DeletingACameraInATransactionRemovesItsCollisionDomainsThroughTheUpdater()
        {
            _ = TestHost.Host; // OnStartup registers AxisCameraUpdater
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            var elements = (JArray)json["elements"];
            elements.Add(JObject.Parse("{ 'id': 60, 'class': 'FilledRegion', 'ownerViewId': 3, 'parameters': { 'Comments': '23' } }"));
            elements.Add(JObject.Parse("{ 'id': 61, 'class': 'FilledRegion', 'ownerViewId': 3, 'parameters': { 'Comments': '22' } }"));
            File.WriteAllText(model, json.ToString());
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);

            using (var t = new Transaction(doc, "delete camera"))
            {
                t.Start();
                doc.Delete(new ElementId(23L));
                t.Commit();
            }

            Assert.Null(doc.GetElement(new ElementId(60L)));
            Assert.NotNull(doc.GetElement(new ElementId(61L)));
        }

        [Fact]
        public void CameraReportMakesAFieldOfViewViewForEachSelectedCameraLinkedToItAndNoneForASelectionWithoutCameras()
        {
            string model = TestHost.CopyModel(); // cameras 20 and 21 selected, each with one field of view
            string level = ModelWithSelection(1);

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisCameraReportCommand", model, TextWriter.Null));
            TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisCameraReportCommand", level, TextWriter.Null);

            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            var schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(new System.Guid("785C6208-CE16-4efe-9006-A8C722019DD3"));
            var views = new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View3D>().Where(v => v.Id.Value != 2).ToList();
            Assert.Equal(new long[] { 20, 21 }, views.Select(v => v.GetEntity(schema).Get<ElementId>("3D2ED030-AEAA-4ADE-AB11-52F9AEC56EBF").Value).OrderBy(id => id));
            Assert.All(views, v => Assert.True(v.IsHidden(new ElementId(40L))));
            Assert.Equal(views.Last().Id, doc.ActiveView.Id);

            Document none = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(level);
            Assert.Single(new FilteredElementCollector(none).OfClass(typeof(View3D)));
        }

        [Fact]
        public void CameraReportGivesTwoSameNamedCamerasDistinctViewNames()
        {
            string model = TestHost.CopyModel(); // cameras 20 and 21 selected
            JObject json = JObject.Parse(File.ReadAllText(model));
            json["elements"].First(e => (long)e["id"] == 21)["parameters"]["Camera _ Name"] = "Entrance";
            File.WriteAllText(model, json.ToString());

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisCameraReportCommand", model, TextWriter.Null));

            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            var names = new FilteredElementCollector(doc).OfClass(typeof(View3D)).Where(v => v.Id.Value != 2).Select(v => v.Name).ToList();
            Assert.Equal(2, names.Distinct().Count());
        }
    }
}
