/*
 * Plain holder pairing a checked flag with a DevExpress ObjectState.
 */
using DevExpress.Utils.Drawing;

namespace CalviRix.Forms
{
    public class ColumnStateRepository
    {
        bool _Checked;

        public bool Checked
        {
            get { return this._Checked; }
            set { this._Checked = value; }
        }

        ObjectState _State;

        public ObjectState State
        {
            get { return this._State; }
            set { this._State = value; }
        }
    }
}
