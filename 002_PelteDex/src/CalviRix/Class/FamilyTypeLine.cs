/*
 * Holds one family type's name, a version string and its values as text.
 */
using System;
using System.Collections.Generic;

namespace CalviRix.Class
{
    public class FamilyTypeLine
    {
        public List<string> Values { get; set; }
        public string TypeName { get; set; }
        public string Version { get; set; }
    }


}
