using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The plugin settings dialog (PluginSettingsForm) as its commands open it.</summary>
    public class PluginSettingsTests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>Each command that opens the settings opens them on its own page; the design standard prompt, answered Yes, on the project page.</summary>
        [Fact]
        public void TheSettingsOpenOnThePageTheirCommandAsksFor()
        {
            using (var user = new ModalAnswerer(DialogResult.Yes))
            {
                foreach (string command in new[] { "PelteDex.PridaDor.Functions.AxisSettingsCommand", "PelteDex.PridaDor.Functions.AxisCollisionDomainSettingsCommand",
                    "PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaImportCommand" })
                    Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand(command, TestHost.CopyModel(), TextWriter.Null));

                Assert.Equal(new[] { "3D View", "Collision Categories", "Design Standard erforderlich", "Project Settings" }, user.Titles);
            }
        }

        /// <summary>"Temporarily disable updaters" ticked and kept with OK shows ticked when the settings are opened in the next session.</summary>
        [Fact]
        public void ASettingKeptWithOkShowsInTheNextSession()
        {
            bool before = Global.TemporarilyDisableUpdaters;
            var shown = new List<bool>();
            foreach (bool tick in new[] { true, before })
            {
                Global.TemporarilyDisableUpdaters = false;   // a new session starts from the default
                using (FormUser.WhenShown<PluginSettingsForm>(form =>
                {
                    ISettingView view = form.ViewManager.AllViews.First(v => v.ViewName == "GeneralSettings");
                    var box = Field<CheckEdit>(view, "chkTemporarilyDisableUpdaters");
                    shown.Add(box.Checked);
                    box.Checked = tick;
                    Field<SimpleButton>(form, "btnOK").PerformClick();
                }))
                    TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisSettingsCommand", TestHost.CopyModel(), TextWriter.Null);
            }
            Global.TemporarilyDisableUpdaters = before;

            Assert.True(shown[1]);
        }

        /// <summary>The project page as built for a model without project settings, its design standard box empty: picking the legacy
        /// standard saves it in the model.</summary>
        [Fact]
        public void PickingTheLegacyStandardInAnEmptyBoxSavesIt()
        {
            TestHost.Host.UIApplication.OpenAndActivateDocument(TestHost.CopyModel());
            var data = new ExternalCommandData(TestHost.Host.UIApplication);
            using (var view = new PelteDex.PluginSettings.Views.ProjectSettingsView(
                (PelteDex.PluginSettings.Core.Services.ISettingsStorageService)System.Activator.CreateInstance(typeof(ProjectSettingsData).Assembly.GetType("RegistrySettingsStorageService"), true), data))
            {
                Assert.Null(Field<LookUpEdit>(view, "lueDesignOption").EditValue);
                Field<LookUpEdit>(view, "lueDesignOption").EditValue = "DoriLegacy";
            }
            Assert.True(PelteDex.PluginSettings.Core.Services.DocumentContextService.HasProjectSettings(data));
        }

        /// <summary>Saving all pages when one page fails to write: the failure reaches the caller.</summary>
        [Fact]
        public void APageThatFailsToSaveIsReportedWhenAllPagesAreSaved()
        {
            var manager = (PelteDex.PluginSettings.Core.Managers.IViewManager)System.Activator.CreateInstance(
                typeof(ProjectSettingsData).Assembly.GetType("SettingViewManager"), new PanelControl());
            manager.RegisterView(new FailingView());

            Assert.Throws<IOException>(() => manager.SaveAllViews());
        }

        private sealed class FailingView : UserControl, ISettingView
        {
            public string ViewName => "Failing";
            public string ViewDisplayName => ViewName;
            public UserControl ViewControl => this;
            public bool HasUnsavedChanges => true;
            public void LoadSettings() { }
            public void SaveSettings() => throw new IOException("write error");
            public void ResetSettings() { }
            public bool ValidateSettings() => true;
            public bool ValidateSettings(out string validationMessage) { validationMessage = ""; return true; }
            public event System.EventHandler SettingsChanged { add { } remove { } }
            public event System.EventHandler ValidationStateChanged { add { } remove { } }
        }

        /// <summary>Project settings saved in a model by ProjectSettingsStorage load back from it.</summary>
        [Fact]
        public void ProjectSettingsSavedInAModelLoadBack()
        {
            var storage = typeof(ProjectSettingsData).Assembly.GetType("ProjectSettingsStorage");
            var doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(TestHost.CopyModel());
            storage.GetMethod("SaveProjectSettings").Invoke(null, new object[] { doc, new ProjectSettingsData { DesignStandard = "Dori" } });
            Assert.Equal("Dori", ((ProjectSettingsData)storage.GetMethod("LoadProjectSettings").Invoke(null, new object[] { doc })).DesignStandard);
        }
    }
}
