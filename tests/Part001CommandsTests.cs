using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace PelteDex.Tests
{
    /// <summary>Commands of part 001, run as a click on their buttons runs them.</summary>
    public class Part001CommandsTests
    {
        private static readonly Guid SiteDesignerStorage = new Guid("B72C9F27-140D-4AC1-9EBD-7932FA55B388");

        [Fact]
        public void UnpinUnpinsAndUnlocksTheCameraViews()
        {
            string model = TestHost.CopyModel();
            Document doc = new RevitApp().OpenDocumentFile(model);
            ElementId viewId;
            using (var t = new Transaction(doc, "camera view"))
            {
                t.Start();
                View3D view = View3D.CreatePerspective(doc, new ElementId(5L));
                Schema schema = PelteDex.PridaDor.Functions.HelperFunctions.GetOrCreateSchema(new Guid(PelteDex.PridaDor.Functions.HelperFunctions.cameraViewGUID), doc);
                var entity = new Entity(schema);
                entity.Set(schema.GetField(PelteDex.PridaDor.Functions.HelperFunctions.cameraSchemaElementId), new ElementId(20L));
                view.SetEntity(entity);
                view.Pinned = true;
                view.SaveOrientationAndLock();
                viewId = view.Id;
                t.Commit();
            }
            doc.Save();

            Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisUnpinCameraCommand", model, TextWriter.Null));

            var saved = (View3D)new RevitApp().OpenDocumentFile(model).GetElement(viewId);
            Assert.False(saved.Pinned);
            Assert.False(saved.IsLocked);
        }

        [Fact]
        public void ClearDataEmptiesTheSiteDesignerStorageOnlyWhenTheUserSaysYes()
        {
            string declined = ModelWithSiteDesignerJson("{\"scenarios\":[1]}");
            string accepted = ModelWithSiteDesignerJson("{\"scenarios\":[1]}");

            TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaClearDataCommand", declined, TextWriter.Null); // the host clicks OK, not Yes
            using (new ModalAnswerer(DialogResult.Yes))
                Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaClearDataCommand", accepted, TextWriter.Null));

            Assert.Equal("{\"scenarios\":[1]}", SiteDesignerJson(declined));
            Assert.Equal("{}", SiteDesignerJson(accepted));
        }

        [Fact]
        public void TheImportWarningsFormListsEachWarningWithItsTypeAsText()
        {
            var items = new System.Collections.Generic.List<PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem>
            {
                new PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem { itemType = PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItemType.Warning, message = "Camera CAM-01 has no level", ObjectId = 20 },
                new PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem { itemType = PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItemType.Error, message = "Unknown product", ObjectId = 21 },
            };
            using (var form = new PelteDex.PridaDor.Functions.AllaZa.Forms.frmSDImportWarnings("Axis", items))
            {
                var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gridView");
                Assert.Equal("Axis", form.Text);
                Assert.Equal(2, view.RowCount);
                Assert.Equal("Error", view.GetRowCellValue(1, "Type"));
                Assert.Equal("Camera CAM-01 has no level", view.GetRowCellValue(0, "message"));
            }
        }

        [Fact]
        public void TheWaitFormShowsTheProgressSentAndCancelAsksBeforeCancellingTheReporter()
        {
            using (var form = new PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm())
            {
                form.Show();
                var reporter = new PelteDex.PridaDor.Functions.AllaZa.Classes.SDProgressReporter();
                form.ProcessCommand(PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Placing cameras");
                form.ProcessCommand(PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm.WaitFormCommand.SetProgress, 40);
                form.ProcessCommand(PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, reporter);
                Assert.Equal("Placing cameras", Field<Control>(form, "label1").Text);
                Assert.Equal(40, Field<DevExpress.XtraEditors.ProgressBarControl>(form, "progressBarControl1").Position);

                var cancel = Field<DevExpress.XtraEditors.SimpleButton>(form, "simpleButton1");
                using (new ModalAnswerer(DialogResult.No)) cancel.PerformClick();
                Assert.False(reporter.IsCancelled);
                using (new ModalAnswerer(DialogResult.Yes)) cancel.PerformClick();
                Assert.True(reporter.IsCancelled);
                Assert.False(cancel.Enabled);
            }
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(form);

        [Fact]
        public void ImportWithoutADesignStandardStopsBeforeAskingForAFileAndStoresNothing()
        {
            string model = TestHost.CopyModel();
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output); // the host prints the dialogs it answers
            try { Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaImportCommand", model, output)); }
            finally { Console.SetOut(console); }

            Assert.Contains("Design Standard", output.ToString());
            Assert.DoesNotContain("[dialog] AllaZa", output.ToString()); // the file dialog
            Assert.Empty(new FilteredElementCollector(new RevitApp().OpenDocumentFile(model)).OfClass(typeof(DataStorage)));
        }

        [Fact]
        public void TheEditorScansTheModelStoresItsSiteDesignerSettingsAndSaysWhenNoDeviceIsTargeted()
        {
            string model = ModelWithDesignStandard();
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try { Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaEditorCommand", model, output)); }
            finally { Console.SetOut(console); }

            Assert.Contains("This model is not configured for Site Designer", output.ToString());
            Assert.Contains("\"fileType\": \"SiteDesignerSettings\"", SiteDesignerJson(model));
        }

        [Fact]
        public void InOfflineModeTheSiteDesignerButtonsAreDisabledAndTheEditorRunsNoScan()
        {
            string model = ModelWithDesignStandard();
            PelteDex.PluginSettings.Settings.OfflineMode = true; // the product selector's offline toggle, kept as the settings are
            PelteDex.PluginSettings.Settings.Save();
            try
            {
                Assert.False(new PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaImportCommand().IsCommandAvailable(TestHost.Host.UIApplication, new CategorySet()));
                Assert.False(new PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaEditorCommand().IsCommandAvailable(TestHost.Host.UIApplication, new CategorySet()));
                TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaEditorCommand", model, TextWriter.Null);
            }
            finally
            {
                PelteDex.PluginSettings.Settings.OfflineMode = false;
                PelteDex.PluginSettings.Settings.Save();
            }

            Assert.DoesNotContain(new FilteredElementCollector(new RevitApp().OpenDocumentFile(model)).OfClass(typeof(DataStorage)),
                e => e.GetEntity(StorageSchema()).IsValid());
        }

        internal static string ModelWithDesignStandard()
        {
            string model = TestHost.CopyModel();
            Document doc = new RevitApp().OpenDocumentFile(model);
            var guid = new Guid("687b7823-6ce8-47fd-9781-f6616db91066"); // the project settings' storage
            Schema schema = Schema.Lookup(guid);
            if (schema == null)
            {
                var sb = new SchemaBuilder(guid);
                sb.SetSchemaName("AxisProjectSettings");
                sb.AddSimpleField("Version", typeof(int));
                sb.AddSimpleField("JsonPayload", typeof(string));
                sb.AddSimpleField("LastUpdated", typeof(string));
                sb.AddSimpleField("LastUpdatedBy", typeof(string));
                sb.AddSimpleField("CorrelationId", typeof(Guid));
                schema = sb.Finish();
            }
            using (var t = new Transaction(doc, "project settings"))
            {
                t.Start();
                var entity = new Entity(schema);
                entity.Set("JsonPayload", "{\"designStandard\":\"Metric\"}");
                DataStorage.Create(doc).SetEntity(entity);
                t.Commit();
            }
            doc.Save();
            return model;
        }

        private static Schema StorageSchema()
        {
            Schema schema = Schema.Lookup(SiteDesignerStorage);
            if (schema != null) return schema;
            var sb = new SchemaBuilder(SiteDesignerStorage);
            sb.SetSchemaName("AxisCommunicationsAB");
            sb.AddSimpleField("Version", typeof(int));
            sb.AddSimpleField("jsonString", typeof(string));
            sb.AddSimpleField("lastUpdated", typeof(string));
            sb.AddSimpleField("account", typeof(string));
            sb.AddSimpleField("guid", typeof(Guid));
            return sb.Finish();
        }

        private static string ModelWithSiteDesignerJson(string json)
        {
            string model = TestHost.CopyModel();
            Document doc = new RevitApp().OpenDocumentFile(model);
            using (var t = new Transaction(doc, "site designer data"))
            {
                t.Start();
                Schema schema = StorageSchema();
                var entity = new Entity(schema);
                entity.Set(schema.GetField("jsonString"), json);
                DataStorage.Create(doc).SetEntity(entity);
                t.Commit();
            }
            doc.Save();
            return model;
        }

        private static string SiteDesignerJson(string model)
        {
            Schema schema = StorageSchema();
            return new FilteredElementCollector(new RevitApp().OpenDocumentFile(model)).OfClass(typeof(DataStorage))
                .Select(e => e.GetEntity(schema)).Where(e => e.IsValid()).Select(e => e.Get<string>(schema.GetField("jsonString"))).Single();
        }
    }
}
