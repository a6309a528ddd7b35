/*
 * Holds a single family parameter by name only, as a plain get/set wrapper over one field.
 */
namespace CalviRix.Class
{
    public class FamParameter
    {
        private string _name;

        public string Name { get => _name; set => _name = value; }
    }
}
