using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using CalviRix.Forms;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>
    /// The content manager (frmAzureContent, opened by AzureContentCommand) against Azurite: its tabs list
    /// the blobs of each content container, its Download and Upload buttons move the rows' files between
    /// the local content folder and the blob container.
    /// </summary>
    public class ContentManagerTests : IClassFixture<AzuriteStandIn>, IDisposable
    {
        private const string Container = "content-2023";
        private readonly string blobName = "t" + Guid.NewGuid().ToString("N") + ".json";

        /// <summary>Removes the test's blob and its local copy (the settings' content folder is the user's).</summary>
        public void Dispose()
        {
            HelperFunctions.DeleteBlob(Container, blobName);
            File.Delete(LocalPath());
        }

        /// <summary>The form as AzureContentCommand makes it, loaded (its Load handler), on the tab of Container.</summary>
        private static frmAzureContent OpenOnContainerTab()
        {
            var form = new frmAzureContent(string.Empty, string.Empty);
            Call(form, "LoadAzureBlobTabs", form, EventArgs.Empty);
            var tabs = Field<DevExpress.XtraTab.XtraTabControl>(form, "tabControl");
            tabs.SelectedTabPage = tabs.TabPages.Single(p => p.Text == Container);
            return form;
        }

        private static BindingList<LanvaBexFileItem> Rows(frmAzureContent form) =>
            Field<BindingList<LanvaBexItemCollection>>(form, "containerItems").Single(c => c.Container == Container).Files;

        private static object Call(object form, string name, params object[] args) =>
            form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>The container's rows after a click on Refresh (ReloadContent), each with its local path.</summary>
        private static BindingList<LanvaBexFileItem> Refresh(frmAzureContent form)
        {
            Call(form, "ReloadContent", null, null);
            return Rows(form);
        }

        private string LocalPath() => Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, Container, blobName);

        private void UploadAside(string text)
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), "PelteDexTests", blobName));
            file.Directory.Create();
            File.WriteAllText(file.FullName, text);
            HelperFunctions.UploadBlob(Container, blobName, file, new Dictionary<string, string>(), new BlobItem());
        }

        [Fact]
        public void RefreshListsTheContainersBlobsAsRowsLinkedToTheLocalContentFolder()
        {
            using (var form = OpenOnContainerTab())
            {
                UploadAside("listed");
                LanvaBexFileItem row = Refresh(form).Single(r => r.BlobName == blobName);

                Assert.Equal(new FileInfo(LocalPath()).FullName, row.LocalFile.FullName);
                Assert.False(row.LocalFile.Exists);
                Assert.Contains(Container, Field<DevExpress.XtraTab.XtraTabControl>(form, "tabControl").TabPages.Select(p => p.Text));
            }
        }

        [Fact]
        public void DownloadWritesTheMarkedRowsBlobIntoTheLocalContentFolder()
        {
            using (var form = OpenOnContainerTab())
            {
                UploadAside("downloaded");
                Refresh(form).Single(r => r.BlobName == blobName).Selected = true;

                Call(form, "DownloadItems", null, null);

                Assert.Equal("downloaded", File.ReadAllText(LocalPath()));
            }
        }

        [Fact]
        public void UploadSendsACheckedLocalOnlyFileToTheContainer()
        {
            using (var form = OpenOnContainerTab())
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LocalPath()));
                File.WriteAllText(LocalPath(), "{}");
                LanvaBexFileItem row = Refresh(form).Single(r => r.LocalFile.Name == blobName);
                Assert.True(string.IsNullOrEmpty(row.Blob.Name));
                row.Selected = true;

                using (new ModalAnswerer())
                {
                    Call(form, "UploadItems", null, null);
                }

                BlobItem listed = HelperFunctions.ListAllBlobs(Container).Blobs.Single(b => b.Name == blobName);
                Assert.Equal(HelperFunctions.CalculateMD5(LocalPath()), listed.Properties.ContentMD5);
            }
        }

        [Fact]
        public void TheCommandOpensTheContentManager()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, TestHost.Host.RunCommand("CalviRix.Class.Commands.AzureContentCommand", TestHost.CopyModel(), output));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("[dialog] Content Manager - Container: content", output.ToString());
        }
    }
}
