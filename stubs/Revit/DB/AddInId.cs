// Stand-in for Autodesk.Revit.DB.AddInId: the id of an add-in.
using System;

namespace Autodesk.Revit.DB
{
    public class AddInId : IDisposable
    {
        private readonly Guid guid;

        public AddInId(Guid val) { guid = val; }

        public Guid GetGUID() { return guid; }
        public string GetAddInName() { return guid.ToString(); }
        public override bool Equals(object obj) { return obj is AddInId other && other.guid == guid; }
        public override int GetHashCode() { return guid.GetHashCode(); }
        public void Dispose() { }
    }
}
