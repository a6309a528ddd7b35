using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Newtonsoft.Json.Linq;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;
using Settings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Settings;

namespace PelteDex.Tests
{
    public class SiteDesignerConfigurationTests
    {
        /// <summary>The site designer configuration screen lists the plans in the folders of the project browser (the
        /// 3D view is left out), checks the plan a cached map is linked to, and Apply gives the checked plans.</summary>
        [Fact]
        public void TheScreenListsPlansInBrowserFoldersChecksTheMappedOneAndApplyGivesIt()
        {
            string model = TestHost.CopyModel();
            JObject json = JObject.Parse(File.ReadAllText(model));
            var elements = (JArray)json["elements"];
            elements.Add(JObject.Parse("{ 'id': 90, 'class': 'ViewPlan', 'name': 'Level 2', 'viewType': 'FloorPlan', 'parameters': { 'Discipline': 'Security' } }"));
            elements.Add(JObject.Parse("{ 'id': 91, 'class': 'BrowserOrganization', 'name': 'Discipline', 'browserFor': 'Views', 'groupBy': [ 'Discipline' ] }"));
            File.WriteAllText(model, json.ToString());
            Document doc = new RevitApp().OpenDocumentFile(model);
            var cached = new SiteDesignerSettings { Settings = new Settings { maps = new List<Map> { new Map { linkedId = "site:" + doc.GetElement(new ElementId(90)).UniqueId } } } };

            using (var form = new SiteDesignerConfigurationForm(doc, cached))
            using (var timer = new Timer { Interval = 50 })
            {
                List<string> listed = null, checkedNames = null;
                string folder = null;
                timer.Tick += delegate
                {
                    if (!form.Visible) return;
                    timer.Stop();
                    var tree = form.ViewsSelection;
                    string Name(TreeListNode n) => ((ViewListItem)tree.GetDataRecordByNode(n)).Name;
                    var nodes = tree.GetNodeList().ToList();
                    listed = nodes.Select(Name).ToList();
                    checkedNames = tree.GetAllCheckedNodes().Select(Name).ToList();
                    folder = Name(nodes.First(n => Name(n) == "Level 2").ParentNode);
                    ((SimpleButton)typeof(SiteDesignerConfigurationForm).GetField("applyButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).PerformClick();
                };
                timer.Start();

                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Contains("Level 1", listed);
                Assert.DoesNotContain("{3D}", listed);
                Assert.Equal("Security", folder);
                Assert.Equal(new[] { "Level 2" }, checkedNames);
                Assert.Equal(new[] { "Level 2" }, form.SelectedViews.Select(v => v.Name));
            }
        }
    }
}
