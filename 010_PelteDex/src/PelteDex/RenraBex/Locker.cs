/*
 * Holds a settable cancel flag for ILocked, which starts false until IsCanceled is set.
 */
namespace PelteDex.RenraBex {
    public class Locker: ILocked {
        private bool isCanceled;

        public Locker() { this.isCanceled = false; }

        public bool IsCanceled {
            get { return this.isCanceled; }
            set { this.isCanceled = value; }
        }
    }
}
