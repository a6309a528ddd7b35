/*
 * Holds stream settings as plain properties: numbers as double, modes and profile as strings, and
 * one bool. Nothing is checked on set, so gopDefault may exceed gopMax and any text is accepted
 * for the modes. SiteDesigner.Zipstream carries only four of these, as nullable values.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
	public class Zipstream
	{
		private double _gopDefault;
		private double _gopMax;
		/// <summary>
		/// Both modes are free text, and nothing here limits them to a set of values.
		/// </summary>
		private string _gopMode;
		private string _fpsMode;
		private double _zipStrength;
		private string _profile;
		/// <summary>
		/// Defaults to false and, unlike the strings, can never be null.
		/// </summary>
		private bool _useProjectSetting;
		private double _minDynamicFps;
		public double gopDefault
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
		public double gopMax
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
		public string gopMode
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
		public string fpsMode
		{
			get
			{
				return this._fpsMode;
			}
			set
			{
				this._fpsMode = value;
			}
		}
		public double zipStrength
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
		public string profile
		{
			get
			{
				return this._profile;
			}
			set
			{
				this._profile = value;
			}
		}
		public bool useProjectSetting
		{
			get
			{
				return this._useProjectSetting;
			}
			set
			{
				this._useProjectSetting = value;
			}
		}
		public double minDynamicFps
		{
			get
			{
				return this._minDynamicFps;
			}
			set
			{
				this._minDynamicFps = value;
			}
		}
	}
}
