/*
 * Holds one weekly schedule for XmlSerializer, with one array per weekday, each mapped to elements
 * named after that day. The properties only pass values to and from their backing fields, without
 * checks or copies, so the caller and the instance share whatever array is set.
 */
using System.Diagnostics;
using System.Xml.Serialization;
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Timedata
{
	/// <summary>
	/// Hiding the backing fields from debugger views leaves only the public properties visible when
	/// inspecting an instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Monday[] mondayField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Tuesday[] tuesdayField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Wednesday[] wednesdayField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Thursday[] thursdayField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Friday[] fridayField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Saturday[] saturdayField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Sunday[] sundayField;
	/// <summary>
	/// With XmlElement on an array, each repeated monday element directly under the parent becomes
	/// one array item, with no wrapping element; the other six days follow this pattern, and
	/// element names match case-sensitively.
	/// </summary>
	[XmlElement("monday")]
	public Monday[] monday
	{
		get
		{
			return this.mondayField;
		}
		set
		{
			this.mondayField = value;
		}
	}
	[XmlElement("tuesday")]
	public Tuesday[] tuesday
	{
		get
		{
			return this.tuesdayField;
		}
		set
		{
			this.tuesdayField = value;
		}
	}
	[XmlElement("wednesday")]
	public Wednesday[] wednesday
	{
		get
		{
			return this.wednesdayField;
		}
		set
		{
			this.wednesdayField = value;
		}
	}
	[XmlElement("thursday")]
	public Thursday[] thursday
	{
		get
		{
			return this.thursdayField;
		}
		set
		{
			this.thursdayField = value;
		}
	}
	[XmlElement("friday")]
	public Friday[] friday
	{
		get
		{
			return this.fridayField;
		}
		set
		{
			this.fridayField = value;
		}
	}
	[XmlElement("saturday")]
	public Saturday[] saturday
	{
		get
		{
			return this.saturdayField;
		}
		set
		{
			this.saturdayField = value;
		}
	}
	[XmlElement("sunday")]
	public Sunday[] sunday
	{
		get
		{
			return this.sundayField;
		}
		set
		{
			this.sundayField = value;
		}
	}
}
