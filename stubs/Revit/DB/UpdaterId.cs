// Stand-in for Autodesk.Revit.DB.UpdaterId: add-in id + updater GUID.
using System;

namespace Autodesk.Revit.DB
{
    public class UpdaterId : IDisposable
    {
        private readonly AddInId addInId;
        private readonly Guid guid;

        public UpdaterId(AddInId id, Guid guid)
        {
            addInId = id ?? throw new ArgumentNullException(nameof(id));
            this.guid = guid;
        }

        public AddInId GetAddInId() { return addInId; }
        public Guid GetGUID() { return guid; }
        public override bool Equals(object obj) { return obj is UpdaterId other && other.guid == guid && Equals(other.addInId, addInId); }
        public override int GetHashCode() { return guid.GetHashCode() ^ addInId.GetHashCode(); }
        public void Dispose() { }
    }
}
