/*
 * Holds a weekly schedule as seven arrays, one for each weekday from monday to sunday, and each
 * array has its own element type. The arrays start null and the setters store any value given. A
 * day with no entries may therefore be null rather than empty, so code that reads a day must check
 * for null before iterating.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Timedata
    {
        /// <summary>
        /// There are no JsonProperty attributes, so the JSON names follow these lowercase property
        /// names unless the serializer settings rename them.
        /// </summary>
        private Monday[] _monday;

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

        private Tuesday[] _tuesday;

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

        private Wednesday[] _wednesday;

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

        private Thursday[] _thursday;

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

        private Friday[] _friday;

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

        private Saturday[] _saturday;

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

        private Sunday[] _sunday;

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
}
