/*
 * Holds a zone's id, revision and name as strings, all null until set; the revision is text, so
 * nothing here compares or orders revisions.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
	public class Zone
	{
		private string _id;
		private string _revision;
		private string _name;
		public string id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}
		public string revision
		{
			get
			{
				return this._revision;
			}
			set
			{
				this._revision = value;
			}
		}
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}
	}
}
