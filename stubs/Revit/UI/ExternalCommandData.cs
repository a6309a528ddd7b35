// Stand-in for Autodesk.Revit.UI.ExternalCommandData: what the host hands to a command's Execute.
// The stand-in host builds it with "new ExternalCommandData(uiApplication)" after opening a model file.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class ExternalCommandData
    {
        /// <summary>Stand-in only: the data of a command run in the given session; View is the active view.</summary>
        public ExternalCommandData(UIApplication application)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application));
            View = application.ActiveUIDocument?.ActiveView;
        }

        public UIApplication Application { get; set; }
        public View View { get; set; }
        public IDictionary<string, string> JournalData { get; set; } = new Dictionary<string, string>();
    }
}
