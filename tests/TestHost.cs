using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PelteDexHost;
using Xunit;
using AppSettings = PelteDex.Properties.Settings;

// The add-in and the stand-in host keep static state (the ribbon, the updater registry), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelteDex.Tests
{
    /// <summary>The host of all tests: started once, as the real host starts an add-in once per session.</summary>
    internal static class TestHost
    {
        private static readonly Lazy<Host> host = new Lazy<Host>(() => Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelteDex.addin")));

        public static Host Host => host.Value;

        /// <summary>A fresh copy of example/model.json, for a test to open, change and save.</summary>
        public static string CopyModel()
        {
            string path = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"), "model.json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.json"), path);
            return path;
        }
    }
    /// <summary>
    /// The test run's settings, as the host example's config (PelteDexHost.exe.config) sets them: under Mono the add-in's
    /// settings read the config of the entry program, which a test run lacks, so the settings whose defaults are outside
    /// addresses are pointed at the catalogue stand-in before any test runs.
    /// </summary>
    internal static class TestSettings
    {
        [ModuleInitializer]
        internal static void PointAtStandIns()
        {
            AppSettings.Default["VersionUpdateURL"] = $"http://127.0.0.1:{CatalogueStandIn.ServerPort}/versionupdate/blob/peltedexupdate.json";
            AppSettings.Default["InstallerFilesURL"] = $"http://127.0.0.1:{CatalogueStandIn.ServerPort}/installerfiles/";
        }
    }

    /// <summary>Answers the modal dialogs shown meanwhile, before the host's own answerer clicks OK, keeping their titles and texts.</summary>
    internal sealed class ModalAnswerer : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Titles = new List<string>();
        public readonly List<string> Texts = new List<string>();

        public ModalAnswerer(DialogResult answer = DialogResult.OK)
        {
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    Titles.Add(box.Text);
                    Texts.AddRange(box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string))
                        .Select(f => (string)f.GetValue(box)).Where(t => !string.IsNullOrEmpty(t)));
                    box.DialogResult = answer;
                    box.Close();
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Stop(); timer.Dispose(); }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's module-initializer attribute, which .NET Framework 4.8 lacks.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
