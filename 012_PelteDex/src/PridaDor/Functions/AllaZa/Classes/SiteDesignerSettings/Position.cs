/*
 * Same shape as Location: lat and lng doubles, both zero until set, with no range check.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Position
    {
        private double _lat = new double();
        public double lat
        {
            get { return this._lat; }
            set { this._lat = value; }
        }
        private double _lng = new double();
        public double lng
        {
            get { return this._lng; }
            set { this._lng = value; }
        }
    }
}
