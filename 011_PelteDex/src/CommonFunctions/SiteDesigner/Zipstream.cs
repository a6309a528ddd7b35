/*
 * Carries four stream values under fixed JSON keys, each left out of the output while null. The
 * numbers are whole, held as nullable longs, unlike the doubles in Settings.Zipstream, which also
 * holds fpsMode, profile and further fields not present here.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
	public class Zipstream
	{
		private long? _gopDefault;
		private long? _gopMax;
		private string _gopMode;
		private long? _zipStrength;
		[JsonProperty("gopDefault", NullValueHandling = NullValueHandling.Ignore)]
		public long? GopDefault
		{
			get
			{
				return this._gopDefault;
			}
			set
			{
				this._gopDefault = value;
			}
		}
		[JsonProperty("gopMax", NullValueHandling = NullValueHandling.Ignore)]
		public long? GopMax
		{
			get
			{
				return this._gopMax;
			}
			set
			{
				this._gopMax = value;
			}
		}
		[JsonProperty("gopMode", NullValueHandling = NullValueHandling.Ignore)]
		public string GopMode
		{
			get
			{
				return this._gopMode;
			}
			set
			{
				this._gopMode = value;
			}
		}
		[JsonProperty("zipStrength", NullValueHandling = NullValueHandling.Ignore)]
		public long? ZipStrength
		{
			get
			{
				return this._zipStrength;
			}
			set
			{
				this._zipStrength = value;
			}
		}
	}
}
