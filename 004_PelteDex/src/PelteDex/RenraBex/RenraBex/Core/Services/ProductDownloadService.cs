/*
 * Declares plain data carriers for download outcomes: a per-product result with its files and
 * errors, a bulk result that sorts products into successful and failed lists, a progress snapshot
 * and aggregate statistics. The collection properties start as empty lists, so callers can add
 * entries without null checks.
 */
using System.Collections.Generic;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    public class DownloadResult
    {
        public ProductNew Product { get; set; }
        public bool Success { get; set; }
        public List<string> DownloadedFiles { get; set; } = new List<string>();
        public List<string> Errors { get; set; } = new List<string>();
    }

    public class BulkDownloadResult
    {
        public List<ProductNew> SuccessfulDownloads { get; set; } = new List<ProductNew>();
        public List<ProductNew> FailedDownloads { get; set; } = new List<ProductNew>();
        public List<string> Errors { get; set; } = new List<string>();
    }

    public class DownloadProgress
    {
        public string CurrentProduct { get; set; }
        public int CompletedCount { get; set; }
        public int TotalCount { get; set; }
        /// <summary>
        /// This value is set on its own and is not derived from CompletedCount and TotalCount, so
        /// whoever fills the object must keep the three consistent.
        /// </summary>
        public double ProgressPercentage { get; set; }
    }

    public class DownloadStatistics
    {
        public int TotalDownloads { get; set; }
        public int SuccessfulDownloads { get; set; }
        public int FailedDownloads { get; set; }
        public long TotalBytesDownloaded { get; set; }
        public double AverageDownloadSpeed { get; set; }
    }
}
