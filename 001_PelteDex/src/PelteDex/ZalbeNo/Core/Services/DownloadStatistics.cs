/*
 * Counters and a file list for a download, with no logic. The list starts empty, and nothing ties
 * its length to the counts.
 */
using System.Collections.Generic;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class DownloadStatistics
    {
        public int TotalProducts { get; set; }
        public int ProductsRequiringDownload { get; set; }
        public int ProductsAlreadyLocal { get; set; }
        public long EstimatedDownloadSize { get; set; }
        public List<string> FilesToDownload { get; set; } = new List<string>();
    }
}
