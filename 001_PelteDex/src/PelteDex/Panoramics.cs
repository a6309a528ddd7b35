/*
 * Holds one public string field, which ToString returns as-is, or null if unset.
 */
namespace PelteDex
{
    public class Panoramics
    {
        public string value;

        public override string ToString()
        {
            var value = this.value;
            return value;
        }
    }

}
