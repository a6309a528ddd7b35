/*
 * Holds just a parameter's name, as an entry in FamParameterGroup lists.
 */
using System;

namespace CalviRix.Class
{
    public class FamParameter
    {
        public String Name { get; set; }
    }
}
