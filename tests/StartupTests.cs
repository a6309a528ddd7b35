using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using Xunit;
using AppSettings = PelteDex.Properties.Settings;

namespace PelteDex.Tests
{
    public class StartupTests : IClassFixture<CatalogueStandIn>
    {
        [Fact]
        public void OnStartupAddsTheAxisTab()
        {
            Assert.Equal(Result.Succeeded, TestHost.Host.StartupResult);
            Assert.Contains(ComponentManager.Ribbon.Tabs, t => t.Id == "Axis");
        }

        /// <summary>Telemetry's domain identity turned off after the start (the constructor has run): the context
        /// then carries the plain user name.</summary>
        [Fact]
        public void TelemetryWithoutDomainIdentitySendsThePlainUserName()
        {
            Type telemetry = typeof(Ribbon).Assembly.GetType("Telemetry");
            System.Reflection.MethodInfo set = telemetry.GetMethod("SetDomainIdentity");
            set.Invoke(null, new object[] { false });
            try
            {
                var client = (Microsoft.ApplicationInsights.TelemetryClient)telemetry.GetField("client", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
                Assert.Equal(Environment.UserName, client.Context.User.Id);
            }
            finally { set.Invoke(null, new object[] { true }); }
        }

        [Fact]
        public void TheHostRunsACommandOnAModelFileAndSavesIt()
        {
            string model = TestHost.CopyModel();
            File.SetLastWriteTimeUtc(model, new System.DateTime(2000, 1, 1));

            Result result = TestHost.Host.RunCommand("PelteDex.PridaDor.Functions.AxisPinCameraCommand", model, TextWriter.Null);

            Assert.Equal(Result.Succeeded, result);
            Assert.True(File.GetLastWriteTimeUtc(model).Year > 2000);
        }

        [Fact]
        public void TheUpdateCheckOffersTheStandInsVersionOnlyWhenItIsNewerThanTheAddIns()
        {
            Assert.Contains("Axis Plugin Update Available!", UpdateCheckTitles());

            // A catalogue stand-in of its own whose version is the add-in's.
            string data = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N") + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(data));
            File.WriteAllText(data, "{\"versionUpdate\": {\"version\": \"" + typeof(Ribbon).Assembly.GetName().Version + "\"}}");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            object configured = AppSettings.Default["VersionUpdateURL"];
            using (new CatalogueStandIn(port, data))
            {
                AppSettings.Default["VersionUpdateURL"] = $"http://127.0.0.1:{port}/versionupdate/blob/peltedexupdate.json";
                try
                {
                    Assert.Empty(UpdateCheckTitles());
                }
                finally
                {
                    AppSettings.Default["VersionUpdateURL"] = configured;
                }
            }
        }

        [Fact]
        public void AFolderButtonNamesItsFolderAndLoadsItsCommandFromTheAssembly()
        {
            var button = (PushButtonData)typeof(Ribbon).Assembly.GetType("RibbonButtonFactory2").GetMethod("CreateDescribedButton")
                .Invoke(null, new object[] { @"C:\AddIns\PelteDex.dll", "Models" });

            Assert.Equal("Open Models Folder", button.Text);
            Assert.Equal(@"C:\AddIns\PelteDex.dll", button.AssemblyName);
        }

        /// <summary>The titles of the message boxes the update check shows (each answered OK).</summary>
        private static List<string> UpdateCheckTitles()
        {
            using (var answerer = new ModalAnswerer())
            {
                typeof(Ribbon).Assembly.GetType("PelteDex.UpdateChecker").GetMethod("CheckForUpdates").Invoke(null, null);
                return answerer.Titles;
            }
        }
    }
}
