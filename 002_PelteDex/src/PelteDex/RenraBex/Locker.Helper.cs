/*
 * Holds one mutable cancellation flag behind the ILocked contract; it starts false and any caller
 * can set or clear it.
 */
namespace PelteDex.RenraBex
{
    public class Locker : ILocked
    {
        private bool isCanceled;

        public Locker()
        {
            isCanceled = false;
        }

        public bool IsCanceled
        {
            get
            {
                return isCanceled;
            }
            set
            {
                isCanceled = value;
            }
        }
    }
}
