using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using Xunit;
using AppSettings = PelteDex.Properties.Settings;
using BlobGlobal = AzureBlobRestAPI.DataTypes.Classes.Global;

namespace PelteDex.Tests
{
    /// <summary>
    /// Test fixture: the storage emulator Azurite (stubs/azurite/start.sh) with the container the add-in's
    /// BlobContainerURL setting defaults to, started when its port is closed and stopped at the end if
    /// this fixture started it.
    /// </summary>
    public sealed class AzuriteStandIn : IDisposable
    {
        private static readonly string RunDir = Path.Combine(Path.GetTempPath(), "azurite-stand-in-tests");
        private readonly bool started;

        public AzuriteStandIn()
        {
            bool running = Listening(10000);
            // start.sh starts it only when the port is closed, and in either case creates the container.
            var start = new ProcessStartInfo("bash", $"\"{Script("start.sh")}\"") { UseShellExecute = false };
            start.EnvironmentVariables["RUN_DIR"] = RunDir;
            using (var process = Process.Start(start))
            {
                process.WaitForExit(120000);
            }
            started = !running && Listening(10000);
        }

        private static bool Listening(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync("127.0.0.1", port).Wait(500) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Script(string name, [CallerFilePath] string thisFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(thisFile)), "stubs", "azurite", name);
        }

        public void Dispose()
        {
            if (started)
            {
                var stop = new ProcessStartInfo("bash", $"\"{Script("stop.sh")}\"") { UseShellExecute = false };
                stop.EnvironmentVariables["RUN_DIR"] = RunDir;
                using (var process = Process.Start(stop))
                {
                    process.WaitForExit(10000);
                }
            }
        }
    }

    /// <summary>
    /// AzureBlobRestAPI, the blob client of the content manager, against Azurite: each job as the
    /// content manager (frmAzureContent) does it, on a fresh content folder ("container") of the
    /// environment's blob container.
    /// </summary>
    public class BlobStorageTests : IClassFixture<AzuriteStandIn>
    {
        private readonly string container = "c" + Guid.NewGuid().ToString("N");
        private readonly string contentFolder = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"));

        public BlobStorageTests()
        {
            PelteDex.RenraBex.Settings.LocalAzureContentFolder = contentFolder;
            BlobGlobal.SetEnvironment(AzureEnvironment.Jt);
        }

        /// <summary>The content manager's upload: a local-only row (empty BlobItem) named after its file.</summary>
        private LanvaBexFileItem Upload(string fileName, string text, string familyName, string version)
        {
            var local = new FileInfo(Path.Combine(contentFolder, container, fileName));
            local.Directory.Create();
            File.WriteAllText(local.FullName, text);
            var item = new LanvaBexFileItem(new BlobItem()) { LocalFile = local, Version = version, Id = "42" };
            item.FamilyName = familyName;
            item.FamilyTypeNames = new[] { "600x600", "900x900" }.ToList();
            if (string.IsNullOrEmpty(item.BlobName))
            {
                item.BlobName = item.LocalFile.Name;
            }
            HelperFunctions.UploadBlob(container, item.BlobName, item.LocalFile, item.Metadata, item.Blob);
            return item;
        }

        [Fact]
        public void UploadingALocalFileMakesItsRowABlobWithTheFilesHashAndMetadata()
        {
            LanvaBexFileItem item = Upload("Door_rfa", "door family", "Door", "3");

            Assert.Equal("Door_rfa", item.Blob.Name);
            Assert.Equal(HelperFunctions.CalculateMD5(item.LocalFile.FullName), item.Blob.Properties.ContentMD5);
            BlobItem listed = HelperFunctions.ListAllBlobs(container).Blobs.Single();
            Assert.Equal(item.Blob.Properties.ContentMD5, listed.Properties.ContentMD5);
            Assert.Equal("Door", listed.Metadata["FamilyName"]);
            Assert.Equal("600x600,900x900", listed.Metadata["FamilyTypes"]);
        }

        [Fact]
        public void ListingAContainerGivesOneRowPerBlobWithItsMetadataAndLocalPath()
        {
            Upload("Door_rfa", "door family", "Door", "3");
            Upload("Window_rfa", "window family", "Window", "5");

            BlobListResponse response = HelperFunctions.ListAllBlobs(container);
            var rows = HelperFunctions.LanvaBexItemsfromBlobItems(response.Blobs);
            var folder = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, container));
            foreach (var row in rows)
            {
                row.LocalFile = new FileInfo(Path.Combine(folder.FullName, row.BlobName));
            }

            Assert.Null(response.Exception);
            Assert.Equal(new[] { "Door", "Window" }, rows.Select(r => r.FamilyName).OrderBy(n => n));
            LanvaBexFileItem window = rows.Single(r => r.FamilyName == "Window");
            Assert.Equal("5", window.Version);
            Assert.Equal("Window.rfa", window.FamilyFileName);
            Assert.Equal(new[] { "600x600", "900x900" }, window.FamilyTypeNames);
            Assert.Equal(Path.Combine(folder.FullName, "Window_rfa"), window.LocalFile.FullName);
        }

        [Fact]
        public void DownloadingARowWritesTheBlobIntoTheLocalContentFolderAndSkipsAnUnchangedCopy()
        {
            Upload("Door_rfa", "door family", "Door", "3");
            LanvaBexFileItem row = HelperFunctions.LanvaBexItemsfromBlobItems(HelperFunctions.ListAllBlobs(container).Blobs).Single();
            string downloadFolder = Path.Combine(Path.GetTempPath(), "PelteDexTests", Guid.NewGuid().ToString("N"), container);
            row.LocalFile = new FileInfo(Path.Combine(downloadFolder, row.BlobName));

            row.Metadata = HelperFunctions.DownloadBlob(container, row, out bool downloaded, null);
            bool again;
            HelperFunctions.DownloadBlob(container, row, out again, row.LocalFile);

            Assert.True(downloaded);
            Assert.Equal("door family", File.ReadAllText(row.LocalFile.FullName));
            Assert.Equal("Door", row.FamilyName);
            Assert.False(again);
        }

        [Fact]
        public void AMissingContainerOrARefusedTokenComesBackAsTheListingsErrorNotAThrow()
        {
            BlobGlobal.ContainerUrls[AzureEnvironment.Jt] = AppSettings.Default.BlobContainerURL + "-missing";
            BlobListResponse missing;
            try
            {
                missing = HelperFunctions.ListAllBlobs(container);
            }
            finally
            {
                BlobGlobal.ContainerUrls[AzureEnvironment.Jt] = AppSettings.Default.BlobContainerURL;
            }
            BlobGlobal.OverrideSASToken("sv=2020-10-02&ss=b&srt=sco&sp=rl&se=2099-12-31T00%3A00%3A00Z&sig=AAAA");
            BlobListResponse refused;
            try
            {
                refused = HelperFunctions.ListAllBlobs(container);
            }
            finally
            {
                BlobGlobal.OverrideSASToken(AppSettings.Default.BlobSasToken);
            }

            Assert.Contains("ContainerNotFound", missing.Exception.Message);
            Assert.Empty(missing.Blobs);
            Assert.StartsWith("403", refused.Exception.Message);
        }

        [Fact]
        public async System.Threading.Tasks.Task AMetadataUpdateKeepsTheOtherEntriesAndFailsOnAMissingBlob()
        {
            Upload("Door_rfa", "door family", "Door", "3");

            bool updated = await HelperFunctions.UpdateMetadataAsync(container, "Door_rfa", new System.Collections.Generic.Dictionary<string, string> { { "FamilyTypes", "1200x600" } });
            bool missing = await HelperFunctions.UpdateMetadataAsync(container, "Gone_rfa", new System.Collections.Generic.Dictionary<string, string> { { "FamilyTypes", "x" } });

            BlobItem listed = HelperFunctions.ListAllBlobs(container).Blobs.Single();
            Assert.True(updated);
            Assert.Equal("1200x600", listed.Metadata["FamilyTypes"]);
            Assert.Equal("Door", listed.Metadata["FamilyName"]);
            Assert.False(missing);
        }
    

        [Fact]
        public void TheStartupUpdateCheckSeesOnlyANewerVersionOfTheReleaseFile()
        {
            // A container of its own, so the release file never reaches the add-in's startup.
            string updates = AppSettings.Default.BlobContainerURL + "-" + container;
            using (var client = new HttpClient())
            {
                client.PutAsync($"{updates}?restype=container&{AppSettings.Default.BlobSasToken}", new ByteArrayContent(new byte[0])).Result.EnsureSuccessStatusCode();
            }
            var release = new FileInfo(Path.Combine(contentFolder, "peltedexupdate.json"));
            Directory.CreateDirectory(contentFolder);
            BlobGlobal.ContainerUrls[AzureEnvironment.Axis] = updates;
            BlobGlobal.SetEnvironment(AzureEnvironment.Axis);
            bool none, newer, older;
            try
            {
                none = HelperFunctions.NewerInstallAvailable(new Version(2, 0));
                File.WriteAllText(release.FullName, "{\"Version\": \"2.1.0\"}");
                HelperFunctions.UploadBlob("versionupdate", release.Name, release, null, null);
                newer = HelperFunctions.NewerInstallAvailable(new Version(2, 0));
                older = HelperFunctions.NewerInstallAvailable(new Version(2, 1, 0, 1));
            }
            finally
            {
                BlobGlobal.SetEnvironment(AzureEnvironment.Jt);
                BlobGlobal.ContainerUrls[AzureEnvironment.Axis] = AppSettings.Default.BlobContainerURL;
            }

            Assert.False(none);
            Assert.True(newer);
            Assert.False(older);
        }
    }
}
