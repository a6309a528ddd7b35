/*
 * Plain data holders for update operations: progress counters with the current product and status,
 * aggregate product counts with required downloads, and a validation outcome with errors and
 * warnings.
 */
using System.Collections.Generic;

namespace PelteDex.ZalbeNo.Core.Services
{
    /// <summary>
    /// Progress information for update operations
    /// </summary>
    public class UpdateProgress
    {
        public int Current { get; set; }
        public int Total { get; set; }
        public string CurrentProduct { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Each list property starts as an empty list, so items can be added without a null check
        /// unless a caller assigns null.
        /// </summary>
        public List<string> Errors { get; set; } = new List<string>();
    }

    public class UpdateStatistics
    {
        public int TotalProducts { get; set; }
        public int ProductsWithReplacements { get; set; }
        public int ProductsWithoutReplacements { get; set; }
        public int EndOfLifeProducts { get; set; }
        public List<string> RequiredDownloads { get; set; } = new List<string>();
    }

    public class UpdateValidationResult
    {
        public bool IsValid { get; set; }
        public List<string> ValidationErrors { get; set; } = new List<string>();
        public List<string> Warnings { get; set; } = new List<string>();
    }
}
