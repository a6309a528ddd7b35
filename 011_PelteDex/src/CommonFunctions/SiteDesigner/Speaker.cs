/*
 * Groups a filter, a profile name and a profile override for one speaker. Filter starts as a new
 * SpeakerFilter, so a fresh Speaker always writes a filter object, while the other two start null
 * and are omitted until set.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
	public class Speaker
	{
		private SpeakerFilter _filter = new SpeakerFilter();
		private string _associatedProfile;
		private ProfileOverride _profileOverride;
		[JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
		public SpeakerFilter Filter
		{
			get
			{
				return this._filter;
			}
			set
			{
				this._filter = value;
			}
		}
		[JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
		public string AssociatedProfile
		{
			get
			{
				return this._associatedProfile;
			}
			set
			{
				this._associatedProfile = value;
			}
		}
		[JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
		public ProfileOverride ProfileOverride
		{
			get
			{
				return this._profileOverride;
			}
			set
			{
				this._profileOverride = value;
			}
		}
	}
}
