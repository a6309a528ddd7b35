using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json.Linq;
using PelteDex.CommonForms;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The help and support commands of the Axis tab (CommonFunctions), run as a click on their buttons runs them.</summary>
    public class HelpSupportTests : IClassFixture<CatalogueStandIn>
    {
        /// <summary>Mono asks no desktop to open a page: it runs the address as a program searched on PATH. A stand-in
        /// page is such a program under a PATH folder: it records the address it was started as.</summary>
        private static string StandInPages(out string opened, params string[] urls)
        {
            string folder = Path.GetDirectoryName(TestHost.CopyModel());
            opened = Path.Combine(folder, "opened.txt");
            foreach (string url in urls)
            {
                string page = Path.Combine(folder, "pages", url.Replace("://", ":/"));
                Directory.CreateDirectory(Path.GetDirectoryName(page));
                File.WriteAllText(page, "#!/bin/sh\necho \"$0\" >> '" + opened + "'\n");
                Chmod(page, "+x");
            }
            return Path.Combine(folder, "pages");
        }

        private static void Chmod(string path, string mode) => System.Diagnostics.Process.Start("chmod", mode + " '" + path + "'").WaitForExit();

        private static string[] WaitForLines(string file)
        {
            for (int i = 0; i < 50 && !File.Exists(file); i++) Thread.Sleep(100);
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        private static Result RunWithPath(string command, string pathFolder, out string message)
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            var output = new StringWriter();
            try
            {
                Environment.SetEnvironmentVariable("PATH", pathFolder + Path.PathSeparator + path);
                Result result = TestHost.Host.RunCommand(command, TestHost.CopyModel(), output);
                message = output.ToString();
                return result;
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Theory]
        [InlineData("AXISWebsiteCommand", "http://www.product-site.example/v2/index.html#about")]
        [InlineData("AXISWebsiteFAQCommand", "http://www.product-site.example/v2/index.html#about-section-2")]
        [InlineData("AXISWebsiteUserGuideCommand", "http://www.product-site.example/resources/User_Guide_2023.11.0.pdf")]
        [InlineData("AxisTutorialsCommand", "https://tutorials-site.example/exclusive-tutorials")]
        public void AWebsiteCommandOpensItsPage(string command, string url)
        {
            string pages = StandInPages(out string opened, url);

            Assert.True(Result.Succeeded == RunWithPath("PelteDex.CommonFunctions." + command, pages, out string output), output);

            Assert.Equal(new[] { pages + "/" + url }, WaitForLines(opened));
        }

        /// <summary>No browser to open the page: the command fails with the reason, which the host shows.</summary>
        [Fact]
        public void AWebsiteCommandWithoutABrowserFailsWithTheReason()
        {
            string pages = StandInPages(out string opened);

            Assert.Equal(Result.Failed, RunWithPath("PelteDex.CommonFunctions.AXISWebsiteCommand", pages, out string output));

            Assert.Contains("Failed (Cannot find the specified file)", output);
        }

        /// <summary>The support entry only records its use: it opens nothing.</summary>
        [Fact]
        public void TheWebsiteSupportCommandOpensNothing()
        {
            string pages = StandInPages(out string opened, "http://www.product-site.example/v2/index.html#about");

            Assert.Equal(Result.Succeeded, RunWithPath("PelteDex.CommonFunctions.AXISWebsiteSupportCommand", pages, out _));

            Thread.Sleep(500);
            Assert.False(File.Exists(opened));
        }

        private static RollingFileAppender LogAppender() =>
            LogManager.GetRepository(typeof(PelteDex.CommonFunctions.AXISLogCommand).Assembly).GetAppenders().OfType<RollingFileAppender>().Single();

        /// <summary>The log command opens the add-in's log file, set by Log4Net.config.xml beside the add-in. Mono opens no
        /// document, it runs it: the appender's file name is pointed at a stand-in viewer for the run (the log itself is
        /// still written to the open file).</summary>
        [Fact]
        public void TheLogCommandOpensTheAddInsLogFile()
        {
            _ = TestHost.Host;
            RollingFileAppender appender = LogAppender();
            string log = appender.File;
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelteDex", "Logs", "PelteDex.txt"), log);
            Assert.True(File.Exists(log));

            string folder = Path.GetDirectoryName(TestHost.CopyModel());
            string viewer = Path.Combine(folder, "PelteDex.txt"), opened = Path.Combine(folder, "opened.txt");
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$0\" >> '" + opened + "'\n");
            Chmod(viewer, "+x");
            try
            {
                appender.File = viewer;
                Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.CommonFunctions.AXISLogCommand", TestHost.CopyModel(), TextWriter.Null));
            }
            finally
            {
                appender.File = log;
            }

            Assert.Equal(new[] { viewer }, WaitForLines(opened));
        }

        /// <summary>Without a rolling log file there is nothing to open: the command says so in the log and succeeds.</summary>
        [Fact]
        public void TheLogCommandWithoutALogFileOpensNothing()
        {
            _ = TestHost.Host;
            RollingFileAppender appender = LogAppender();
            Logger root = ((Hierarchy)LogManager.GetRepository(typeof(PelteDex.CommonFunctions.AXISLogCommand).Assembly)).Root;
            var memory = new log4net.Appender.MemoryAppender();
            try
            {
                root.RemoveAppender(appender);
                root.AddAppender(memory);
                Assert.Equal(Result.Succeeded, TestHost.Host.RunCommand("PelteDex.CommonFunctions.AXISLogCommand", TestHost.CopyModel(), TextWriter.Null));
            }
            finally
            {
                root.RemoveAppender(memory);
                root.AddAppender(appender);
            }

            Assert.Contains("Cannot Open log file.", memory.GetEvents().Select(e => e.RenderedMessage));
        }

        /// <summary>Sends the support request as the user does: the form's fields filled, the copy of the log it proposes
        /// attached (or the attachment field cleared), Send clicked.</summary>
        private static Result SendSupportRequest(string name, string email, string subject, StringWriter output, bool attach = true)
        {
            // The log copy is named to the second: like a user, send no two requests within one second.
            Thread.Sleep(1000 - DateTime.UtcNow.Millisecond);
            using (FormUser.WhenShown<SupportForm>(form =>
            {
                form.CustomerName.Text = name;
                form.Email.Text = email;
                form.Subject.Text = subject;
                form.Description.Text = "The camera list is empty.";
                form.AdditionalInformation.Text = "Since today.";
                if (!attach) form.AttatchmentPath.Text = "";
                form.AcceptButton.PerformClick();
            }))
            {
                return TestHost.Host.RunCommand("PelteDex.CommonFunctions.AXISSupportRequest", TestHost.CopyModel(), output);
            }
        }

        private static JObject[] StoredRequests(string subject) =>
            Directory.Exists(CatalogueStandIn.RequestsFolder)
                ? Directory.GetFiles(CatalogueStandIn.RequestsFolder, "request.json", SearchOption.AllDirectories)
                    .Select(f => JObject.Parse(File.ReadAllText(f))).Where(r => (string)r["subject"] == subject).ToArray()
                : new JObject[0];

        [Fact]
        public void TheSupportRequestReachesTheSupportService()
        {
            string subject = "Camera list " + Guid.NewGuid().ToString("N");
            var output = new StringWriter();

            Assert.Equal(Result.Succeeded, SendSupportRequest("Ann", "ann@example.org", subject, output));

            JObject request = Assert.Single(StoredRequests(subject));
            Assert.Equal(("Ann", "ann@example.org"), ((string)request["name"], (string)request["email"]));
            Assert.Equal("The camera list is empty." + Environment.NewLine + Environment.NewLine + "Since today.", (string)request["message"]);
            Assert.Matches(@"^PelteDex\d\d-\d\d-\d\d-\d+-\d\d-\d\d\.txt$", Assert.Single(request["attachments"].ToObject<string[]>()));
        }

        /// <summary>With the attachment field cleared the request is sent as a form still, and stored.</summary>
        [Fact]
        public void ASupportRequestWithoutAttachmentReachesTheSupportService()
        {
            string subject = "Camera list " + Guid.NewGuid().ToString("N");

            Assert.Equal(Result.Succeeded, SendSupportRequest("Ann", "ann@example.org", subject, new StringWriter(), attach: false));

            Assert.Empty(Assert.Single(StoredRequests(subject))["attachments"]);
        }

        /// <summary>The service refuses a request without an email address: nothing is stored and the command fails.</summary>
        [Fact]
        public void ASupportRequestWithoutEmailIsRefused()
        {
            string subject = "Camera list " + Guid.NewGuid().ToString("N");

            Assert.Equal(Result.Failed, SendSupportRequest("Ann", "", subject, new StringWriter()));

            Assert.Empty(StoredRequests(subject));
        }
    }

    /// <summary>Acts as the user on a form the program shows, at the first message its modal loop handles (before the
    /// host's dialog answerer would click OK on it).</summary>
    internal sealed class FormUser : IMessageFilter, IDisposable
    {
        private readonly Func<bool> act;

        private FormUser(Func<bool> act)
        {
            this.act = act;
            Application.AddMessageFilter(this);
        }

        public static IDisposable WhenShown<T>(Action<T> user) where T : Form
        {
            bool done = false;
            return new FormUser(() =>
            {
                T form = done ? null : Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return false;
                done = true;
                user(form);
                return true;
            });
        }

        public bool PreFilterMessage(ref Message m)
        {
            act();
            return false;
        }

        public void Dispose() => Application.RemoveMessageFilter(this);
    }
}
