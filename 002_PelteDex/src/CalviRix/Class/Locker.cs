/*
 * Holds a settable cancel flag behind ILocked, starting false until a caller sets IsCanceled.
 */
using CalviRix.Class.Interface;

namespace CalviRix.Class
{
	public class Locker : ILocked
	{
		private bool _iscanceled;

		public bool IsCanceled
		{
			get
			{
				return _iscanceled;
			}
			set
			{
				_iscanceled = value;
			}
		}

		public Locker()
		{
			_iscanceled = false;
		}
	}
}
