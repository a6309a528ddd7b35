/*
 * Maps an id, a revision and a name as plain XML string elements for XmlSerializer. An absent
 * element leaves its property null, and no value is parsed or checked, so a revision such as 3
 * stays text.
 */
using System.Diagnostics;
using System.Xml.Serialization;
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Zone
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string idField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string revisionField;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string nameField;
	[XmlElement("id")]
	public string id
	{
		get
		{
			return this.idField;
		}
		set
		{
			this.idField = value;
		}
	}
	[XmlElement("revision")]
	public string revision
	{
		get
		{
			return this.revisionField;
		}
		set
		{
			this.revisionField = value;
		}
	}
	[XmlElement("name")]
	public string name
	{
		get
		{
			return this.nameField;
		}
		set
		{
			this.nameField = value;
		}
	}
}
