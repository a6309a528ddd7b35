/*
 * Plain data holder for one schedule: id, revision and name are read and written as given, and
 * timeData starts as a new Timedata, so it is never null unless a caller assigns null.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Schedule
    {
        private string _id;
        private string _revision;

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

        public string name { get; set; }

        public Timedata timeData { get; set; } = new Timedata();
    }
}
