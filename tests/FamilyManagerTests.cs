using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using CalviRix.Forms;
using DevExpress.XtraBars;
using Xunit;

namespace PelteDex.Tests
{
    public class FamilyManagerTests
    {
        /// <summary>The user opens a saved job (.ffm) holding an update action and runs it: every family of the folder is
        /// saved under the target folder, and the backup copies in the folder are deleted first.</summary>
        [Fact]
        public void RunningASavedJobUpdatesEveryFamilyOfTheFolder()
        {
            string[] saved = RunUpdateJob(true, out string source, "Camera.rfa", "Mount.rfa", "Camera~rvt 2024-01-31 1.rfa");

            Assert.False(File.Exists(Path.Combine(source, "Camera~rvt 2024-01-31 1.rfa")));
            Assert.Equal(new[] { "Camera.rfa", "Mount.rfa" }, saved);
        }

        /// <summary>A job whose project files are not ticked leaves the folder's project files alone: only its families run.</summary>
        [Fact]
        public void AJobWithoutProjectFilesTickedRunsOnlyTheFamilies()
        {
            Assert.Equal(new[] { "Camera.rfa" }, RunUpdateJob(false, out _, "Camera.rfa", "Site.rvt"));
        }

        /// <summary>Saves a job over a folder of the given files (copies of the model) whose update action saves them under
        /// "updated", opens it as the user does (Open File) and runs it; gives the folder and the names saved.</summary>
        private static string[] RunUpdateJob(bool findRvtFiles, out string source, params string[] files)
        {
            string root = Path.GetDirectoryName(TestHost.CopyModel());
            source = Directory.CreateDirectory(Path.Combine(root, "families")).FullName;
            string target = Path.Combine(root, "updated");
            foreach (string file in files)
                File.Copy(Path.Combine(root, "model.json"), Path.Combine(source, file));
            var job = new FamilyManagerDocument { Path = source, FindRvtFiles = findRvtFiles };
            job.Actions.Add(new UpdateAction(1) { SourcePath = source, TargetPath = target });
            string jobFile = Path.Combine(root, "update.ffm");
            Assert.True(job.Save(jobFile));

            using (var form = new FamilyManagerForm(new ExternalCommandData(TestHost.Host.UIApplication)))
            {
                Field<DevExpress.XtraEditors.XtraOpenFileDialog>(form, "actions").FileName = jobFile;
                form.GetType().GetMethod("actions_FileOk", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, new System.ComponentModel.CancelEventArgs() });
                Assert.Equal(source, form.FamilyFolderPath.Text);
                Field<BarButtonItem>(form, "bbiExecuteAction").PerformClick();
            }
            return Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        /// <summary>A folder that does not exist is told to the user and nothing runs; the run button is enabled again.</summary>
        [Fact]
        public void AMissingFolderRunsNothing()
        {
            string root = Path.GetDirectoryName(TestHost.CopyModel());
            string target = Path.Combine(root, "updated");
            var job = new FamilyManagerDocument { Path = Path.Combine(root, "missing") };
            job.Actions.Add(new UpdateAction(1) { SourcePath = job.Path, TargetPath = target });
            string jobFile = Path.Combine(root, "update.ffm");
            job.Save(jobFile);

            using (var form = new FamilyManagerForm(new ExternalCommandData(TestHost.Host.UIApplication)))
            using (var answerer = new ModalAnswerer())
            {
                Field<DevExpress.XtraEditors.XtraOpenFileDialog>(form, "actions").FileName = jobFile;
                form.GetType().GetMethod("actions_FileOk", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, new System.ComponentModel.CancelEventArgs() });
                var run = Field<BarButtonItem>(form, "bbiExecuteAction");
                run.PerformClick();
                Assert.Contains("Directory doesn't exist " + job.Path, answerer.Texts);
                Assert.True(run.Enabled);
            }

            Assert.False(Directory.Exists(target));
        }

        /// <summary>The user edits a shared parameter: picking another group lists that group's definitions, picking one of
        /// them takes its identity from the shared parameter file; OK keeps the edits.</summary>
        [Fact]
        public void EditingASharedParameterTakesTheDefinitionPicked()
        {
            var address = Guid.NewGuid();
            var data = new global::CalviRix.Class.SharedFamilyParameterData { Parameter = string.Empty, Value = string.Empty, Formula = string.Empty, DefinitionGroup = "Camera", DefinitionName = "Lens" };

            DialogResult result = EditParameter(data, address, form =>
            {
                ((DevExpress.XtraEditors.ComboBoxEdit)form.Controls.Find("DefinitionGroup", true)[0]).SelectedItem = "Network";
                var names = (DevExpress.XtraEditors.ComboBoxEdit)form.Controls.Find("DefinitionName", true)[0];
                Assert.Equal(new object[] { "Address" }, names.Properties.Items.Cast<object>().ToArray());
                names.SelectedItem = "Address";
                ((DevExpress.XtraEditors.SimpleButton)form.Controls.Find("SimpleButton1", true)[0]).PerformClick();
            }, out _);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(("Network", "Address", address), (data.DefinitionGroup, data.DefinitionName, data.Guid));
        }

        /// <summary>Cancel gives back the parameter as it was when the form opened.</summary>
        [Fact]
        public void CancelGivesBackTheParameterAsOpened()
        {
            var data = new global::CalviRix.Class.SharedFamilyParameterData { Parameter = string.Empty, Value = string.Empty, Formula = string.Empty, DefinitionGroup = "Camera", DefinitionName = "Mount" };

            DialogResult result = EditParameter(data, Guid.NewGuid(), form =>
            {
                ((DevExpress.XtraEditors.ComboBoxEdit)form.Controls.Find("DefinitionGroup", true)[0]).SelectedItem = "Network";
                ((DevExpress.XtraEditors.SimpleButton)form.Controls.Find("SimpleButton2", true)[0]).PerformClick();
            }, out var kept);

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("Network", data.DefinitionGroup);
            Assert.Equal(("Camera", "Mount"), (kept.DefinitionGroup, kept.DefinitionName));
        }

        /// <summary>Opens the parameter form as the parameter list does, over a shared parameter file with the groups Camera
        /// (Lens, Mount) and Network (Address), and lets the user act once it is shown.</summary>
        private static DialogResult EditParameter(global::CalviRix.Class.SharedFamilyParameterData data, Guid address, Action<EditParameterForm> user,
            out global::CalviRix.Class.SharedFamilyParameterData kept)
        {
            string model = TestHost.CopyModel();
            string file = Path.Combine(Path.GetDirectoryName(model), "shared.txt");
            File.WriteAllLines(file, new[]
            {
                "*GROUP\tID\tNAME", "GROUP\t1\tCamera", "GROUP\t2\tNetwork",
                "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE",
                "PARAM\t" + Guid.NewGuid() + "\tLens\tTEXT\t\t1\t1\t\t1", "PARAM\t" + Guid.NewGuid() + "\tMount\tTEXT\t\t1\t1\t\t1",
                "PARAM\t" + address + "\tAddress\tTEXT\t\t2\t1\t\t1",
            });
            var app = TestHost.Host.Application;
            string before = app.SharedParametersFilename;
            app.SharedParametersFilename = file;
            try
            {
                using (var form = new EditParameterForm(app.OpenDocumentFile(model), data))
                {
                    form.Shown += (s, e) => user(form);
                    var result = form.ShowDialog();
                    kept = (global::CalviRix.Class.SharedFamilyParameterData)form.ParameterDataBase;
                    return result;
                }
            }
            finally { app.SharedParametersFilename = before; }
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
    }
}
