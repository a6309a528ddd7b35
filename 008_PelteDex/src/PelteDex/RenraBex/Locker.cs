/*
 * Holds a settable cancel flag for ILocked, which starts as not canceled.
 */
namespace PelteDex.RenraBex
{
    public class Locker : ILocked
    {
        private bool _isCanceled;

        public Locker()
        {
            _isCanceled = false;
        }
        
        public bool IsCanceled
        {
            get { return _isCanceled; }
            set { _isCanceled = value; }
        }
    }
}
