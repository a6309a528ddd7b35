/*
 * Describes a named schedule by id, revision and name, and carries its timing in a Timedata
 * object. None of the setters check their values.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
	public class Schedule
	{
		private string _id;

		private string _revision;

		private string _name;

		/// <summary>
		/// Starts as a fresh Timedata, so timeData is not null on a new Schedule, although the
		/// setter accepts null.
		/// </summary>
		private Timedata _timeData = new Timedata();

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

		public Timedata timeData
		{
			get
			{
				return _timeData;
			}
			set
			{
				_timeData = value;
			}
		}
	}
}
