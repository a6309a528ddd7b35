/*
 * Stores a grid column's checked flag together with its DevExpress drawing state, and both can be
 * set freely.
 */
using DevExpress.Utils.Drawing;

namespace CalviRix.Forms
{
	public class ColumnStateRepository
	{
		private bool _checked;

		private ObjectState _state;

		public bool Checked
		{
			get
			{
				return _checked;
			}
			set
			{
				_checked = value;
			}
		}

		public ObjectState State
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
			}
		}
	}
}
