using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    // Handles progress updates from background thread
    public class SDProgressEventHandler : IExternalEventHandler
    {
        /// <summary>
        /// Current and Total track the overall bar, Current2 and Total2 the second bar; both totals
        /// start at 100 so percentage math works before they are set.
        /// </summary>
        public int Current { get; set; }                  // Overall progress
        public int Total { get; set; } = 100;

        public string CurrentItem { get; set; }           // Current item being processed
        public string Status { get; set; }

        public int Current2 { get; set; } = 0;            // Camera progress
        public int Total2 { get; set; } = 100;

        public string CurrentItem2 { get; set; }          // Specific camera name
        public string Status2 { get; set; }

        /// <summary>
        /// A plain List, not synchronized: writes from the background thread and reads from the UI
        /// need their own coordination.
        /// </summary>
        public List<string> Errors { get; set; } = new List<string>();
        public bool Cancelled { get; set; } = false;

        // Implement IExternalEventHandler
        public void Execute(UIApplication app)
        {
            // This runs on main thread when triggered
        }

        public string GetName()
        {
            return "SD Progress Handler";
        }
    }
}
