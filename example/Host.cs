// The host's part and no more, over the stand-in host API (stubs/Revit): reads the add-in manifest,
// loads the add-in's assembly, creates its application class and calls OnStartup; then runs a command
// on a model file as the host does when a button is clicked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDexHost
{
    public class Host
    {
        public Application Application { get; }
        public UIControlledApplication UIControlledApplication { get; }
        public UIApplication UIApplication { get; }
        public Assembly AddInAssembly { get; private set; }
        public IExternalApplication AddIn { get; private set; }
        public Result StartupResult { get; private set; }

        public Host()
        {
            Application = new Application();
            UIControlledApplication = new UIControlledApplication(Application);
            UIApplication = new UIApplication(Application);
        }

        /// <summary>Loads the add-in named by the manifest and calls its OnStartup, answering any message box it shows.</summary>
        public static Host Start(string manifestPath)
        {
            var host = new Host();
            XElement addIn = XDocument.Load(manifestPath).Descendants("AddIn").First(a => (string)a.Attribute("Type") == "Application");
            string assemblyPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestPath)), (string)addIn.Element("Assembly"));
            host.AddInAssembly = Assembly.LoadFrom(assemblyPath);
            host.AddIn = (IExternalApplication)Activator.CreateInstance(host.AddInAssembly.GetType((string)addIn.Element("FullClassName"), true));
            using (DialogAnswerer.Watch())
                host.StartupResult = host.AddIn.OnStartup(host.UIControlledApplication);
            return host;
        }

        /// <summary>Prints the ribbon: tabs, their panels, and each button with the class it names.</summary>
        public void PrintRibbon(TextWriter output)
        {
            output.WriteLine("OnStartup: " + StartupResult);
            foreach (var tab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
            {
                output.WriteLine("Tab " + tab.Id);
                foreach (var panel in UIControlledApplication.GetRibbonPanels(tab.Id))
                {
                    output.WriteLine("  Panel " + panel.Name);
                    foreach (var item in panel.GetItems())
                        PrintItem(output, item, "    ");
                }
            }
        }

        private static void PrintItem(TextWriter output, RibbonItem item, string indent)
        {
            var push = item as PushButton;
            output.WriteLine(indent + item.ItemType + " " + item.Name + " \"" + item.ItemText + "\"" + (push != null ? " -> " + push.ClassName : ""));
            var pulldown = item as PulldownButton;
            if (pulldown != null)
                foreach (var sub in pulldown.GetItems())
                    PrintItem(output, sub, indent + "  ");
        }

        /// <summary>Opens the model, creates the command class and calls Execute as the host does on a click; saves the model after a success.
        /// A file dialog the command shows gets <paramref name="fileName"/> typed in and Open/Save clicked (without one it is closed).</summary>
        public Result RunCommand(string className, string modelPath, TextWriter output, string fileName = null)
        {
            UIDocument uiDocument = UIApplication.OpenAndActivateDocument(modelPath);
            Type type = AddInAssembly.GetType(className, true);
            var command = (IExternalCommand)Activator.CreateInstance(type);
            string message = string.Empty;
            var elements = new ElementSet();
            Result result;
            using (DialogAnswerer.Watch(fileName))
                result = command.Execute(new ExternalCommandData(UIApplication), ref message, elements);
            output.WriteLine(className + ": " + result + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));
            if (result == Result.Succeeded && uiDocument.Document.IsValidObject)
            {
                uiDocument.Document.Save();
                output.WriteLine("Saved " + uiDocument.Document.PathName);
            }
            return result;
        }
    }

    /// <summary>Answers the dialogs the add-in shows, as a user would: prints a message box's text and clicks OK,
    /// prints a form's title and closes it; a dialog is answered once it has been on screen for a tick.</summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 300 };
        private readonly HashSet<Form> seen = new HashSet<Form>();

        private DialogAnswerer(string fileName)
        {
            timer.Tick += delegate
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || !form.Modal || seen.Add(form)) continue;
                    var fileDialog = fileName == null || form.GetType().FullName != "System.Windows.Forms.CommonDialog+DialogForm" ? null
                        : form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) as FileDialog;
                    if (fileDialog != null)
                    {
                        // Mono's own file dialog: type the name and click Open/Save, as a user does.
                        Console.WriteLine("[dialog] " + form.Text + " -> " + fileName);
                        DialogPart<Control>(fileDialog, "fileNameComboBox").Text = fileName;
                        // A user who types an existing file's name confirms replacing it.
                        if (fileDialog is SaveFileDialog saveDialog) saveDialog.OverwritePrompt = false;
                        DialogPart<Button>(fileDialog, "openSaveButton").PerformClick();
                        continue;
                    }
                    string text = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form))
                        .FirstOrDefault(s => !string.IsNullOrEmpty(s) && s != form.Text);
                    Console.WriteLine("[dialog] " + form.Text + (text != null ? ": " + text : "") + " -> OK");
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                }
            };
            timer.Start();
        }

        public static IDisposable Watch(string fileName = null) => new DialogAnswerer(fileName);

        private static T DialogPart<T>(FileDialog dialog, string name) =>
            (T)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
