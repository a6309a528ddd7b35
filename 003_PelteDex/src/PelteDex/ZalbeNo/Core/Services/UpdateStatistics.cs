/*
 * Collects totals for an update: product count, products with and without replacements,
 * end-of-life products, and a RequiredDownloads list that starts empty.
 */
using System.Collections.Generic;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class UpdateStatistics
    {
        public int TotalProducts { get; set; }
        public int ProductsWithReplacements { get; set; }
        public int ProductsWithoutReplacements { get; set; }
        public int EndOfLifeProducts { get; set; }
        public List<string> RequiredDownloads { get; set; } = new List<string>();
    }
}
