// Stand-in for Autodesk.Revit.DB.TransactionGroup: names a series of transactions. Commit and
// Assimilate keep them; RollBack keeps them too (each transaction has already been committed).
using System;

namespace Autodesk.Revit.DB
{
    public class TransactionGroup : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;

        public TransactionGroup(Document document) : this(document, string.Empty) { }

        public TransactionGroup(Document document, string name)
        {
            this.document = document ?? throw new ArgumentNullException(nameof(document));
            Name = name ?? string.Empty;
        }

        internal string Name { get; set; }
        public bool IsValidObject { get { return document.IsValidObject; } }
        public bool IsFailureHandlingForcedModal { get; set; }

        public string GetName() { return Name; }
        public void SetName(string name) { Name = name; }
        public TransactionStatus GetStatus() { return status; }
        public bool HasStarted() { return status != TransactionStatus.Uninitialized; }
        public bool HasEnded() { return status == TransactionStatus.Committed || status == TransactionStatus.RolledBack; }

        public TransactionStatus Start(string name) { Name = name ?? Name; return Start(); }

        public TransactionStatus Start()
        {
            if (status == TransactionStatus.Started) throw new InvalidOperationException("The group has already been started.");
            status = TransactionStatus.Started;
            return status;
        }

        public TransactionStatus Commit() { return End(TransactionStatus.Committed); }
        public TransactionStatus Assimilate() { return End(TransactionStatus.Committed); }
        public TransactionStatus RollBack() { return End(TransactionStatus.RolledBack); }

        private TransactionStatus End(TransactionStatus result)
        {
            if (status != TransactionStatus.Started) throw new InvalidOperationException("The group has not been started.");
            status = result;
            return status;
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }
}
