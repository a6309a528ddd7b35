using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AzureBlobRestAPI;
using Newtonsoft.Json.Linq;
using PelteDex.CommonFunctions;
using TelnoBex.Classes;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>Part 001's update tool: UpdateToolCommand and the ZalbeNo form it opens (part 008's copy).</summary>
    public class UpdateToolTests : IClassFixture<CatalogueStandIn>, IClassFixture<AzuriteStandIn>
    {
        private const string Folder = "Products/";
        private static readonly string[] ListNames = { "products_online.json", "products_online_ribbon.json" };
        private static readonly string[] FamilyBlobs = { "B12.rfa", "B12.cms" };

        /// <summary>The scan the form runs when shown (and on Rescan Project): one row per placed instance of a catalogue
        /// product, marked for update; the model's other Axis equipment, not in the catalogue, is listed as not found.</summary>
        [Fact]
        public void ScanListsThePlacedCatalogueProductsAndReportsTheOthers()
        {
            UploadCatalogue();
            try
            {
                using (var answerer = new ModalAnswerer())
                using (var form = OpenForm(ModelWithB12Cameras()))
                {
                    Call(form, "RefreshProductGrid", true);

                    var rows = (BindingList<ProductNew>)Call(form, "GetProductNews", form);
                    var placed = new FilteredElementCollector(TestHost.Host.UIApplication.ActiveUIDocument.Document).OfClass(typeof(FamilyInstance))
                        .Cast<FamilyInstance>().Where(i => i.Symbol.FamilyName == "B12").Select(i => i.Id.Value).OrderBy(i => i).ToList();
                    Assert.Equal(2, placed.Count);
                    Assert.Equal(placed, rows.Select(r => r.FamilyInstanceId).OrderBy(i => i));
                    Assert.All(rows, r => Assert.Equal(1201, r.Id));
                    Assert.All(rows, r => Assert.Equal(UpdateType.Update, r.UpdateType));
                    Assert.Contains("Axis Product Not Found In Your Model Equipment:", answerer.Titles);
                }
            }
            finally
            {
                foreach (string name in ListNames.Concat(FamilyBlobs)) HelperFunctions.DeleteBlob(Folder, name);
                ProductCacheService.ClearCache();
            }
        }

        /// <summary>The form's pattern lookup lists the model's fill patterns (example/model.json holds "Solid fill").</summary>
        [Fact]
        public void PatternLookupListsTheModelsFillPatterns()
        {
            var uiApp = TestHost.Host.UIApplication;
            uiApp.OpenAndActivateDocument(TestHost.CopyModel());
            using (var form = new ZalbeNo.ZalbeNo(new ExternalCommandData(uiApp)))
            {
                var lookUp = (DevExpress.XtraEditors.LookUpEdit)typeof(ZalbeNo.ZalbeNo).GetField("patternLookUp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(new[] { "Solid fill" }, ((BindingList<Patterns>)lookUp.Properties.DataSource).Select(p => p.Name));
            }
        }

        /// <summary>Cancel on the command's first message leaves without opening the tool.</summary>
        [Fact]
        public void CancelOnTheOpeningMessageOpensNothing()
        {
            var host = TestHost.Host; // started first: its start-up update message is not this test's to cancel
            using (new ModalAnswerer(DialogResult.Cancel))
                Assert.Equal(Result.Cancelled, host.RunCommand("PelteDex.ZalbeNo.Functions.UpdateToolCommand", TestHost.CopyModel(), TextWriter.Null));
            Assert.Empty(Application.OpenForms.OfType<ZalbeNo.ZalbeNo>());
        }

        private static object Call(ZalbeNo.ZalbeNo form, string name, params object[] args)
        {
            return typeof(ZalbeNo.ZalbeNo).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        /// <summary>The form as UpdateToolCommand creates it (constructor, then GetData) on the model.</summary>
        private static ZalbeNo.ZalbeNo OpenForm(string model)
        {
            var uiApp = TestHost.Host.UIApplication;
            uiApp.OpenAndActivateDocument(model);
            var commandData = new ExternalCommandData(uiApp);
            var form = new ZalbeNo.ZalbeNo(commandData);
            form.GetData(commandData);
            return form;
        }

        /// <summary>A copy of example/model.json plus two placed instances of a type of family "B12": the family file of
        /// the catalogue's product 1201 (Box camera B12).</summary>
        private static string ModelWithB12Cameras()
        {
            string model = TestHost.CopyModel();
            var json = JObject.Parse(File.ReadAllText(model));
            var elements = (JArray)json["elements"];
            elements.Add(JObject.Parse("{\"id\": 90, \"class\": \"FamilySymbol\", \"name\": \"B12-Type\", \"family\": \"B12\", \"category\": \"OST_SecurityDevices\", \"parameters\": {\"QUAVOTRA ID\": \"B12\"}}"));
            foreach (int id in new[] { 91, 92 })
                elements.Add(JObject.Parse("{\"id\": " + id + ", \"class\": \"FamilyInstance\", \"category\": \"OST_SecurityDevices\", \"family\": \"B12\", \"symbol\": \"B12-Type\", \"location\": [" + id + ", 0, 3], \"rotation\": 0.0, \"levelId\": 1}"));
            File.WriteAllText(model, json.ToString());
            return model;
        }

        /// <summary>The catalogue's product list (stubs/CatalogueServer/catalogue.json) and product 1201's family files in
        /// the blob store, where the form's load and scan read them.</summary>
        private static void UploadCatalogue()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string listFile = Path.Combine(folder, "products.json");
            File.WriteAllText(listFile, JObject.Parse(File.ReadAllText(CatalogueFile()))["products"].ToString());
            foreach (string name in ListNames)
                HelperFunctions.UploadBlob(Folder, name, new FileInfo(listFile), null, null);
            foreach (string name in FamilyBlobs)
            {
                string file = Path.Combine(folder, name);
                File.WriteAllText(file, name);
                HelperFunctions.UploadBlob(Folder, name, new FileInfo(file), null, null);
            }
        }

        private static string CatalogueFile([System.Runtime.CompilerServices.CallerFilePath] string thisFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(thisFile)), "stubs", "CatalogueServer", "catalogue.json");
        }
    }
}
