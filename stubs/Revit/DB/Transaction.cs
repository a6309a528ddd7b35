// Stand-in for Autodesk.Revit.DB.Transaction: groups changes to a document. The outermost
// transaction keeps the record of changes; Commit runs the registered updaters whose triggers match
// the elements added, changed or deleted; RollBack undoes element additions and deletions.
// A transaction started while another is open is treated as nested (it joins the outer record).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public class Transaction : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        private FailureHandlingOptions failureOptions = new FailureHandlingOptions();
        private bool outermost;
        private int mark;

        public Transaction(Document document) : this(document, string.Empty) { }

        public Transaction(Document document, string name)
        {
            this.document = document ?? throw new ArgumentNullException(nameof(document));
            Name = name ?? string.Empty;
        }

        internal string Name { get; set; }
        internal TransactionJournal Journal { get; private set; }
        public bool IsValidObject { get { return document.IsValidObject; } }

        public string GetName() { return Name; }
        public void SetName(string name) { Name = name; }
        public TransactionStatus GetStatus() { return status; }
        public bool HasStarted() { return status != TransactionStatus.Uninitialized; }
        public bool HasEnded() { return status == TransactionStatus.Committed || status == TransactionStatus.RolledBack; }
        public FailureHandlingOptions GetFailureHandlingOptions() { return failureOptions; }
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { failureOptions = options ?? new FailureHandlingOptions(); }

        public TransactionStatus Start(string name) { Name = name ?? Name; return Start(); }

        public TransactionStatus Start()
        {
            if (status == TransactionStatus.Started) throw new InvalidOperationException("The transaction has already been started.");
            if (document.IsReadOnly) throw new InvalidOperationException("The document is read-only.");
            if (document.OpenTransaction == null)
            {
                outermost = true;
                Journal = new TransactionJournal(document);
                document.OpenTransaction = this;
                mark = 0;
            }
            else
            {
                outermost = false;
                Journal = document.Journal;
                mark = Journal.Entries.Count;
            }
            status = TransactionStatus.Started;
            return status;
        }

        public TransactionStatus Commit() { return Commit(failureOptions); }

        public TransactionStatus Commit(FailureHandlingOptions options)
        {
            if (status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            var preprocessor = (options ?? failureOptions).Preprocessor;
            if (preprocessor != null && preprocessor.PreprocessFailures(new FailuresAccessor(document, new FailureMessageAccessor[0], options ?? failureOptions)) == FailureProcessingResult.ProceedWithRollBack)
                return RollBack(options);
            if (outermost)
            {
                try
                {
                    UpdaterRegistry.RunUpdaters(document, Journal);
                }
                finally
                {
                    document.OpenTransaction = null;
                }
                List<Element> added, modified, geometry, deleted;
                Journal.Summarize(0, out added, out modified, out geometry, out deleted);
                if (added.Count + modified.Count + deleted.Count > 0)
                    document.Application?.RaiseDocumentChanged(new DocumentChangedEventArgs(document, added.Select(e => e.Id), modified.Select(e => e.Id), deleted.Select(e => e.Id), Name));
            }
            status = TransactionStatus.Committed;
            return status;
        }

        public TransactionStatus RollBack() { return RollBack(failureOptions); }

        public TransactionStatus RollBack(FailureHandlingOptions options)
        {
            if (status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            Journal.RollBackTo(mark);
            if (outermost) document.OpenTransaction = null;
            status = TransactionStatus.RolledBack;
            return status;
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }
}
