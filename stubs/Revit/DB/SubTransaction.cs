// Stand-in for Autodesk.Revit.DB.SubTransaction: a part of an open transaction that can be rolled
// back on its own (element additions and deletions are undone).
using System;

namespace Autodesk.Revit.DB
{
    public class SubTransaction : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        private int mark;

        public SubTransaction(Document document)
        {
            this.document = document ?? throw new ArgumentNullException(nameof(document));
        }

        public bool IsValidObject { get { return document.IsValidObject; } }
        public TransactionStatus GetStatus() { return status; }
        public bool HasStarted() { return status != TransactionStatus.Uninitialized; }
        public bool HasEnded() { return status == TransactionStatus.Committed || status == TransactionStatus.RolledBack; }

        public TransactionStatus Start()
        {
            if (document.OpenTransaction == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A sub-transaction can only be started inside an open transaction.");
            mark = document.Journal.Entries.Count;
            status = TransactionStatus.Started;
            return status;
        }

        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started) throw new InvalidOperationException("The sub-transaction has not been started.");
            status = TransactionStatus.Committed;
            return status;
        }

        public TransactionStatus RollBack()
        {
            if (status != TransactionStatus.Started) throw new InvalidOperationException("The sub-transaction has not been started.");
            document.Journal?.RollBackTo(mark);
            status = TransactionStatus.RolledBack;
            return status;
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }
}
