/*
 * Holds a cancel flag that one thread can set and another can poll, with every read and write
 * guarded by the same lock. Reset clears the flag so the same token can be reused for a later run.
 */
using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public class SDCancellationToken
    {
        private readonly object _lock = new object();
        private bool _cancelled = false;

        public bool IsCancelled
        {
            get
            {
                lock (_lock)
                {
                    return _cancelled;
                }
            }
        }

        public void Cancel()
        {
            lock (_lock)
            {
                _cancelled = true;
            }
        }

        public void Reset()
        {
            lock (_lock)
            {
                _cancelled = false;
            }
        }

        /// <summary>
        /// Throws OperationCanceledException once Cancel has run, and keeps doing so until Reset is
        /// called.
        /// </summary>
        public void ThrowIfCancellationRequested()
        {
            if (IsCancelled)
            {
                throw new OperationCanceledException("Operation was cancelled");
            }
        }
    }
}
