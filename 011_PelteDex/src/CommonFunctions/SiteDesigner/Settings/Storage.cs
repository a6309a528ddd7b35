/*
 * Holds a retention time as a plain double, so unlike SiteDesigner.Storage's long it can never be
 * null.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
	public class Storage
	{
		private double _retentionTime;
		public double retentionTime
		{
			get
			{
				return this._retentionTime;
			}
			set
			{
				this._retentionTime = value;
			}
		}
	}
}
