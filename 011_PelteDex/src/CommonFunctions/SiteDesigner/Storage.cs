/*
 * Carries retentionTime as a nullable long and leaves it out of the JSON while null, whereas
 * Settings.Storage uses a plain double.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
	public class Storage
	{
		private long? _retentionTime;
		[JsonProperty("retentionTime", NullValueHandling = NullValueHandling.Ignore)]
		public long? RetentionTime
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
