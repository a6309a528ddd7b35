/*
 * Holds one line of family type data: a type name, a version string and a list of string values.
 * Values stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace CalviRix.Class
{
    public class FamilyTypeLine
    {
        private List<string> _Values;
        private string _typeName;
        private string _version;

        public List<string> Values { get => _Values; set => _Values = value; }
        public string TypeName { get => _typeName; set => _typeName = value; }
        public string Version { get => _version; set => _version = value; }
    }
}
