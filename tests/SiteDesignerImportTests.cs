using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.RenraBex.Functions;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;
using SD = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.Tests
{
    public class SiteDesignerImportTests : IClassFixture<AzuriteStandIn>
    {
        private const string Editor = "PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaEditorCommand";

        /// <summary>The user gives the site designer zip file and clicks OK: the import is told to read the file.</summary>
        [Fact]
        public void AZipFileGivenIsImportedFromTheFile()
        {
            using (var form = Ask(accessCode: "", zip: "/tmp/site.zip", ok: true, out var result))
            {
                Assert.Equal(DialogResult.OK, result);
                Assert.False(form.UseAccessCode);
                Assert.Equal("/tmp/site.zip", form.FileFullName);
            }
        }

        /// <summary>An access code given wins over a file given too; the file is then not taken.</summary>
        [Fact]
        public void AnAccessCodeWinsOverAFile()
        {
            using (var form = Ask(accessCode: "AB12-CD34", zip: "/tmp/site.zip", ok: true, out _))
            {
                Assert.True(form.UseAccessCode);
                Assert.Equal("AB12-CD34", form.AccessCode);
                Assert.Null(form.FileFullName);
            }
        }

        /// <summary>The editor's Import button: the .site file the user types in the import dialog (the editor's Export of
        /// this model's mappings, plus one camera planned in the site designer) becomes the model's stored settings.</summary>
        [Fact]
        public void TheEditorsImportButtonStoresTheSiteFileInTheModel()
        {
            string model = ModelWithTargetedDevices();
            TestHost.Host.RunCommand(Editor, model, TextWriter.Null); // scans and stores the settings
            UIDocument uidoc = TestHost.Host.UIApplication.ActiveUIDocument;
            string site = Path.Combine(Path.GetDirectoryName(model), "plan.site");
            uidoc.GetSiteDesignerSettings().ToJson(site, JsonFormat.Pretty); // what the editor's Export writes
            JObject json = JObject.Parse(File.ReadAllText(site));
            ((JArray)json["settings"]["items"]["cameras"]).Add(new JObject { ["id"] = "sd-cam-9", ["linkedId"] = "sd-cam-9", ["name"] = "Gate (planned)", ["piaId"] = 1201, ["quantity"] = 1 });
            File.WriteAllText(site, json.ToString());

            // The editor's window as its command makes it (under Mono it cannot take the host's window handle as owner).
            using (var editor = new SiteDesignerSettingsForm(uidoc, uidoc.GetSiteDesignerSettings()) { commandData = new ExternalCommandData(TestHost.Host.UIApplication) })
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                    {
                        if (box is frmSiteDesignerImport) // the user types the file's path and clicks OK
                        {
                            Field<TextEdit>(box, "uiGuid").Text = site;
                            Field<SimpleButton>(box, "btnOK").PerformClick();
                        }
                        else { box.DialogResult = DialogResult.OK; box.Close(); } // messages
                    }
                };
                timer.Start();
                TestHost.Host.UIApplication.Idling += editor.Application_Idling;
                editor.Show();
                Field<BarButtonItem>(editor, "sdImportBtn").PerformClick();
                TestHost.Host.UIApplication.RaiseIdling(); // the import runs when the host is idle
                TestHost.Host.UIApplication.Idling -= editor.Application_Idling;
            }
            uidoc.Document.Save();

            var stored = new UIDocument(new RevitApp().OpenDocumentFile(model)).GetSavedSiteDesignerSettings();
            Assert.Contains(stored.Settings.items.All, i => i.linkedId == "sd-cam-9" && i.name == "Gate (planned)");
        }

        /// <summary>The editor's Import button given a .site file that cannot be read: the settings the model holds stay.</summary>
        [Fact]
        public void TheEditorsImportOfAnUnreadableSiteFileKeepsTheStoredSettings()
        {
            string model = ModelWithTargetedDevices();
            TestHost.Host.RunCommand(Editor, model, TextWriter.Null); // scans and stores the settings
            UIDocument uidoc = TestHost.Host.UIApplication.ActiveUIDocument;
            Assert.NotNull(uidoc.GetSavedSiteDesignerSettings());
            string site = Path.Combine(Path.GetDirectoryName(model), "broken.site");
            File.WriteAllText(site, "this is not a site designer file");

            using (var editor = new SiteDesignerSettingsForm(uidoc, uidoc.GetSiteDesignerSettings()) { commandData = new ExternalCommandData(TestHost.Host.UIApplication) })
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                    {
                        if (box is frmSiteDesignerImport)
                        {
                            Field<TextEdit>(box, "uiGuid").Text = site;
                            Field<SimpleButton>(box, "btnOK").PerformClick();
                        }
                        else { box.DialogResult = DialogResult.OK; box.Close(); } // messages
                    }
                };
                timer.Start();
                TestHost.Host.UIApplication.Idling += editor.Application_Idling;
                editor.Show();
                Field<BarButtonItem>(editor, "sdImportBtn").PerformClick();
                TestHost.Host.UIApplication.RaiseIdling(); // the import runs when the host is idle
                TestHost.Host.UIApplication.Idling -= editor.Application_Idling;
                Assert.NotNull(uidoc.GetSavedSiteDesignerSettings());
            }
        }

        /// <summary>The Import Plan button on a plan the SD Export button wrote (.asds: the model's stored settings; the same
        /// JSON the import reads, named .axisexplor as its dialog asks) with one camera planned in the site designer: the import
        /// downloads the accessory family from the blob store and stores the plan in the model.</summary>
        [Fact]
        public void TheImportPlanButtonStoresAnExportedPlan()
        {
            string model = ModelWithTargetedDevices();
            TestHost.Host.RunCommand(Editor, model, TextWriter.Null);
            string asds = Path.Combine(Path.GetDirectoryName(model), "plan.asds"), plan = Path.ChangeExtension(asds, ".axisexplor");
            TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaExportCommand", model, TextWriter.Null, asds);
            JObject json = JObject.Parse(File.ReadAllText(asds));
            ((JArray)json["settings"]["items"]["cameras"]).Add(new JObject { ["id"] = "sd-cam-9", ["linkedId"] = "sd-cam-9", ["name"] = "Gate (planned)", ["piaId"] = 1201, ["quantity"] = 1 });
            File.WriteAllText(plan, json.ToString());

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaImportCommand", model, TextWriter.Null, plan));
            Assert.Contains(TestHost.Host.UIApplication.ActiveUIDocument.GetSavedSiteDesignerSettings().Settings.items.All, i => i.linkedId == "sd-cam-9");
        }

        /// <summary>The editor's window, made as its command makes it, lists on opening the products of the blob store's
        /// product list: those with a family file (_products) and all (_allProducts).</summary>
        [Fact]
        public void TheEditorsProductListsHoldTheProductsOfTheStore()
        {
            string model = ModelWithTargetedDevices();
            TestHost.Host.RunCommand(Editor, model, TextWriter.Null);
            UIDocument uidoc = TestHost.Host.UIApplication.ActiveUIDocument;
            using (var editor = new SiteDesignerSettingsForm(uidoc, uidoc.GetSiteDesignerSettings()))
            {
                editor.Show(); // its Load reads the lists
                Assert.Equal(new long[] { 1201, 1202, 2501 }, SiteDesignerSettingsForm._products.Select(p => p.Id).OrderBy(i => i));
                Assert.Equal(new long[] { 1201, 1202, 2501 }, SiteDesignerSettingsForm._allProducts.Select(p => p.Id).OrderBy(i => i));
            }
        }

        /// <summary>The editor opened a second time on the same model: its scan stores one floor plan map per level, as the
        /// first scan did, not the new maps plus the stored ones of the same levels again.</summary>
        [Fact]
        public void ASecondEditorScanKeepsOneMapPerLevel()
        {
            string model = ModelWithTargetedDevices();
            TestHost.Host.RunCommand(Editor, model, TextWriter.Null);
            var first = TestHost.Host.UIApplication.ActiveUIDocument.GetSavedSiteDesignerSettings().Settings.maps.Select(m => m.id).ToList();
            TestHost.Host.RunCommand(Editor, model, TextWriter.Null);
            var second = TestHost.Host.UIApplication.ActiveUIDocument.GetSavedSiteDesignerSettings().Settings.maps.Select(m => m.id).ToList();

            Assert.NotEmpty(first);
            Assert.Equal(first.OrderBy(i => i), second.OrderBy(i => i));
        }

        /// <summary>A camera placed indoors, with two indoor types and a cone accessory whose keyword (wing) names only an
        /// outdoor type: an indoor type is chosen.</summary>
        [Fact]
        public void TheTypeChosenForACameraIsOfItsEnvironment()
        {
            Document doc = new RevitApp().OpenDocumentFile(TestHost.CopyModel());
            var types = new System.Collections.Generic.List<FamilySymbol>();
            using (var t = new Transaction(doc, "types"))
            {
                t.Start();
                foreach (string name in new[] { "Outdoor Wing", "Indoor A", "Indoor B" })
                    types.Add((FamilySymbol)((FamilySymbol)doc.GetElement(new ElementId(50))).Duplicate(name));
                t.Commit();
            }
            var camera = new SD.SettingsItem { environment = new SD.MountingEnvironment { name = "Indoor" } };
            camera.accessories.Add(new SD.Accessory(null) { category = "Cone mount", modelName = "Wing bracket" });
            var chosen = (FamilySymbol)typeof(Ribbon).Assembly.GetType("FamilySymbolHelper").GetMethod("SelectSymbol").Invoke(null, new object[] { camera, types });
            Assert.Equal("Indoor A", chosen.Name);
        }

        /// <summary>Older-format site settings whose image sensor has a fractional vertical field of view, like its
        /// horizontal one: the angle is read as given.</summary>
        [Fact]
        public void AnImageSensorsFractionalVerticalFovIsRead()
        {
            var settings = Newtonsoft.Json.JsonConvert.DeserializeObject<PelteDex.CommonFunctions.SiteDesigner.Settings.Settings>(
                "{ 'maps': [ { 'installationPoints': [ { 'imageSensors': [ { 'horizontalFov': 60.5, 'verticalFov': 35.98 } ] } ] } ] }");
            Assert.Equal(35.98, settings.maps.Single().installationPoints.Single().imageSensors.Single().verticalFov);
        }

        private static string ModelWithTargetedDevices()
        {
            string model = Part001CommandsTests.ModelWithDesignStandard();
            Document doc = new RevitApp().OpenDocumentFile(model);
            using (var t = new Transaction(doc, "product ids"))
            {
                t.Start();
                // Devices the site designer knows: their types carry a numeric product id.
                foreach (var symbol in new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().Where(f => f.Name == "P3265-LVE" || f.Name == "Q1656-LE"))
                    symbol.LookupParameter("QUAVOTRA ID").Set(symbol.Name == "P3265-LVE" ? "1201" : "2501");
                t.Commit();
            }
            doc.Save();
            return model;
        }

        private static frmSiteDesignerImport Ask(string accessCode, string zip, bool ok, out DialogResult result)
        {
            var form = new frmSiteDesignerImport();
            form.Shown += (s, e) =>
            {
                Field<TextEdit>(form, "uiTextAccessCode").Text = accessCode;
                Field<TextEdit>(form, "uiGuid").Text = zip;
                Field<SimpleButton>(form, ok ? "btnOK" : "btnCancel").PerformClick();
            };
            result = form.ShowDialog();
            return form;
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }
}
