// Stand-in for RevitToolkit.External.ExternalApplication: base of an add-in application. The host calls
// IExternalApplication.OnStartup/OnShutdown; the base keeps the host's objects (Application, UiApplication)
// for the overrides OnStartup() and OnShutdown(), and answers the host with Result.
using Autodesk.Revit.UI;

namespace RevitToolkit.External
{
    public abstract class ExternalApplication : IExternalApplication
    {
        /// <summary>The host's UIControlledApplication given to OnStartup.</summary>
        public UIControlledApplication Application { get; private set; }

        /// <summary>The host's UIApplication of the same session.</summary>
        public UIApplication UiApplication { get { return Application?.UIApplication; } }

        /// <summary>What OnStartup/OnShutdown answer to the host (Succeeded unless an override changes it).</summary>
        public Result Result { get; set; } = Result.Succeeded;

        public abstract void OnStartup();

        public virtual void OnShutdown() { }

        Result IExternalApplication.OnStartup(UIControlledApplication application)
        {
            Application = application;
            Result = Result.Succeeded;
            OnStartup();
            return Result;
        }

        Result IExternalApplication.OnShutdown(UIControlledApplication application)
        {
            Application = application;
            Result = Result.Succeeded;
            OnShutdown();
            return Result;
        }
    }
}
