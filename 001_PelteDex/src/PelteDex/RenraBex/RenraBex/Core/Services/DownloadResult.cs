/*
 * Plain data carriers for download outcomes: a per-product result, a bulk result that splits
 * products into successful and failed lists, totals for statistics and a progress snapshot. The
 * list properties start as empty lists, so callers can add to them right away without creating
 * them first.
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

    public class DownloadStatistics
    {
        public int TotalDownloads { get; set; }
        public int SuccessfulDownloads { get; set; }
        public int FailedDownloads { get; set; }
        public long TotalBytesDownloaded { get; set; }
        public double AverageDownloadSpeed { get; set; }
    }

    public class DownloadProgress
    {
        public string CurrentProduct { get; set; }
        public int CompletedCount { get; set; }
        public int TotalCount { get; set; }
        /// <summary>
        /// Set separately from CompletedCount and TotalCount rather than derived from them, so
        /// whoever fills this object must keep the three values consistent.
        /// </summary>
        public double ProgressPercentage { get; set; }
    }
}
