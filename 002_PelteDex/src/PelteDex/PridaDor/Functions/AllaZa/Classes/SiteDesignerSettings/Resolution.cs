/*
 * Holds a horizontal and vertical integer pair; both stay zero until set, since nothing here
 * validates or initializes them.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class Resolution
	{
		private int _horizontal;

		private int _vertical;

		public int horizontal
		{
			get
			{
				return _horizontal;
			}
			set
			{
				_horizontal = value;
			}
		}

		public int vertical
		{
			get
			{
				return _vertical;
			}
			set
			{
				_vertical = value;
			}
		}
	}
}
