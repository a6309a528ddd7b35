/*
 * Carries stream encoding settings that XmlSerializer reads from and writes to XML. There are
 * eight properties: four doubles, three strings and one bool, each a plain field-backed property
 * with its own element name. No range is checked here, and nothing ties gopDefault to gopMax or
 * minDynamicFps to any other value.
 */
using System.Diagnostics;
using System.Xml.Serialization;
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Zipstream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double gopDefaultField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double gopMaxField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string gopModeField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string fpsModeField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double zipStrengthField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string profileField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool useProjectSettingField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double minDynamicFpsField;
	/// <summary>
	/// Doubles are parsed in XML Schema format, so text such as 2.5 or 1E3 reads the same under any
	/// culture, while 2,5 fails deserialization; a missing element leaves 0.
	/// </summary>
	[XmlElement("gopDefault")]
	public double gopDefault
	{
		get
		{
			return this.gopDefaultField;
		}
		set
		{
			this.gopDefaultField = value;
		}
	}
	[XmlElement("gopMax")]
	public double gopMax
	{
		get
		{
			return this.gopMaxField;
		}
		set
		{
			this.gopMaxField = value;
		}
	}
	/// <summary>
	/// gopMode, fpsMode and profile accept any text, and an absent element leaves null.
	/// </summary>
	[XmlElement("gopMode")]
	public string gopMode
	{
		get
		{
			return this.gopModeField;
		}
		set
		{
			this.gopModeField = value;
		}
	}
	[XmlElement("fpsMode")]
	public string fpsMode
	{
		get
		{
			return this.fpsModeField;
		}
		set
		{
			this.fpsModeField = value;
		}
	}
	[XmlElement("zipStrength")]
	public double zipStrength
	{
		get
		{
			return this.zipStrengthField;
		}
		set
		{
			this.zipStrengthField = value;
		}
	}
	[XmlElement("profile")]
	public string profile
	{
		get
		{
			return this.profileField;
		}
		set
		{
			this.profileField = value;
		}
	}
	/// <summary>
	/// Only xs:boolean text (true, false, 1, 0) is accepted. As a value type it is written on every
	/// serialization, so an instance that was never set emits false.
	/// </summary>
	[XmlElement("useProjectSetting")]
	public bool useProjectSetting
	{
		get
		{
			return this.useProjectSettingField;
		}
		set
		{
			this.useProjectSettingField = value;
		}
	}
	[XmlElement("minDynamicFps")]
	public double minDynamicFps
	{
		get
		{
			return this.minDynamicFpsField;
		}
		set
		{
			this.minDynamicFpsField = value;
		}
	}
}
