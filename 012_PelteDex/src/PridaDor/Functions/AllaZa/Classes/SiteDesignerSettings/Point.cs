/*
 * Holds X, Y and Z coordinates as doubles that default to zero, so a Point with only X and Y set
 * has Z equal to 0.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Point
    {
        private double _X = new double();
        public double X
        {
            get { return this._X; }
            set { this._X = value; }
        }
        private double _Y = new double();
        public double Y
        {
            get { return this._Y; }
            set { this._Y = value; }
        }
        private double _Z = new double();
        public double Z
        {
            get { return this._Z; }
            set { this._Z = value; }
        }
    }
}
