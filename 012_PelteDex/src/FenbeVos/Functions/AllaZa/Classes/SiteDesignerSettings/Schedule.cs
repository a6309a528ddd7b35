/*
 * Holds one named schedule as plain data: id, revision and name strings plus a Timedata value,
 * each behind a get/set property over a private field, with lowercase names that a default
 * Json.NET serializer would write unchanged as keys.
 */
using Newtonsoft.Json;

namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Schedule
    {
        private string _id;

        private string _revision;

        private string _name;

        /// <summary>
        /// Starts as a new Timedata so a fresh schedule's timeData is never null; the setter still
        /// accepts null and stores whatever reference it is given.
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
