/*
 * Plain data holders for download outcomes. `DownloadResult` covers one product, and
 * `BulkDownloadResult` splits many products into succeeded and failed lists plus error messages.
 * `DownloadProgress` is a snapshot of a running batch, and `DownloadStatistics` keeps totals. None
 * of them contains logic, so the code that fills them is responsible for keeping related fields
 * consistent.
 */
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Core.Services
{
    /// <summary>
    /// The three lists start empty and non-null so callers can `Add` straight away; the setters
    /// allow replacing them, including with null. `Errors` holds bare strings with no link to a
    /// product, so matching a message to an entry in `FailedDownloads` depends entirely on how the
    /// filling code orders or words them.
    /// </summary>
    public class BulkDownloadResult
    {
        private System.Collections.Generic.List<ProductNew> _successfulDownloads = new System.Collections.Generic.List<ProductNew>();

        private System.Collections.Generic.List<ProductNew> _failedDownloads = new System.Collections.Generic.List<ProductNew>();

        private System.Collections.Generic.List<string> _errors = new System.Collections.Generic.List<string>();

        public BulkDownloadResult()
        {
        }

        public System.Collections.Generic.List<ProductNew> SuccessfulDownloads
        {
            get
            {
                return _successfulDownloads;
            }
            set
            {
                _successfulDownloads = value;
            }
        }

        public System.Collections.Generic.List<ProductNew> FailedDownloads
        {
            get
            {
                return _failedDownloads;
            }
            set
            {
                _failedDownloads = value;
            }
        }

        public System.Collections.Generic.List<string> Errors
        {
            get
            {
                return _errors;
            }
            set
            {
                _errors = value;
            }
        }
    }

    /// <summary>
    /// No field has an initializer, so `CurrentProduct` is null and the numbers are 0 until set.
    /// `ProgressPercentage` is stored, not computed from `CompletedCount` and `TotalCount`, so it
    /// can disagree with them. Any caller that derives it by division must handle `TotalCount`
    /// being 0.
    /// </summary>
    public class DownloadProgress
    {
        private string _currentProduct;

        private int _completedCount;

        private int _totalCount;

        private double _progressPercentage;

        public string CurrentProduct
        {
            get
            {
                return _currentProduct;
            }
            set
            {
                _currentProduct = value;
            }
        }

        public int CompletedCount
        {
            get
            {
                return _completedCount;
            }
            set
            {
                _completedCount = value;
            }
        }

        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                _totalCount = value;
            }
        }

        public double ProgressPercentage
        {
            get
            {
                return _progressPercentage;
            }
            set
            {
                _progressPercentage = value;
            }
        }
    }

    /// <summary>
    /// `Success` is a separate flag, not derived from `Errors` or `DownloadedFiles`, so a result
    /// can say true while still carrying messages; `Product` stays null until assigned. Both lists
    /// start empty, so reading them never hits null unless a setter put it there.
    /// </summary>
    public class DownloadResult
    {
        private ProductNew _product;

        private bool _success;

        private System.Collections.Generic.List<string> _downloadedFiles = new System.Collections.Generic.List<string>();

        private System.Collections.Generic.List<string> _errors = new System.Collections.Generic.List<string>();

        public DownloadResult()
        {
        }

        public ProductNew Product
        {
            get
            {
                return _product;
            }
            set
            {
                _product = value;
            }
        }

        public bool Success
        {
            get
            {
                return _success;
            }
            set
            {
                _success = value;
            }
        }

        public System.Collections.Generic.List<string> DownloadedFiles
        {
            get
            {
                return _downloadedFiles;
            }
            set
            {
                _downloadedFiles = value;
            }
        }

        public System.Collections.Generic.List<string> Errors
        {
            get
            {
                return _errors;
            }
            set
            {
                _errors = value;
            }
        }
    }

    /// <summary>
    /// All counters start at zero and are set independently. Nothing here keeps `TotalDownloads`
    /// equal to `SuccessfulDownloads` plus `FailedDownloads`, or ties `AverageDownloadSpeed` to the
    /// byte total. The byte total is a `long`, so it can hold sums beyond the int range of roughly
    /// 2.1 billion.
    /// </summary>
    public class DownloadStatistics
    {
        private int _totalDownloads;

        private int _successfulDownloads;

        private int _failedDownloads;

        private long _totalBytesDownloaded;

        private double _averageDownloadSpeed;

        public int TotalDownloads
        {
            get
            {
                return _totalDownloads;
            }
            set
            {
                _totalDownloads = value;
            }
        }

        public int SuccessfulDownloads
        {
            get
            {
                return _successfulDownloads;
            }
            set
            {
                _successfulDownloads = value;
            }
        }

        public int FailedDownloads
        {
            get
            {
                return _failedDownloads;
            }
            set
            {
                _failedDownloads = value;
            }
        }

        public long TotalBytesDownloaded
        {
            get
            {
                return _totalBytesDownloaded;
            }
            set
            {
                _totalBytesDownloaded = value;
            }
        }

        public double AverageDownloadSpeed
        {
            get
            {
                return _averageDownloadSpeed;
            }
            set
            {
                _averageDownloadSpeed = value;
            }
        }
    }
}
