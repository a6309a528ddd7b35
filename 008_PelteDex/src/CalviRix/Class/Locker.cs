/*
 * Holds one cancel flag behind ILocked: it starts false, and any holder of the instance can set or
 * read it through IsCanceled.
 */
namespace CalviRix.Class
{
    public class Locker : Interface.ILocked
    {
        #region Fields
        private bool _Cancel;
        #endregion

        #region Constructors
        public Locker()
        {
            this._Cancel = false;
        }
        #endregion

        #region Implement ILocked
        public bool IsCanceled { get => _Cancel; set => _Cancel = value; }
        #endregion
    }
}
