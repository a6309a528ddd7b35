/*
 * Holds a speaker's filter choices, each under a fixed JSON key, so renaming a C# property does
 * not change the file format. Every nullable value is left out of the JSON while null, so a round
 * trip keeps "not set" apart from false or zero.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
	public class SpeakerFilter
	{
		/// <summary>
		/// Not nullable, so the Ignore setting never applies: the key is always written, as false
		/// by default.
		/// </summary>
		private bool _isPlacementActive = false;
		private string _placement;
		private bool? _outdoor;
		private bool? _basicSolution;
		/// <summary>
		/// Nothing here fixes a unit or range; any double, negative included, is stored as given.
		/// </summary>
		private double? _installationHeight;
		private bool? _isFilterChanged;
		[JsonProperty("isPlacementActive", NullValueHandling = NullValueHandling.Ignore)]
		public bool isPlacementActive
		{
			get
			{
				return this._isPlacementActive;
			}
			set
			{
				this._isPlacementActive = value;
			}
		}
		[JsonProperty("placement", NullValueHandling = NullValueHandling.Ignore)]
		public string Placement
		{
			get
			{
				return this._placement;
			}
			set
			{
				this._placement = value;
			}
		}
		[JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
		public bool? Outdoor
		{
			get
			{
				return this._outdoor;
			}
			set
			{
				this._outdoor = value;
			}
		}
		[JsonProperty("basicSolution", NullValueHandling = NullValueHandling.Ignore)]
		public bool? BasicSolution
		{
			get
			{
				return this._basicSolution;
			}
			set
			{
				this._basicSolution = value;
			}
		}
		[JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
		public double? InstallationHeight
		{
			get
			{
				return this._installationHeight;
			}
			set
			{
				this._installationHeight = value;
			}
		}
		[JsonProperty("isFilterChanged", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsFilterChanged
		{
			get
			{
				return this._isFilterChanged;
			}
			set
			{
				this._isFilterChanged = value;
			}
		}
	}
}
