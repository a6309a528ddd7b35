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
using DevExpress.XtraBars;
using PelteDex.CalviRix.Forms.AzureContent;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>
    /// The content manager (frmAzureContent, opened by AzureContentCommand) against Azurite: its tabs list
    /// the blobs of each content container, its Download and Upload buttons move the rows' files between
    /// the local content folder and the blob container; its other bar items are clicked as a user does.
    /// </summary>
    public class ContentManagerTests : IClassFixture<AzuriteStandIn>, IClassFixture<CatalogueStandIn>, IDisposable
    {
        private const string Container = "content-2023";
        private readonly string blobName = "t" + Guid.NewGuid().ToString("N") + ".json";
        private string Stem => Path.GetFileNameWithoutExtension(blobName);
        private List<string> localBefore;

        /// <summary>Removes the test's blobs and the local files it made (the settings' content folders are the user's).</summary>
        public void Dispose()
        {
            HelperFunctions.DeleteBlob(Container, blobName);
            File.Delete(LocalPath());
            if (localBefore == null) return;
            HelperFunctions.DeleteBlob(Container, Stem + ".rfa");
            HelperFunctions.DeleteBlob(Container, "_AxisTypeNames/" + Stem + ".txt");
            HelperFunctions.DeleteBlob("Images", Stem + ".png");
            HelperFunctions.DeleteBlob("AxisInstallers", Stem + ".msi");
            foreach (string file in LocalFiles().Except(localBefore))
                File.Delete(file);
        }

        /// <summary>The files in the tab's local folder, the images folder and the installers folder.</summary>
        private static List<string> LocalFiles() =>
            new[] { Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, Container), PelteDex.PluginSettings.Settings.LocalAzureImagesFolder, PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder }
                .Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*", SearchOption.AllDirectories)).ToList();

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
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(form);

        /// <summary>Clicks the bar item of that designer name.</summary>
        private static void Click(frmAzureContent form, string name) =>
            Field<DevExpress.XtraBars.Ribbon.RibbonControl>(form, "ribbonControl").Items.Cast<BarItem>().Single(i => i.Name == name).PerformClick();

        /// <summary>The container's rows after a click on Reload, each with its local path.</summary>
        private static BindingList<LanvaBexFileItem> Refresh(frmAzureContent form)
        {
            Click(form, "barReloadContent");
            return Rows(form);
        }

        private string LocalPath() => Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, Container, blobName);

        private void UploadAside(string text, string container = Container, string name = null)
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), "PelteDexTests", Path.GetFileName(name ?? blobName)));
            file.Directory.Create();
            File.WriteAllText(file.FullName, text);
            HelperFunctions.UploadBlob(container, name ?? blobName, file, new Dictionary<string, string>(), new BlobItem());
        }

        /// <summary>Stamping the version (the upload's "use file version" off) keeps the accented type names of a
        /// catalogue saved without a byte order mark, as UTF-8 or as ANSI (Windows-1252).</summary>
        [Theory]
        [InlineData(65001)]
        [InlineData(1252)]
        public void StampingTheVersionKeepsTheAccentedTypeNamesOfACatalogueWithoutAMark(int codePage)
        {
            var encoding = System.Text.Encoding.GetEncoding(codePage);
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), "PelteDexTests", Stem + ".txt"));
            file.Directory.Create();
            File.WriteAllBytes(file.FullName, encoding.GetBytes("Type,AXIS Version##OTHER##\r\nCaméra Nord,1\r\n"));
            var catalogue = global::CalviRix.Class.FamilyTypesFile.Read(file);
            Assert.True(catalogue.UpdateVersion("2"));
            catalogue.Save();

            Assert.Equal("Caméra Nord,2", File.ReadAllLines(file.FullName, encoding)[1]);
            file.Delete();
        }

        /// <summary>A row that leaves out its trailing version cell is stamped like the others, and a row
        /// that leaves out only a later cell is written back as long as it was.</summary>
        [Fact]
        public void StampingTheVersionFillsARowWithoutItsTrailingVersionCell()
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), "PelteDexTests", Stem + ".txt"));
            file.Directory.Create();
            File.WriteAllText(file.FullName, "Type,AXIS Version##OTHER##,Note\r\nNord\r\nSud,1\r\n");
            var catalogue = global::CalviRix.Class.FamilyTypesFile.Read(file);
            Assert.True(catalogue.UpdateVersion("2"));
            catalogue.Save();

            Assert.Equal(new[] { "Nord,2", "Sud,2" }, File.ReadAllLines(file.FullName).Skip(1));
            file.Delete();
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
        public void TheDownloadItemsFetchTheTabsTheImagesAndTheInstallersBlobsAndToolTipsReadsTheFamilyTypes()
        {
            localBefore = LocalFiles();
            UploadAside("family", Container, Stem + ".rfa");
            UploadAside("Type,AXIS Version##OTHER##\nT1,1.0\nT2,1.0\n", Container, "_AxisTypeNames/" + Stem + ".txt");
            UploadAside("image", "Images", Stem + ".png");
            UploadAside("installer", "AxisInstallers", Stem + ".msi");
            string image = Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder, Stem + ".png");
            string installer = Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder, Stem + ".msi");
            using (var form = OpenOnContainerTab())
            {
                Click(form, "btnAzureBlobNewFolder");
                Assert.True(Rows(form).Single(r => r.BlobName == Stem + ".rfa").LocalFile.Exists);
                Assert.False(File.Exists(image));
                Click(form, "btnAzureBlobHardReset");
                Assert.True(File.Exists(image));
                Assert.False(File.Exists(installer));
                Click(form, "barAddAxisInstallerItem");
                Assert.True(File.Exists(installer));
                Click(form, "barToolTips");
                LanvaBexFileItem family = Rows(form).Single(r => r.BlobName == Stem + ".rfa");
                Assert.Equal(new[] { "T1", "T2" }, family.FamilyTypeNames);
                Assert.Equal("1.0", family.TypeFileVersion);
                // "Check for missing files" recomputes the status caption that Tool Tips ended with ": COMPLETE".
                Click(form, "barCheckMissingFile");
                Assert.EndsWith("families", Field<BarStaticItem>(form, "statusItem").Caption);
            }
        }

        [Fact]
        public void FileExistenceOnlyDownloadsEachCatalogueItemsHashListIntoTheImagesFolder()
        {
            localBefore = LocalFiles();
            DateTime start = DateTime.UtcNow.AddSeconds(-1);
            string list = Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder, "2501_hash.json");
            using (var form = OpenOnContainerTab())
            {
                Click(form, "barCheckFileExistenceOnly");
                Assert.Contains("catalogs/D25.pln", File.ReadAllText(list));
                Assert.True(File.GetLastWriteTimeUtc(list) >= start);
            }
        }

        [Fact]
        public void RefreshOpensTheSettingsDialogCacheImageDataAsksToConfirmAndBuildFromLocalCacheOpensReplace()
        {
            using (var form = OpenOnContainerTab())
            using (var answerer = new ModalAnswerer(DialogResult.Cancel))
            {
                UploadAside("listed");
                int files = Refresh(form).Count;

                Click(form, "btnAzureBlobRefresh");
                Click(form, "btnAddAxisImageMetaValues");
                Click(form, "creExtractAndBuild");

                // The settings dialog's title and the confirmation's text are hidden strings: the stand-in gives their numbers.
                Assert.Contains("-1962627530", answerer.Titles);
                Assert.Contains("-1962493873" + files + "-1962651270", answerer.Texts);
                var window = Field<frmAzureFindReplace>(form, "FindReplaceForm");
                Assert.Equal(0, Field<DevExpress.XtraTab.XtraTabControl>(window, "xtraTabControl1").SelectedTabPageIndex);
                window.Close();
            }
        }

        /// <summary>Add Axis image meta values on a row whose blob is gone from the store since the listing: its
        /// metadata update fails, so the closing message does not count it as processed.</summary>
        [Fact]
        public void AddingMetaValuesDoesNotCountARowWhoseMetadataUpdateFailed()
        {
            string name = Stem + ".txt", local = Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, Container, name);
            using (var form = OpenOnContainerTab())
            using (var answerer = new ModalAnswerer())
            {
                UploadAside("listed", Container, name);
                Refresh(form);
                HelperFunctions.DeleteBlob(Container, name);
                File.WriteAllText(local, "Type,AXIS Version##OTHER##\nT1,1.0\n");
                try
                {
                    Click(form, "btnAddAxisImageMetaValues");
                    for (DateTime end = DateTime.Now.AddSeconds(20); !answerer.Texts.Any(t => t.EndsWith("-1962493710")) && DateTime.Now < end; )
                        Application.DoEvents(); // the update's result comes back through the message loop

                    // The closing message's text is hidden strings around the count: the stand-in gives their numbers.
                    Assert.Contains("-19624937130-1962493710", answerer.Texts);
                }
                finally { File.Delete(local); }
            }
        }

        [Fact]
        public void ReloadShowsTheContentContainersRowsInItsOwnTabNotInTheAxiscontentTab()
        {
            // "content" is the tail of "axiscontent", whose grid is made first.
            UploadAside("listed", "content");
            try
            {
                using (var form = new frmAzureContent(string.Empty, string.Empty))
                {
                    Call(form, "LoadAzureBlobTabs", form, EventArgs.Empty);
                    var tabs = Field<DevExpress.XtraTab.XtraTabControl>(form, "tabControl");
                    tabs.SelectedTabPage = tabs.TabPages.Single(p => p.Text == "content");
                    Click(form, "barReloadContent");

                    IEnumerable<LanvaBexFileItem> TabRows(string tab) =>
                        (tabs.TabPages.Single(p => p.Text == tab).Controls.OfType<DevExpress.XtraGrid.GridControl>().Single().DataSource as IEnumerable<LanvaBexFileItem>)
                        ?? Enumerable.Empty<LanvaBexFileItem>();
                    Assert.Contains(TabRows("content"), r => r.BlobName == blobName);
                    Assert.DoesNotContain(TabRows("axiscontent"), r => r.BlobName == blobName);
                }
            }
            finally
            {
                HelperFunctions.DeleteBlob("content", blobName);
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
