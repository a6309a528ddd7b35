/*
 * Carries eight video settings as plain read-write properties with no checks, so any double,
 * string or bool given is stored and returned as is.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Zipstream
{
	/// <summary>
	/// Hidden from the debugger so inspection shows the properties; until set, the doubles read 0,
	/// the strings null and the flag false.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _gopDefault;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _gopMax;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _gopMode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _fpsMode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _zipStrength;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _profile;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _useProjectSetting;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _minDynamicFps;

	public double gopDefault
	{
		get
		{
			return _gopDefault;
		}
		set
		{
			_gopDefault = value;
		}
	}

	/// <summary>
	/// Nothing ties this to gopDefault; a value below it is kept unchanged.
	/// </summary>
	public double gopMax
	{
		get
		{
			return _gopMax;
		}
		set
		{
			_gopMax = value;
		}
	}

	public string gopMode
	{
		get
		{
			return _gopMode;
		}
		set
		{
			_gopMode = value;
		}
	}

	public string fpsMode
	{
		get
		{
			return _fpsMode;
		}
		set
		{
			_fpsMode = value;
		}
	}

	public double zipStrength
	{
		get
		{
			return _zipStrength;
		}
		set
		{
			_zipStrength = value;
		}
	}

	public string profile
	{
		get
		{
			return _profile;
		}
		set
		{
			_profile = value;
		}
	}

	/// <summary>
	/// A plain flag; this class reads none of its other values based on it.
	/// </summary>
	public bool useProjectSetting
	{
		get
		{
			return _useProjectSetting;
		}
		set
		{
			_useProjectSetting = value;
		}
	}

	public double minDynamicFps
	{
		get
		{
			return _minDynamicFps;
		}
		set
		{
			_minDynamicFps = value;
		}
	}
}
