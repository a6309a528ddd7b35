using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The Help button's BelvoNiaCommand: with no reachable help storage it opens the start page of the help
    /// extracted into the temp folder (ARAEvolve, shipped beside the add-in as a placeholder page).</summary>
    public class HelpPageTests
    {
        /// <summary>Mono opens no document, it runs it: the extracted page is marked runnable, as HelpSupportTests' stand-in pages are.</summary>
        [Fact]
        public void TheHelpCommandOpensTheExtractedStartPage()
        {
            _ = TestHost.Host;
            string bundle = Path.Combine(Path.GetTempPath(), "ARAEvolve");
            string page = Path.Combine(bundle, "Axis_METIS_Plugin_Help_File", "Start_BelvoNia.html");
            Assert.False(Directory.Exists(bundle));
            Directory.CreateDirectory(Path.GetDirectoryName(page));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ARAEvolve", "Axis_METIS_Plugin_Help_File", "Start_BelvoNia.html"), page);
            System.Diagnostics.Process.Start("chmod", "+x '" + page + "'").WaitForExit();
            Logger root = ((Hierarchy)LogManager.GetRepository(typeof(PelteDex.CommonFunctions.BelvoNiaCommand).Assembly)).Root;
            var memory = new MemoryAppender();
            var output = new StringWriter();
            try
            {
                root.AddAppender(memory);
                Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.CommonFunctions.BelvoNiaCommand", TestHost.CopyModel(), output));
            }
            finally
            {
                root.RemoveAppender(memory);
                Directory.Delete(bundle, true);
            }

            Assert.DoesNotContain("[dialog]", output.ToString());
            Assert.Contains("Opening file in the local blob store: " + page, memory.GetEvents().Select(e => e.RenderedMessage));
        }
    }
}
