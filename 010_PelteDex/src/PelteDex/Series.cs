/*
 * Holds one public string and returns it from ToString, giving null when it is unset.
 */
namespace PelteDex
{
    public class Series
    {
        public string value;

        public override string ToString()
        {
            return value;
        }
    }
}
