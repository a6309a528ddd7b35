using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PelteDex.RenraBex.Functions;
using Xunit;

namespace PelteDex.Tests
{
    public class SiteDesignerImportTests
    {
        /// <summary>The user gives the site designer zip file and clicks OK: the import is told to read the file.</summary>
        [Fact]
        public void AZipFileGivenIsImportedFromTheFile()
        {
            using (var form = Ask(accessCode: "", zip: "/tmp/site.zip", ok: true, out var result))
            {
                Assert.Equal(DialogResult.OK, result);
                Assert.False(form.UseAccessCode);
                Assert.Equal("/tmp/site.zip", form.FileFullName);
            }
        }

        /// <summary>An access code given wins over a file given too; the file is then not taken.</summary>
        [Fact]
        public void AnAccessCodeWinsOverAFile()
        {
            using (var form = Ask(accessCode: "AB12-CD34", zip: "/tmp/site.zip", ok: true, out _))
            {
                Assert.True(form.UseAccessCode);
                Assert.Equal("AB12-CD34", form.AccessCode);
                Assert.Null(form.FileFullName);
            }
        }

        private static frmSiteDesignerImport Ask(string accessCode, string zip, bool ok, out DialogResult result)
        {
            var form = new frmSiteDesignerImport();
            form.Shown += (s, e) =>
            {
                Field<TextEdit>(form, "uiTextAccessCode").Text = accessCode;
                Field<TextEdit>(form, "uiGuid").Text = zip;
                Field<SimpleButton>(form, ok ? "btnOK" : "btnCancel").PerformClick();
            };
            result = form.ShowDialog();
            return form;
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }
}
