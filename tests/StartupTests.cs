using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using Xunit;

namespace PelteDex.Tests
{
    public class StartupTests
    {
        [Fact]
        public void OnStartupAddsTheAxisTab()
        {
            Assert.Equal(Result.Succeeded, TestHost.Host.StartupResult);
            Assert.Contains(ComponentManager.Ribbon.Tabs, t => t.Id == "Axis");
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
    }
}
