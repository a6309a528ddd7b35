/*
 * Opens the modeless settings window for the active document, or refreshes the one already open
 * and brings it forward. The settings are loaded first. They go either to a new form's constructor
 * or to UpdateDataSource on the existing form. A new form is shown with Revit's main window as its
 * owner through JtWindowHandle. Its Application_Idling handler is attached to Revit's Idling
 * event, and the form's ApplicationIdleEnabled flag guards that attachment. Dispose releases
 * whichever form _form holds.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using log4net;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.ZalbeNo.Functions;
using DevExpress.Utils.Extensions;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Document = Autodesk.Revit.DB.Document;
using Process = System.Diagnostics.Process;

namespace PelteDex.PridaDor.Functions.AllaZaCommand;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AllaZaEditorCommand : IExternalCommand
{
    public UIDocument _doc = null;
    /// <summary>
    /// Holds the form this command instance found or created. Each Execute reassigns it.
    /// </summary>
    private SiteDesignerSettingsForm? _form = null;

    /// <inheritdoc />
    public void Dispose()
    {
        // The reference is cleared after disposing, so a second call to Dispose does nothing.
        if (_form != null)
        {
            _form.Dispose();
            _form = null;
        }
    }

    /// <inheritdoc />
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var log4Net = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log4Net.Info("Command started.");
        Global.CallTracker.GenerateData("Command started.", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}");
        HelperFunctions.SetDefaultAxisSkin();
        _doc = commandData.Application.ActiveUIDocument;

        Document rvtDocument = commandData.Application.ActiveUIDocument.Document;
        Autodesk.Revit.DB.View rvtView = rvtDocument.ActiveView;

        // The settings are loaded before the open-window check because both branches below use
        // them.
        var siteDesignerSettings = SiteDesignerCommand.LoadSettings(
            _doc
        );

        // IMPORTANT ----------
        // If the user exits Revit, but was still working on this plugin,
        // Revit would crash, if he would hit the 'Save'-Button.
        //
        // We prohibit this behavior by not allowing opening multiple windows of this command.
        //
        // If the command is not started, we simply start the command.
        _form = (SiteDesignerSettingsForm)IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm));
        // Null means OpenForms has no form of exactly this type, so a new one is built.
        if (_form == null)
        {
            /*
             *
             *  Start the Form
             *
             *
            */

            var stopwatch = Stopwatch.StartNew();

            // The object initializer sets commandData and elements on the form after it is
            // constructed with the document and settings.
            _form = new SiteDesignerSettingsForm(commandData.Application.ActiveUIDocument, siteDesignerSettings)
            {
                commandData = commandData,
                elements = elements
            };

            // Event https://knowledge.autodesk.com/de/support/revit/learn-explore/caas/simplecontent/content/how-determine-if-revit-user-idle.html
            if (!_form.ApplicationIdleEnabled)
            {
                // The flag keeps the handler from being added more than once. Each extra += would
                // make Revit call Application_Idling one more time per idle event.
                commandData.Application.Idling += _form.Application_Idling;
                _form.ApplicationIdleEnabled = true;
            }

            var proc = Process.GetCurrentProcess();
            var windowHandle = proc.MainWindowHandle;

            // create a wrapper instance using the above handle
            var mainWindow = new JtWindowHandle(windowHandle);

            stopwatch.Stop();
            long elapsedTimeMs = stopwatch.ElapsedMilliseconds;
            Console.WriteLine("Benchmark TIME taken: " + elapsedTimeMs);

            // Show is modeless, so Execute returns Succeeded while the form stays open. Passing
            // the wrapper makes Revit's main window the form's owner.
            _form.Show(mainWindow);
        }
        else
        {
            // An open form is reused: the newly loaded document and settings replace its data
            // instead of a second window being opened.
            _form.UpdateDataSource(commandData.Application.ActiveUIDocument, siteDesignerSettings);

            // Event https://knowledge.autodesk.com/de/support/revit/learn-explore/caas/simplecontent/content/how-determine-if-revit-user-idle.html
            if (!_form.ApplicationIdleEnabled)
            {
                commandData.Application.Idling += _form.Application_Idling;
                _form.ApplicationIdleEnabled = true;
            }

            /*
             *
             * Bring Form to Front
             *
            */
            var proc = Process.GetCurrentProcess();
            var windowHandle = proc.MainWindowHandle;

            // create a wrapper instance using the above handle
            var mainWindow = new JtWindowHandle(windowHandle);

            // Restore Window
            // https://learn.microsoft.com/de-de/dotnet/api/system.windows.forms.control.show?view=windowsdesktop-8.0
            _form.WindowState = FormWindowState.Normal;
            // WindowState is reset to Normal first so that a minimized window is restored before
            // Activate brings it to the front.
            _form.Activate();
        }

        return Result.Succeeded;
    }

    /// <summary>
    /// Returns the first open form whose runtime type equals FormType exactly. Subclasses do not
    /// match, and null is returned when no form matches.
    /// </summary>
    public static Form IsFormAlreadyOpen(Type FormType)
    {
        foreach (Form openForm in System.Windows.Forms.Application.OpenForms)
        {
            if (openForm.GetType() == FormType)
            {
                return openForm;
            }
        }

        return null;
    }
}
