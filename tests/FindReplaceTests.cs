using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using CalviRix.Forms;
using PelteDex.CalviRix.Forms.AzureContent;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>
    /// The content manager's find window (frmAzureFindReplace, opened by frmAzureContent's "Re-Build from GitHub" item, OnFindClick) on the
    /// shown container tab: its "Trova" button rewrites the first cell after the focused row that holds the text.
    /// </summary>
    public class FindReplaceTests : IClassFixture<AzuriteStandIn>, IDisposable
    {
        private const string Container = "content-2023";
        private readonly string prefix = "t" + Guid.NewGuid().ToString("N");
        private readonly string token = "old" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose()
        {
            HelperFunctions.DeleteBlob(Container, prefix + "-1.json");
            HelperFunctions.DeleteBlob(Container, prefix + "-2.json");
        }

        private static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        private static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static).GetValue(target);

        private static void Click(frmAzureContent form, string name) =>
            Field<DevExpress.XtraBars.Ribbon.RibbonControl>(form, "ribbonControl").Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == name).PerformClick();

        private void Upload(string name, string familyName)
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), "PelteDexTests", name));
            file.Directory.Create();
            File.WriteAllText(file.FullName, "{}");
            HelperFunctions.UploadBlob(Container, name, file, new Dictionary<string, string> { { "FamilyName", familyName } }, new BlobItem());
        }

        /// <summary>Opens the content manager on Container's tab (first row focused), then the find window, types and clicks "Trova".</summary>
        private LanvaBexFileItem[] FindAndReplace(string find, string replace)
        {
            Upload(prefix + "-1.json", "Valve");
            Upload(prefix + "-2.json", "Pump " + token);
            using (var form = new frmAzureContent(string.Empty, string.Empty))
            {
                Call(form, "LoadAzureBlobTabs", form, EventArgs.Empty);
                var tabs = Field<DevExpress.XtraTab.XtraTabControl>(form, "tabControl");
                tabs.SelectedTabPage = tabs.TabPages.Single(p => p.Text == Container);
                Click(form, "barReloadContent");
                BindingList<LanvaBexFileItem> rows = Field<BindingList<LanvaBexItemCollection>>(form, "containerItems").Single(c => c.Container == Container).Files;
                // The tab must hold the rows before the click: on an empty grid the buttons scan from InvalidRowHandle (~2^31 rows).
                Assert.Contains(rows, r => r.BlobName == prefix + "-2.json");

                Click(form, "creUpdateFromGitHub");
                var window = Field<frmAzureFindReplace>(form, "FindReplaceForm");
                Field<DevExpress.XtraEditors.TextEdit>(window, "TextToFind").Text = find;
                Field<DevExpress.XtraEditors.TextEdit>(window, "TextToReplace").Text = replace;
                Field<DevExpress.XtraEditors.SimpleButton>(window, "sbtnClose").PerformClick();
                window.Close();
                return rows.Where(r => r.BlobName.StartsWith(prefix)).OrderBy(r => r.BlobName).ToArray();
            }
        }

        [Fact]
        public void TrovaReplacesTheTextInTheShownTabsMatchingRow()
        {
            LanvaBexFileItem[] rows = FindAndReplace(token, "new");

            Assert.Equal(new[] { "Valve", "Pump new" }, rows.Select(r => r.FamilyName));
        }

        [Fact]
        public void TrovaWithAnEmptySearchTextChangesNothing()
        {
            LanvaBexFileItem[] rows = FindAndReplace(string.Empty, "new");

            Assert.Equal(new[] { "Valve", "Pump " + token }, rows.Select(r => r.FamilyName));
        }
    }
}
