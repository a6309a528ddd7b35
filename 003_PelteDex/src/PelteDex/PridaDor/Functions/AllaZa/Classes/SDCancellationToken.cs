using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    /// Cancellation token for Site Designer operations, following C# best practices
    /// similar to System.Threading.CancellationToken but simplified for our use case
    /// </summary>
    public class SDCancellationToken
    {
        /// <summary>
        /// Every read and write goes through the lock, so Cancel from a UI thread is seen by a
        /// worker thread.
        /// </summary>
        private bool _isCancelled = false;
        private readonly object _lockObject = new object();

        /// <summary>
        /// Gets whether cancellation has been requested
        /// </summary>
        public bool IsCancelled
        {
            get
            {
                lock (_lockObject)
                {
                    return _isCancelled;
                }
            }
        }

        /// <summary>
        /// Requests cancellation of the operation
        /// </summary>
        public void Cancel()
        {
            lock (_lockObject)
            {
                _isCancelled = true;
            }
        }

        /// <summary>
        /// Resets the cancellation state (for reusing the token)
        /// </summary>
        public void Reset()
        {
            lock (_lockObject)
            {
                _isCancelled = false;
            }
        }

        /// <summary>
        /// Throws OperationCanceledException if cancellation has been requested
        /// </summary>
        public void ThrowIfCancellationRequested()
        {
            // Reads through the locked property, but a Cancel landing right after the check is
            // only noticed on the next call.
            if (IsCancelled)
            {
                // Callers should catch OperationCanceledException to tell a user stop apart from a
                // failure.
                throw new OperationCanceledException("Export operation was cancelled by user.");
            }
        }
    }
}
