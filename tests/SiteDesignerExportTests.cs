using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using Xunit;

namespace PelteDex.Tests
{
    public class SiteDesignerExportTests
    {
        // The SD Export button: the host answers the disclaimer with OK and the save dialog with OK and
        // an empty name, so the command takes the data branch, writes nothing and ends with its message.
        [Fact]
        public void TheSdExportButtonRunsOnAModelCopy()
        {
            string model = TestHost.CopyModel();
            var output = new StringWriter();
            TextWriter console = System.Console.Out;
            System.Console.SetOut(output); // the host prints the dialogs it answers
            try { Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaExportCommand", model, output)); }
            finally { System.Console.SetOut(console); }

            Assert.Contains("[dialog] Disclaimer", output.ToString());
            Assert.Contains("[dialog] Save Site Designer Settings as...", output.ToString());
            Assert.Contains("[dialog] Export completed!", output.ToString());
        }

        // The SD Export button with a .asds name typed, on a model that never had the site designer open (no
        // stored settings): the command writes the settings it builds for the model.
        [Fact]
        public void AFirstSdExportWritesTheAsds()
        {
            string model = TestHost.CopyModel(), asds = Path.Combine(Path.GetDirectoryName(model), "first.asds");
            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaExportCommand", model, TextWriter.Null, asds));

            Assert.False(string.IsNullOrEmpty((string)JObject.Parse(File.ReadAllText(asds))["settings"]["id"]));
        }

        // The SD Export button with a .ausde name typed (the dialog's Universal Site Designer Export files):
        // the command writes the site data, not the settings.
        [Fact]
        public void AnSdExportToAusdeWritesTheSiteData()
        {
            string model = TestHost.CopyModel(), ausde = Path.Combine(Path.GetDirectoryName(model), "site.ausde");
            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaExportCommand", model, TextWriter.Null, ausde));

            var json = JObject.Parse(File.ReadAllText(ausde));
            Assert.NotNull(json["project"]);
            Assert.Null(json["settings"]);
        }

        // What the dialog's OK calls for a name that is not .asds (a .ausde one among them): the model's
        // top-level Axis devices become the children of one project, written as JSON.
        [Fact]
        public void TheDataBranchWritesOneChildPerPlacedDevice()
        {
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(TestHost.CopyModel());
            int devices = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Count(f => AxisCamera.IsZenneRia(f) && f.SuperComponent == null
                    && (f.Category?.BuiltInCategory == BuiltInCategory.OST_SecurityDevices || f.Category?.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");

            Assert.True(new SiteDesignerDataCollector().GetData(new UIDocument(doc)).ToJson(path, JsonFormat.Pretty));

            var json = JObject.Parse(File.ReadAllText(path));
            Assert.True(devices >= 2);
            Assert.Equal(devices, ((JArray)json["children"]).Count);
            Assert.Equal(devices, ((JArray)json["project"]["children"]).Count);
            Assert.Equal(doc.Title, (string)json["project"]["name"]);
        }

        // A save over an existing file that fails partway (here the serializer meets a camera filter that lists
        // itself) returns false and leaves the old file as it was.
        [Fact]
        public void AFailedSaveKeepsTheFileItWouldReplace()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ausde");
            File.WriteAllText(path, "{ \"old\": true }");
            var child = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child();
            child.Properties.Camera.Filter.CameraTypes.Add(child.Properties.Camera.Filter);
            var data = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.SiteDesignerData { Children = { child } };

            Assert.False(data.ToJson(path, JsonFormat.Pretty));
            Assert.Equal("{ \"old\": true }", File.ReadAllText(path));
        }

        // The same for the .asds branch: the serializer meets a camera recording whose live stream is itself.
        [Fact]
        public void AFailedSettingsSaveKeepsTheFileItWouldReplace()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".asds");
            File.WriteAllText(path, "{ \"old\": true }");
            var recording = new Recording();
            recording.live = recording;
            var settings = new SiteDesignerSettings { Settings = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Settings() };
            settings.Settings.items.cameras.Add(new Camera { recording = recording });

            Assert.False(settings.ToJson(path, JsonFormat.Pretty));
            Assert.Equal("{ \"old\": true }", File.ReadAllText(path));
        }

        // The SD export of a placed camera: its image sensor's vertical field of view is the one the
        // horizontal field of view and the image's aspect ratio give.
        [Fact]
        public void AnExportedImageSensorsVerticalFovFollowsItsHorizontalFovAndAspectRatio()
        {
            // The entrance camera's view (element 43): 60 degrees wide (half-angle 0.5236 rad), on a 1920 x 1080 image.
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            var view = (JObject)json["elements"].First(e => (int)e["id"] == 43)["parameters"];
            view["Horizontal Resolution"] = 1920;
            view["Axis Vertical Resolution"] = 1080;
            File.WriteAllText(model, json.ToString());
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            var cam = new AxisCamera(doc.GetElement(new ElementId(20)));
            var point = new Installationpoint();

            ImageSensorManager.AddImageSensors(cam, point, new SiteDesignerSettings { Settings = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Settings { items = new Items() } }, null);

            // tan(30°) / (16 / 9) = 0.3248, and 2 * atan(0.3248) = 35.98 degrees.
            Assert.Equal(35.98, point.imageSensors.Single().verticalFov, 2);
        }

        // The SD export of a two-lens camera whose lens options are -1 (keep the stored lens): each lens takes the
        // stored lens of its own zero-based sensor index.
        [Fact]
        public void LensOptionMinusOneKeepsEachSensorsOwnStoredLens()
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            var elements = (JArray)json["elements"];
            var view = elements.First(e => (int)e["id"] == 43);
            var second = (JObject)view.DeepClone();
            second["id"] = 45;
            view["parameters"]["ID_FOV"] = "lens-Lens-0 [V]";
            second["parameters"]["ID_FOV"] = "lens-Lens-1 [V]";
            elements.Add(second);
            var parameters = elements.First(e => (int)e["id"] == 20)["parameters"];
            parameters["FOV_Lens1_Option"] = -1; parameters["FOV_Lens1_ID"] = "Lens:1"; parameters["Lens 2 Option"] = -1; parameters["Lens 2 ID"] = "Lens:2";
            File.WriteAllText(model, json.ToString());
            var cam = new AxisCamera(new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model).GetElement(new ElementId(20)));
            var settings = new Camera();

            ImageSensorManager.AddLensOptions(cam, settings, new Camera { lenses = new System.Collections.Generic.List<Lens> { new Lens(11, "A", 0), new Lens(22, "B", 1) } });

            Assert.Equal(new long?[] { 11, 22 }, settings.lenses.Select(l => l.piaId));
        }

        // The SD export of a camera with a field of view in a model with imperial display units: the filter's
        // installation height is in feet, like its distance to target.
        [Theory]
        [InlineData("PelteDex.PridaDor.Functions.AllaZa.Functions.SDData", "SetCameraProperties")]
        [InlineData("SiteDesignerBuilder", "CameraUnit")]
        public void AnImperialCameraFiltersInstallationHeightIsInFeet(string type, string method)
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            json["units"] = "Imperial";
            File.WriteAllText(model, json.ToString());
            var cam = new AxisCamera(new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model).GetElement(new ElementId(20)));
            var child = new PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.Child();

            typeof(AxisCamera).Assembly.GetType(type).GetMethod(method, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { "Scenario", cam, child });

            Assert.Equal(33, child.Properties.Camera.Filter.DistanceToTarget); // 32.8 ft
            Assert.Equal(UnitUtils.ConvertFromInternalUnits(cam.Offset, UnitTypeId.Feet), child.Properties.Camera.Filter.InstallationHeight.Value, 6);
        }

        // The settings of a camera whose type names a mounting accessory (type "5507") but no mounting: the accessory
        // keeps the mounting accessories' relation, not the mounting's.
        [Fact]
        public void AMountingAccessoryWithoutAMountingKeepsItsOwnRelation()
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            var elements = (JArray)json["elements"];
            elements.Add(JObject.Parse("{ 'id': 95, 'class': 'FamilySymbol', 'name': '5507', 'family': 'Mount', 'category': 'OST_SecurityDevices' }"));
            elements.First(e => (int)e["id"] == 50)["parameters"]["AXIS Mounting Accessories"] = JObject.Parse("{ 'value': 95, 'type': 'ElementId' }");
            File.WriteAllText(model, json.ToString());
            var cam = new AxisCamera(new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model).GetElement(new ElementId(20)));

            var built = (System.Collections.Generic.List<Accessory>)typeof(SiteDesignerSettings).GetMethod("BuildAccessories", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { cam, cam.FamilyInstance, new SettingsItem() });

            Assert.Equal(AccessoryRelationTypes.DeviceMount, built.Single(a => a.piaId == 5507).relationType);
        }

        // A main unit's sensor unit, taken from the settings' items and removed (as the editor removes a deleted
        // element's item): it leaves its main unit and the items.
        [Fact]
        public void ARemovedSensorUnitLeavesTheItems()
        {
            var items = new Items();
            items.mainUnits.Add(new MainUnit(null) { sensorUnits = { new SettingsItem { id = "su-1" } } });

            items.Remove(items.All.Single(i => i.id == "su-1"));

            Assert.DoesNotContain(items.All, i => i.id == "su-1");
        }
    }
}
