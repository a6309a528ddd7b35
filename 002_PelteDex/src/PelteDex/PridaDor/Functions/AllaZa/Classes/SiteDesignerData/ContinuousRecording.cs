/*
 * Holds one set of video settings as a plain Newtonsoft.Json record, used for the triggered,
 * continuous and live-view blocks of a node. Each property is a bare get/set over a hidden backing
 * field, with no validation or derived values. Every property but Schedule skips nulls.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Its properties carry no Order, so their JSON key order is left to Json.NET's default.
    /// </summary>
    public class ContinuousRecording
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? frameRate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? compression;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? dayMotion;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? dayTriggerTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? nightMotion;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? nightTriggerTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string schedule;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string videoEncoding;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string resolution;

		/// <summary>
		/// Whole-number values only.
		/// </summary>
		[JsonProperty("frameRate", NullValueHandling = NullValueHandling.Ignore)]
		public long? FrameRate
		{
			get
			{
				return frameRate;
			}
			set
			{
				frameRate = value;
			}
		}

		[JsonProperty("compression", NullValueHandling = NullValueHandling.Ignore)]
		public long? Compression
		{
			get
			{
				return compression;
			}
			set
			{
				compression = value;
			}
		}

		[JsonProperty("dayMotion", NullValueHandling = NullValueHandling.Ignore)]
		public long? DayMotion
		{
			get
			{
				return dayMotion;
			}
			set
			{
				dayMotion = value;
			}
		}

		[JsonProperty("dayTriggerTime", NullValueHandling = NullValueHandling.Ignore)]
		public long? DayTriggerTime
		{
			get
			{
				return dayTriggerTime;
			}
			set
			{
				dayTriggerTime = value;
			}
		}

		[JsonProperty("nightMotion", NullValueHandling = NullValueHandling.Ignore)]
		public long? NightMotion
		{
			get
			{
				return nightMotion;
			}
			set
			{
				nightMotion = value;
			}
		}

		[JsonProperty("nightTriggerTime", NullValueHandling = NullValueHandling.Ignore)]
		public long? NightTriggerTime
		{
			get
			{
				return nightTriggerTime;
			}
			set
			{
				nightTriggerTime = value;
			}
		}

		/// <summary>
		/// Unlike every other property here, this one has no NullValueHandling.Ignore. A null
		/// schedule is therefore written as "schedule": null unless the serializer's own settings
		/// ignore nulls. On reading, an explicit null is assigned, replacing any earlier value.
		/// </summary>
		[JsonProperty("schedule")]
		public string Schedule
		{
			get
			{
				return schedule;
			}
			set
			{
				schedule = value;
			}
		}

		/// <summary>
		/// VideoEncoding and Resolution are free-form strings with no check against any allowed
		/// set.
		/// </summary>
		[JsonProperty("videoEncoding", NullValueHandling = NullValueHandling.Ignore)]
		public string VideoEncoding
		{
			get
			{
				return videoEncoding;
			}
			set
			{
				videoEncoding = value;
			}
		}

		[JsonProperty("resolution", NullValueHandling = NullValueHandling.Ignore)]
		public string Resolution
		{
			get
			{
				return resolution;
			}
			set
			{
				resolution = value;
			}
		}
	}

}
