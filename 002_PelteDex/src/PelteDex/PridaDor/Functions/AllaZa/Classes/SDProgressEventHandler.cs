/*
 * Holds two parallel sets of progress counters and text, an error list and a cancel flag. Execute
 * does nothing when Revit raises the event, so the object only carries shared state.
 */
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public class SDProgressEventHandler : IExternalEventHandler
    {
        public int Current { get; set; }
        public int Total { get; set; } = 100;
        public string CurrentItem { get; set; }
        public string Status { get; set; }

        public int Current2 { get; set; } = 0;
        public int Total2 { get; set; } = 100;
        public string CurrentItem2 { get; set; }
        public string Status2 { get; set; }

        public List<string> Errors { get; set; } = new List<string>();
        public bool Cancelled { get; set; } = false;

        public void Execute(UIApplication app)
        {

        }

        /// <summary>
        /// Revit uses this fixed string to identify the handler.
        /// </summary>
        public string GetName()
        {
            return "DA4BProgressHandler";
        }

    }
}
