/*
 * Minimal ILocked holder for a cancel flag that starts false and any holder may set.
 */
namespace CalviRix.Class
{
    public class Locker : CalviRix.Class.Interface.ILocked
    {
        public Locker()
        {
            this.IsCanceled = false;
        }

        bool _IsCanceled;

        public bool IsCanceled
        {
            get { return this._IsCanceled; }
            set { this._IsCanceled = value; }
        }
    }
}
