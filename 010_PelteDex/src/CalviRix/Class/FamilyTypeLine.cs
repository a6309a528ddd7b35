/*
 * Plain container for one family type row: its type name, a version string and a list of string
 * values, with no checks or notifications.
 */
using System.Collections.Generic;

namespace CalviRix.Class
{
    public class FamilyTypeLine
    {
        private List<string> values;
        private string typeName;
        private string version;

        public List<string> Values { get => values; set => values = value; }
        public string TypeName { get => typeName; set => typeName = value; }
        public string Version { get => version; set => version = value; }
    }
}
