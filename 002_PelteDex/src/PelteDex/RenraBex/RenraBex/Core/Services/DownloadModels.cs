/*
 * Defines plain data carriers for downloads: a per-product result with its files and errors, a
 * bulk result that sorts products into successful and failed lists, a progress snapshot and
 * aggregate statistics. Every list starts empty, so callers can add to it without a null check.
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
        /// Stored rather than computed from CompletedCount and TotalCount, so whoever fills this
        /// object must set all three consistently.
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
