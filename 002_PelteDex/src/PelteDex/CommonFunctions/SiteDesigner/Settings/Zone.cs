/*
 * Names a zone by id, revision and name, three strings held in debugger-hidden fields and passed
 * through properties unchanged; each reads null until set.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Zone
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _id;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _revision;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _name;

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			_id = value;
		}
	}

	public string revision
	{
		get
		{
			return _revision;
		}
		set
		{
			_revision = value;
		}
	}

	public string name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}
}
