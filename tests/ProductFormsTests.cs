using System;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Class.Commands;
using CalviRix.Forms;
using DevExpress.XtraEditors;
using PelteDex.CalviRix.Class;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>Parts 007 and 008: the availability class named by a command, the upload dialog.</summary>
    public class ProductFormsTests
    {
        /// <summary>The Upgrade Family button names its availability class by a string: that class is built and keeps the command on.</summary>
        [Fact]
        public void UpgradeFamilyButtonNamesAnAvailabilityClassThatAlwaysAllows()
        {
            var attribute = (AECCommandAttribute)Attribute.GetCustomAttribute(typeof(UpgradeFamilyCommand), typeof(AECCommandAttribute));
            Type availability = typeof(UpgradeFamilyCommand).Assembly.GetType(attribute.AvailabilityClassName);

            var check = (IExternalCommandAvailability)Activator.CreateInstance(availability);

            Assert.True(check.IsCommandAvailable(TestHost.Host.UIApplication, new CategorySet()));
        }

        /// <summary>The upload dialog shows the version the content manager proposes; OK hands back what the user typed.</summary>
        [Fact]
        public void UploadDialogOkReturnsTheTypedVersionAndComment()
        {
            using (var dialog = new frmAzureUpload(true) { AxisVersion = "1700000000", VersionComment = null })
            {
                dialog.Show();
                var version = Field<TextEdit>(dialog, "txtVersion");
                Assert.Equal("1700000000", version.Text);
                Assert.Equal(string.Empty, Field<TextEdit>(dialog, "txtComments").Text);

                version.Text = "1700000001";
                Field<TextEdit>(dialog, "txtComments").Text = "new mounts";
                Field<SimpleButton>(dialog, "buttonOK").PerformClick();

                Assert.Equal("1700000001", dialog.AxisVersion);
                Assert.Equal("new mounts", dialog.VersionComment);
            }
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }
}
