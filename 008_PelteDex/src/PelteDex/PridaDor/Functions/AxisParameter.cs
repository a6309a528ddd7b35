/*
 * Holds one named parameter value with separate slots for text, a double, an integer and an
 * element id stored as an int. The properties read and write their backing fields directly with no
 * checks, and nothing on the object records which slot is meaningful.
 */
namespace PelteDex.PridaDor.Functions
{
    public class AxisParameter
    {
        private string _name;
        private string _stringValue;
        private double _doubleValue;
        private int _integerValue;
        private int _eidValue;

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string SValue
        {
            get => _stringValue;
            set => _stringValue = value;
        }

        public double DValue
        {
            get => _doubleValue;
            set => _doubleValue = value;
        }

        public int IValue
        {
            get => _integerValue;
            set => _integerValue = value;
        }

        public int EidValue
        {
            get => _eidValue;
            set => _eidValue = value;
        }

    }
}
