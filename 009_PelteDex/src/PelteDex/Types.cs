/*
 * Holds one string. ToString returns that field, or null if unset.
 */
namespace PelteDex
{
    public class Types
    {
        public string value;

        public override string ToString() { return this.value; }
    }
}
