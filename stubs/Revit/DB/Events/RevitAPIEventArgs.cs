// Stand-in for Autodesk.Revit.DB.Events.RevitAPIEventArgs: base of the host's event arguments.
using System;

namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIEventArgs : EventArgs
    {
        internal RevitAPIEventArgs() { }

        public bool Cancellable { get; internal set; }
        public bool IsValidObject { get { return true; } }
    }
}
