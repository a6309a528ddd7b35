/*
 * Holds a name and two points, Near and Far, through plain get/set properties with no checks or
 * defaults beyond null.
 */
using Autodesk.Revit.DB;


namespace PelteDex.PridaDor.Functions
{
    public class ZoneXYZ
    {
        #region Private Fields

        private XYZ _Far;

        private string _Name;

        private XYZ _Near;

        #endregion Private Fields


        #region Public Properties

        public XYZ Far
        {
            get { return _Far; }
            set { _Far = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public XYZ Near
        {
            get { return _Near; }
            set { _Near = value; }
        }

        #endregion Public Properties
    }
}
