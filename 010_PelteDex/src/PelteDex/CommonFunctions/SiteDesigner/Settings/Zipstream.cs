/*
 * Holds eight plain values: two gop numbers, gop and fps modes as strings, a zip strength, a
 * profile name, a useProjectSetting flag and a minimum dynamic fps. Each property is a plain get
 * and set over its backing field, with no validation, so whatever is assigned or deserialized is
 * kept as is.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Zipstream
    {
        private double _gopDefault;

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
        /// No check ties gopMax to gopDefault, so a default above the max is stored as given.
        /// </summary>
        private double _gopMax;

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

        /// <summary>
        /// gopMode and fpsMode accept any string; no set of allowed values is enforced here.
        /// </summary>
        private string _gopMode;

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

        private string _fpsMode;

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

        private double _zipStrength;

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

        private string _profile;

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
        /// useProjectSetting is a plain flag; nothing in this class makes the other values depend
        /// on it.
        /// </summary>
        private bool _useProjectSetting;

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

        /// <summary>
        /// Like the other doubles here, minDynamicFps is 0 until a value is set.
        /// </summary>
        private double _minDynamicFps;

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
}
