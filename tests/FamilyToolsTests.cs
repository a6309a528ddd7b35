using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Forms;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The family tools of the internal panel, on a folder of two family files.</summary>
    public class FamilyToolsTests
    {
        private const string SharedGuid = "5a1f6e2c-0000-4000-8000-00000000c0de";

        /// <summary>A folder holding A.rfa and B.rfa: both have the shared "Axis Code" and a "Width";
        /// A has two types whose "Dis_WhiteRoom" is 1 and 0.</summary>
        private static string FamilyFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "A.rfa"), (@"{ 'isFamilyDocument': true, 'elements': [],
  'family': { 'name': 'A', 'category': 'OST_SecurityDevices' },
  'familyParameters': [ { 'name': 'Axis Code', 'type': 'String', 'guid': '" + SharedGuid + @"' }, { 'name': 'Width', 'type': 'Double' }, { 'name': 'Dis_WhiteRoom', 'type': 'Integer' } ],
  'familyTypes': [ { 'name': 'A1', 'values': { 'Dis_WhiteRoom': 1 } }, { 'name': 'A2', 'values': { 'Dis_WhiteRoom': 0 } } ], 'currentType': 'A1' }").Replace('\'', '"'));
            File.WriteAllText(Path.Combine(dir, "B.rfa"), (@"{ 'isFamilyDocument': true, 'elements': [],
  'family': { 'name': 'B', 'category': 'OST_SecurityDevices' },
  'familyParameters': [ { 'name': 'Axis Code', 'type': 'String', 'guid': '" + SharedGuid + @"' }, { 'name': 'Width', 'type': 'Double' } ],
  'familyTypes': [ { 'name': 'B1', 'values': { } } ], 'currentType': 'B1' }").Replace('\'', '"'));
            return dir;
        }

        private static object Field(object form, string name) =>
            form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);

        private static void Click(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });

        [Fact]
        public void UpdateParametersFillListsEachParameterOnceAndClearsTheWhiteRoomFlag()
        {
            string dir = FamilyFolder();
            using (var form = new frmUpdateParameter(new ExternalCommandData(TestHost.Host.UIApplication)))
            {
                form.Path.EditValue = dir;
                Click(form, "btnFill_Click");

                var rows = (BindingList<FamilyParameterNew>)((DevExpress.XtraGrid.GridControl)Field(form, "gridControl1")).DataSource;
                Assert.Equal(2, rows.Single(r => r.DefinitionName == "Axis Code").Files.Distinct().Count());
                Assert.Equal(2, rows.Single(r => r.DefinitionName == "Width").Files.Distinct().Count());
            }
            Document a = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Path.Combine(dir, "A.rfa"));
            FamilyParameter whiteRoom = a.FamilyManager.get_Parameter("Dis_WhiteRoom");
            Assert.All(a.FamilyManager.Types.Cast<FamilyType>(), t => Assert.Equal(0, t.AsInteger(whiteRoom)));
        }

        [Fact]
        public void UpdateParametersFillWithNoFolderKeepsTheGridEmpty()
        {
            using (var form = new frmUpdateParameter(new ExternalCommandData(TestHost.Host.UIApplication)))
            {
                form.Path.EditValue = Path.Combine(Path.GetTempPath(), "PelteDexTests", "no such folder");
                Click(form, "btnFill_Click");

                Assert.Null(((DevExpress.XtraGrid.GridControl)Field(form, "gridControl1")).DataSource);
            }
        }
        [Fact]
        public void ReorderAppliesTheOrderTheFormHoldsToEachFamilyOfTheFolder()
        {
            string dir = FamilyFolder();
            var data = new ExternalCommandData(TestHost.Host.UIApplication);
            using (var form = new frmReorderParameters(data))
            {
                form.Path.EditValue = dir;
                Click(form, "getPathParamsButton_Click");

                global::CalviRix.Class.FamParameterGroup group = Assert.Single(form.OrderedParameters);
                Assert.Equal(new[] { "Axis Code", "Width", "Dis_WhiteRoom" }, group.parameters.Select(p => p.Name));

                // What the move buttons do: put the last parameter first; then OK, which the command follows.
                var last = group.parameters.Last();
                group.parameters.Remove(last);
                group.parameters.Insert(0, last);
                typeof(global::CalviRix.Class.Commands.ReorderFamilyParametersCommand).GetMethod("ProcessFile", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { data, form.OrderedParameters.ToList(), new FileInfo(Path.Combine(dir, "A.rfa")) });
            }
            Document a = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Path.Combine(dir, "A.rfa"));
            Assert.Equal(new[] { "Dis_WhiteRoom", "Axis Code", "Width" }, a.FamilyManager.GetParameters().Select(p => p.Definition.Name));
        }

        /// <summary>The family update form: "Save Config" asks where to save the settings, "Load Config" which file to open.</summary>
        [Fact]
        public void FamilyUpdateSaveConfigAsksWhereToSaveAndLoadConfigWhichFileToOpen()
        {
            var console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);   // the host prints the title of each dialog it closes
            try
            {
                using (FormUser.WhenShown<frmFamilyUpdate>(form =>
                {
                    ((DevExpress.XtraEditors.SimpleButton)Field(form, "xtraTabPage2")).PerformClick();   // Save Config
                    ((DevExpress.XtraEditors.SimpleButton)Field(form, "xtraTabPage3")).PerformClick();   // Load Config
                    form.Close();
                }))
                    Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("CalviRix.Class.Commands.UpdateFamilyCommand", TestHost.CopyModel(), TextWriter.Null));
            }
            finally { Console.SetOut(console); }

            Assert.Equal(new[] { "Save Configuration to File...", "Open Configuration File..." },
                printed.ToString().Split('\n').Where(l => l.Contains("Configuration")).Select(l => l.Substring(9, l.IndexOf(" -> ") - 9)));
        }

        /// <summary>The family update links a nested instance's parameter to the family parameter when the identity parameter
        /// the row names is blank on the instance and the row's identity value is blank as well.</summary>
        [Fact]
        public void FamilyUpdateLinksANestedInstanceWhoseIdentityParameterIsBlank()
        {
            string dir = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Dome.rfa");
            File.WriteAllText(path, @"{ 'isFamilyDocument': true, 'family': { 'name': 'Dome', 'category': 'OST_SecurityDevices' },
  'familyParameters': [ { 'name': 'Camera FOV', 'type': 'Double' } ], 'familyTypes': [ { 'name': 'Default' } ],
  'elements': [ { 'id': 10, 'class': 'FamilyInstance', 'category': 'OST_GenericModel', 'family': '3D - Viewing Cone', 'symbol': 'Cone',
    'location': [ 0.0, 0.0, 0.0 ], 'parameters': { 'FOV': 1.5, 'Mark': null } } ] }".Replace('\'', '"'));
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(path);
            var row = new AssociateParameter { NestedFamily = "3D - Viewing Cone", NestedFamilyParameter = "FOV", Parameter = "Camera FOV", IdentityParameter = "Mark", IdentityParameterValue = "" };

            using (var form = new frmFamilyUpdate(new ExternalCommandData(TestHost.Host.UIApplication)))
                form.GetType().GetMethod("ProcessAssociateParameter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { doc, row });

            FamilyInstance cone = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            Assert.Equal("Camera FOV", doc.FamilyManager.GetAssociatedFamilyParameter(cone.LookupParameter("FOV"))?.Definition.Name);
        }
    }
}
