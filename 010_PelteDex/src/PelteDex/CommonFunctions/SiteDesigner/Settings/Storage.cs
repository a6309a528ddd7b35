/*
 * Holds a storage retention time as a double, with no unit or range check.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Storage
    {
        private double _retentionTime;

        public double retentionTime
        {
            get
            {
                return _retentionTime;
            }
            set
            {
                _retentionTime = value;
            }
        }
    }
}
