/*
 * Counters and a family-name list for an export, with no logic. The list starts empty, and nothing
 * keeps the with-symbol and without-symbol counts summing to any total.
 */
using System.Collections.Generic;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class ExportStatistics
    {
        public int TotalProducts { get; set; }
        public int CategoryItems { get; set; }
        public int ExportableProducts { get; set; }
        public int ProductsWithSymbols { get; set; }
        public int ProductsWithoutSymbols { get; set; }
        public List<string> ProductFamilies { get; set; } = new List<string>();
    }
}
