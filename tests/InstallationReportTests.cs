using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DocumentFormat.OpenXml.Packaging;
using Newtonsoft.Json.Linq;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace PelteDex.Tests
{
    /// <summary>The camera installation report, run as a click on the ribbon's "Generate Word" button runs it.</summary>
    public class InstallationReportTests
    {
        private const string Command = "PelteDex.PridaDor.Functions.AxisCameraInstallationReportCommand";

        [Fact]
        public void ReportOfTheCameraScheduleHasOneTableForEachFieldOfView()
        {
            string model = TestHost.CopyModel();
            var json = JObject.Parse(File.ReadAllText(model));
            ((JArray)json["elements"]).Add(JObject.Parse("{ 'id': 60, 'class': 'ViewSchedule', 'name': 'Camera Schedule', 'scheduleCategory': 'OST_SecurityDevices' }"));
            // A security device of the schedule that is no Axis camera (its type has no QUAVOTRA ID).
            ((JArray)json["elements"]).Add(JObject.Parse("{ 'id': 54, 'class': 'FamilySymbol', 'name': 'Intercom', 'family': 'Door Station', 'category': 'OST_SecurityDevices' }"));
            ((JArray)json["elements"]).Add(JObject.Parse("{ 'id': 26, 'class': 'FamilyInstance', 'category': 'OST_SecurityDevices', 'family': 'Door Station', 'symbol': 'Intercom', 'location': [0, 0, 0], 'levelId': 1 }"));
            foreach (JObject camera in json["elements"].Where(e => (long)e["id"] == 20 || (long)e["id"] == 21))
                camera["parameters"]["Camera Name"] = camera["parameters"]["Comments"];
            File.WriteAllText(model, json.ToString());
            string report = Path.Combine(Path.GetDirectoryName(model), "report.docx");
            string shown;
            Result result = Run(model, report, out shown);

            Assert.Equal(Result.Succeeded, result);
            Assert.Contains("Axis Cameras Written to Table: 6\nRevit Cameras Found: 7", shown);
            using (var word = WordprocessingDocument.Open(report, false))
            {
                var body = word.MainDocumentPart.Document.Body;
                // The example's cameras 20 and 21 each have one field of view ("A"); the schedule lists the six cameras and the door station.
                var titles = body.Elements<W.Table>().Select(t => t.Elements<W.TableRow>().First().Elements<W.TableCell>().First().InnerText).ToList();
                Assert.Equal(new[] { "Entrance - A", "Lobby - A" }, titles);
                Assert.Equal("report.docx", word.MainDocumentPart.HeaderParts.Single().Header.Descendants<W.SimpleField>().Single().InnerText);
                Assert.Equal(W.PageOrientationValues.Landscape, body.Elements<W.SectionProperties>().Single().GetFirstChild<W.PageSize>().Orient.Value);
            }
        }

        [Fact]
        public void ModelWithoutCameraSchedulesIsToldSoAndGetsNoReport()
        {
            string model = TestHost.CopyModel();

            Assert.Equal(Result.Succeeded, Run(model, null, out string shown));

            Assert.Contains("No available Axis Camera view schedules were found in this model.", shown);
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(model), "*.docx"));
        }

        /// <summary>A schedule view template (a multi-category one, as templates commonly are) beside the camera schedule: the
        /// template is passed over when the schedules are listed, and the report of the camera schedule is written.</summary>
        [Fact]
        public void AScheduleTemplateInTheModelDoesNotStopTheReport()
        {
            string model = TestHost.CopyModel();
            var json = JObject.Parse(File.ReadAllText(model));
            ((JArray)json["elements"]).Add(JObject.Parse("{ 'id': 60, 'class': 'ViewSchedule', 'name': 'Camera Schedule', 'scheduleCategory': 'OST_SecurityDevices' }"));
            ((JArray)json["elements"]).Add(JObject.Parse("{ 'id': 61, 'class': 'ViewSchedule', 'name': 'Schedule Template', 'isTemplate': true }"));
            File.WriteAllText(model, json.ToString());
            string report = Path.Combine(Path.GetDirectoryName(model), "report.docx");

            Assert.Equal(Result.Succeeded, Run(model, report, out string shown));
            Assert.True(File.Exists(report), shown);
        }

        /// <summary>Runs the command, giving back what the host printed of the dialogs it answered.</summary>
        private static Result Run(string model, string fileName, out string shown)
        {
            // The report reads its template beside the add-in's assembly; the test runner runs a shadow copy of it.
            string templates = Path.Combine(Path.GetDirectoryName(typeof(PelteDex.PridaDor.Functions.WordDocumentHelper).Assembly.Location), "templates");
            Directory.CreateDirectory(templates);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "Word_Template01.dotx"), Path.Combine(templates, "Word_Template01.dotx"), true);
            var console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try { return TestHost.Host.RunCommand(Command, model, TextWriter.Null, fileName); }
            finally { Console.SetOut(console); shown = printed.ToString(); }
        }
    }
}
