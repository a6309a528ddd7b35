/*
 * Carries a cancel flag for ILocked, which starts out as not canceled.
 */
using CalviRix.Class.Interface;

namespace CalviRix.Class {
    public class Locker : ILocked {
        #region Constructors

        public Locker() {
            this.IsCanceled = false;
        }

        #endregion

        public bool IsCanceled { get; set; }
    }
}
