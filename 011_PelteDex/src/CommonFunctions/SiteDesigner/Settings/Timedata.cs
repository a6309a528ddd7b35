/*
 * Groups seven arrays, one per weekday, each typed by its own same-named class, behind plain get
 * and set properties with lowercase names and no attributes. Nothing creates the arrays, so each
 * stays null until set. Each setter keeps the reference it is given, so later changes made through
 * that array are seen here too.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
	public class Timedata
	{
		private Monday[] _monday;
		private Tuesday[] _tuesday;
		private Wednesday[] _wednesday;
		private Thursday[] _thursday;
		private Friday[] _friday;
		private Saturday[] _saturday;
		private Sunday[] _sunday;
		public Monday[] monday
		{
			get
			{
				return this._monday;
			}
			set
			{
				this._monday = value;
			}
		}
		public Tuesday[] tuesday
		{
			get
			{
				return this._tuesday;
			}
			set
			{
				this._tuesday = value;
			}
		}
		public Wednesday[] wednesday
		{
			get
			{
				return this._wednesday;
			}
			set
			{
				this._wednesday = value;
			}
		}
		public Thursday[] thursday
		{
			get
			{
				return this._thursday;
			}
			set
			{
				this._thursday = value;
			}
		}
		public Friday[] friday
		{
			get
			{
				return this._friday;
			}
			set
			{
				this._friday = value;
			}
		}
		public Saturday[] saturday
		{
			get
			{
				return this._saturday;
			}
			set
			{
				this._saturday = value;
			}
		}
		public Sunday[] sunday
		{
			get
			{
				return this._sunday;
			}
			set
			{
				this._sunday = value;
			}
		}
	}
}
