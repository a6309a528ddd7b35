/*
 * Plain holder for one named parameter, with separate fields for a string, double, integer and
 * element id value; nothing here ties the name to which value field is filled.
 */
namespace PelteDex.PridaDor.Functions
{
    public class AxisParameter
    {
        private string _pname;
        private string _svalue;
        private double _dvalue;
        private int _ivalue;
        private long _elid;

        public string Name
        {
            get => _pname;
            set => _pname = value;
        }
        public string SValue
        {
            get => _svalue;
            set => _svalue = value;
        }
        public double DValue
        {
            get => _dvalue;
            set => _dvalue = value;
        }
        public int IValue
        {
            get => _ivalue;
            set => _ivalue = value;
        }
        /// <summary>
        /// Keeps an element id as a plain long, not as a Revit ElementId.
        /// </summary>
        public long EidValue
        {
            get => _elid;
            set => _elid = value;
        }
    }
}
