/*
 * Holds a lat and lng pair as plain doubles, with no range check or conversion on either property.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Location
    {
        /// <summary>
        /// new double() is zero, so a coordinate that was never set reads as 0.
        /// </summary>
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
