using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Class;
using CalviRix.Class.Enums;
using CalviRix.Forms;
using DevExpress.XtraBars;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The family commands of part 003 (CalviRix.Class.Commands), run as a click on their buttons runs them.</summary>
    public class FamilyCommandsTests
    {
        /// <summary>A family file: a family parameter (when given) and a nested viewing instance with its FOV parameter.</summary>
        private static void WriteFamily(string path, string familyParameter)
        {
            var family = new JObject
            {
                ["title"] = Path.GetFileNameWithoutExtension(path),
                ["isFamilyDocument"] = true,
                ["family"] = new JObject { ["name"] = Path.GetFileNameWithoutExtension(path), ["category"] = "OST_SecurityDevices" },
                ["familyParameters"] = familyParameter == null ? new JArray() : new JArray(new JObject { ["name"] = familyParameter, ["type"] = "Double" }),
                ["familyTypes"] = new JArray(new JObject { ["name"] = "Default" }),
                ["elements"] = new JArray(new JObject
                {
                    ["id"] = 10, ["class"] = "FamilyInstance", ["category"] = "OST_GenericModel", ["family"] = "3D - Viewing Cone", ["symbol"] = "Cone",
                    ["location"] = new JArray(0.0, 0.0, 0.0), ["parameters"] = new JObject { ["FOV"] = 1.5 },
                }),
            };
            File.WriteAllText(path, family.ToString());
        }

        private static JArray Associated(string path) =>
            (JObject.Parse(File.ReadAllText(path))["familyParameters"] as JArray)?.OfType<JObject>().FirstOrDefault()?["associated"] as JArray;

        /// <summary>The user picks a folder and names the family parameter and the viewing cone's parameter: in every family
        /// of the folder that has both, the cone's parameter follows the family parameter; a family without it is left as it was.</summary>
        [Fact]
        public void AssociateFamilyParameterLinksTheViewingConeParameterInEveryFamilyOfTheFolder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(TestHost.CopyModel()), "families")).FullName;
            WriteFamily(Path.Combine(folder, "Dome.rfa"), "Camera FOV");
            WriteFamily(Path.Combine(folder, "Bullet.rfa"), "Camera FOV");
            WriteFamily(Path.Combine(folder, "Mount.rfa"), null);
            string mount = File.ReadAllText(Path.Combine(folder, "Mount.rfa"));

            using (FormUser.WhenShown<frmAssociateFamilyParameter>(form =>
            {
                form.Path.EditValue = folder;
                form.FamilyParameter.EditValue = "Camera FOV";
                form.FOVParameter.EditValue = "FOV";
                ((DevExpress.XtraEditors.SimpleButton)form.Controls.Find("OK", true)[0]).PerformClick();
            }))
            {
                Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("CalviRix.Class.Commands.AssociateFamilyParameterCommand", TestHost.CopyModel(), TextWriter.Null));
            }

            foreach (string name in new[] { "Dome.rfa", "Bullet.rfa" })
            {
                JObject link = (JObject)Assert.Single(Associated(Path.Combine(folder, name)));
                Assert.Equal((10L, "FOV"), ((long)link["elementId"], (string)link["parameter"]));
            }
            Assert.Equal(mount, File.ReadAllText(Path.Combine(folder, "Mount.rfa")));
        }

        /// <summary>The add-parameters command opens its form over the host's shared parameter file. The user adds a plain row,
        /// a row marking a parameter for removal and a shared row, saves the list and opens it again (which links the shared row
        /// to its definition), and clicks Add Parameters: every family of the folder gets both parameters and loses the marked one.</summary>
        [Fact]
        public void AddParametersAddsThePlainAndTheSharedRowToEveryFamilyOfTheFolder()
        {
            string model = TestHost.CopyModel();
            string shared = Path.Combine(Path.GetDirectoryName(model), "shared.txt"), list = Path.Combine(Path.GetDirectoryName(model), "rows.xml");
            Guid lens = Guid.NewGuid();
            File.WriteAllLines(shared, new[] { "*GROUP\tID\tNAME", "GROUP\t1\tCamera", "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE",
                "PARAM\t" + lens + "\tLens\tTEXT\t\t1\t1\t\t1" });
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(model), "families")).FullName;
            WriteFamily(Path.Combine(folder, "Dome.rfa"), "Old");
            WriteFamily(Path.Combine(folder, "Bullet.rfa"), "Old");
            var app = TestHost.Host.Application;
            string before = app.SharedParametersFilename;
            DefinitionFile opened = null;
            using (FormUser.WhenShown<frmAddParameters>(form =>
            {
                opened = Field<DefinitionFile>(form, "sharedParameterFile");
                form.Path.EditValue = folder;
                Field<BarButtonItem>(form, "CreateFamilyParameterCommand").PerformClick();
                Field<BarButtonItem>(form, "CreateFamilyParameterCommand").PerformClick();
                Field<BarButtonItem>(form, "CreateSharedParameterCommand").PerformClick();
                var rows = Field<BindingList<ParameterDataBase>>(form, "ParameterList");
                var height = (FamilyParameterData)rows[0];
                (height.Parameter, height.Type, height.InstanceParameter) = ("Mount Height", SpecTypeEnum.Length, true);
                (rows[1].Parameter, rows[1].RemoveParameter) = ("Old", true);
                foreach (ParameterDataBase row in rows) row.Selected = true;
                Field<BarButtonItem>(form, "SaveCommand").PerformClick();
                Field<BarButtonItem>(form, "OpenCommand").PerformClick();
                Field<BarButtonItem>(form, "AddDirectory").PerformClick();
                form.Close();
            }))
            {
                try
                {
                    app.SharedParametersFilename = shared;
                    Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("CalviRix.Class.Commands.AddParameterCommandNew", model, TextWriter.Null, list));
                }
                finally
                {
                    app.SharedParametersFilename = before;
                }
            }

            Assert.Equal(shared, opened.Filename);
            foreach (string name in new[] { "Dome.rfa", "Bullet.rfa" })
            {
                var parameters = ((JArray)JObject.Parse(File.ReadAllText(Path.Combine(folder, name)))["familyParameters"]).ToDictionary(p => (string)p["name"]);
                Assert.Equal(new[] { "Mount Height", "Lens" }, parameters.Keys);
                Assert.Equal((true, SpecTypeId.Length.TypeId), ((bool)parameters["Mount Height"]["instance"], (string)parameters["Mount Height"]["spec"]));
                Assert.Equal(lens.ToString(), (string)parameters["Lens"]["guid"]);
            }
        }

        /// <summary>A shared row made with the toolbar takes the first definition of the shared parameter file, and
        /// Add Parameters adds that definition to the family.</summary>
        [Fact]
        public void AddParametersAddsASharedRowMadeWithTheToolbar()
        {
            string model = TestHost.CopyModel(), shared = Path.Combine(Path.GetDirectoryName(model), "shared.txt");
            Guid lens = Guid.NewGuid();
            File.WriteAllLines(shared, new[] { "*GROUP\tID\tNAME", "GROUP\t1\tCamera", "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE",
                "PARAM\t" + lens + "\tLens\tTEXT\t\t1\t1\t\t1" });
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(model), "families")).FullName;
            WriteFamily(Path.Combine(folder, "Dome.rfa"), null);
            var app = TestHost.Host.Application;
            string before = app.SharedParametersFilename;
            using (FormUser.WhenShown<frmAddParameters>(form =>
            {
                form.Path.EditValue = folder;
                Field<BarButtonItem>(form, "CreateSharedParameterCommand").PerformClick();
                Field<BindingList<ParameterDataBase>>(form, "ParameterList")[0].Selected = true;
                Field<BarButtonItem>(form, "AddDirectory").PerformClick();
                form.Close();
            }))
            {
                try
                {
                    app.SharedParametersFilename = shared;
                    Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("CalviRix.Class.Commands.AddParameterCommandNew", model, TextWriter.Null));
                }
                finally
                {
                    app.SharedParametersFilename = before;
                }
            }

            var added = (JObject)Assert.Single((JArray)JObject.Parse(File.ReadAllText(Path.Combine(folder, "Dome.rfa")))["familyParameters"]);
            Assert.Equal(("Lens", lens.ToString()), ((string)added["name"], (string)added["guid"]));
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);

        /// <summary>The family manager command opens the family manager over the host's command data. Of its file items,
        /// Open File asks which job to open, Save All where to save the job (both closed here) and New starts an empty job.</summary>
        [Fact]
        public void FamilyManagerCommandOpensTheFamilyManager()
        {
            string shown = null, folder = null;
            var printed = new StringWriter();
            using (FormUser.WhenShown<FamilyManagerForm>(form =>
            {
                shown = form.Text;
                form.FamilyFolderPath.Text = Path.GetTempPath();
                var console = Console.Out;
                Console.SetOut(printed);   // the host prints the title of each dialog it closes
                try
                {
                    Field<BarButtonItem>(form, "bbiOpenFile").PerformClick();
                    Field<BarButtonItem>(form, "bbiSave").PerformClick();
                }
                finally { Console.SetOut(console); }
                Field<BarButtonItem>(form, "bbiNewActions").PerformClick();
                folder = form.FamilyFolderPath.Text;
                form.Close();
            }))
            {
                Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("CalviRix.Class.Commands.FamilyManagerCommand", TestHost.CopyModel(), TextWriter.Null));
            }

            Assert.Equal("Family Manager", shown);
            Assert.Equal(new[] { "[dialog] Open -> OK", "[dialog] Save As -> OK" }, printed.ToString().Split('\n').Where(l => l.Contains(" -> ") && !l.Contains(shown)));
            Assert.Equal(string.Empty, folder);
        }
    }
}
