/*
 * Holds a list of Day entries for each of the seven weekdays, one array per day. Each array is
 * exposed through a property that reads and writes its backing field directly.
 */
using System.Diagnostics;
// Each weekday entry has the Day shape (start, end), as the built PridaDor Timedata types it.
using Monday = PelteDex.CommonFunctions.SiteDesigner.Settings.Day;
using Tuesday = PelteDex.CommonFunctions.SiteDesigner.Settings.Day;
using Wednesday = PelteDex.CommonFunctions.SiteDesigner.Settings.Day;
using Thursday = PelteDex.CommonFunctions.SiteDesigner.Settings.Day;
using Friday = PelteDex.CommonFunctions.SiteDesigner.Settings.Day;
using Saturday = PelteDex.CommonFunctions.SiteDesigner.Settings.Day;
using Sunday = PelteDex.CommonFunctions.SiteDesigner.Settings.Day;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Timedata
{
	/// <summary>
	/// Backing fields are hidden from the debugger, so only the properties show when inspecting an
	/// instance; each stays null until its property is set.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Monday[] _monday;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Tuesday[] _tuesday;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Wednesday[] _wednesday;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Thursday[] _thursday;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Friday[] _friday;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Saturday[] _saturday;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Sunday[] _sunday;

	/// <summary>
	/// Every weekday alias names the same Day type, so an array can move between these properties
	/// unchanged; the setter keeps the given array reference, so later edits to that array show
	/// through the getter.
	/// </summary>
	public Monday[] monday
	{
		get
		{
			return _monday;
		}
		set
		{
			_monday = value;
		}
	}

	public Tuesday[] tuesday
	{
		get
		{
			return _tuesday;
		}
		set
		{
			_tuesday = value;
		}
	}

	public Wednesday[] wednesday
	{
		get
		{
			return _wednesday;
		}
		set
		{
			_wednesday = value;
		}
	}

	public Thursday[] thursday
	{
		get
		{
			return _thursday;
		}
		set
		{
			_thursday = value;
		}
	}

	public Friday[] friday
	{
		get
		{
			return _friday;
		}
		set
		{
			_friday = value;
		}
	}

	public Saturday[] saturday
	{
		get
		{
			return _saturday;
		}
		set
		{
			_saturday = value;
		}
	}

	public Sunday[] sunday
	{
		get
		{
			return _sunday;
		}
		set
		{
			_sunday = value;
		}
	}
}
