/*
 * One table row: every cell in order, plus its first and version cells.
 */
using System.Collections.Generic;

namespace CalviRix.Class {
    public class FamilyTypeLine {
        public List<string> Values { get; set; }

        public string TypeName { get; set; }

        public string Version { get; set; }
    }
}
