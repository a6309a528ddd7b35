namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    using System;
    using System.Diagnostics;
    
    
    /// <summary>
    /// A single entry of the file integrity log.
    /// </summary>
    public class IntegrityLogEntry
    {
        
        /// <summary>
        /// Each backing field is hidden from the debugger so each value shows once, under its
        /// property, not twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PelteDex.RenraBex.RenraBex.Core.Utils.IntegrityLogType entryType;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fileName;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string localHash;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string remoteHash;
        
        /// <summary>
        /// Stored as given and never computed from LocalHash and RemoteHash here, so it can
        /// disagree with them if the caller sets them inconsistently.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool hashMatched;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string designStandard;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fileDesignStandard;
        
        /// <summary>
        /// Not derived from DesignStandard and FileDesignStandard. Whoever fills the entry decides
        /// the match and must keep the three fields consistent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool designStandardMatched;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool fileExists;
        
        /// <summary>
        /// No range check; a negative value is stored as is. Defaults to 0, which cannot be told
        /// apart from an empty file unless FileExists is also read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long fileSizeBytes;
        
        /// <summary>
        /// Nullable so a missing date can be recorded as null instead of a DateTime default. Stays
        /// null until a value is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> lastModified;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string azureContainer;
        
        /// <summary>
        /// Defaults to false, so an entry that never records a download reads as a failed one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool downloadSuccess;
        
        /// <summary>
        /// Independent of FileSizeBytes. A partial download can leave this below the file size
        /// without either value being adjusted.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long bytesDownloaded;
        
        /// <summary>
        /// Defaults to TimeSpan.Zero when not set. Any duration, including a negative one, is
        /// accepted unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.TimeSpan downloadDuration;
        
        /// <summary>
        /// Defaults to false and is not tied to HashMatched or DesignStandardMatched. Cache
        /// validity is whatever the caller decided.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool cacheValid;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string validationReason;
        
        /// <summary>
        /// Not set on construction. An entry that never gets a timestamp keeps DateTime.MinValue,
        /// which sorts before every real entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime timestamp;
        
        /// <summary>
        /// Gets or sets the kind of log entry.
        /// </summary>
        public IntegrityLogType EntryType
        {
            get
            {
                return this.entryType;
            }
            set
            {
                // The default is the enum's zero value until this is assigned.
                this.entryType = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the hash of the local file.
        /// </summary>
        public string LocalHash
        {
            get
            {
                return this.localHash;
            }
            set
            {
                this.localHash = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the hash of the remote file.
        /// </summary>
        public string RemoteHash
        {
            get
            {
                return this.remoteHash;
            }
            set
            {
                this.remoteHash = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the local and remote hashes matched.
        /// </summary>
        public bool HashMatched
        {
            get
            {
                return this.hashMatched;
            }
            set
            {
                this.hashMatched = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the expected design standard.
        /// </summary>
        public string DesignStandard
        {
            get
            {
                return this.designStandard;
            }
            set
            {
                this.designStandard = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the design standard found in the file.
        /// </summary>
        public string FileDesignStandard
        {
            get
            {
                return this.fileDesignStandard;
            }
            set
            {
                this.fileDesignStandard = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the design standards matched.
        /// </summary>
        public bool DesignStandardMatched
        {
            get
            {
                return this.designStandardMatched;
            }
            set
            {
                this.designStandardMatched = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the file exists.
        /// </summary>
        public bool FileExists
        {
            get
            {
                return this.fileExists;
            }
            set
            {
                this.fileExists = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the file size in bytes.
        /// </summary>
        public long FileSizeBytes
        {
            get
            {
                return this.fileSizeBytes;
            }
            set
            {
                this.fileSizeBytes = value;
            }
        }
        
        /// <summary>
        /// Gets or sets when the file was last modified.
        /// </summary>
        public Nullable<System.DateTime> LastModified
        {
            get
            {
                return this.lastModified;
            }
            set
            {
                // Assigning null clears a previously recorded date.
                this.lastModified = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the storage container name.
        /// </summary>
        public string AzureContainer
        {
            get
            {
                return this.azureContainer;
            }
            set
            {
                this.azureContainer = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the download succeeded.
        /// </summary>
        public bool DownloadSuccess
        {
            get
            {
                return this.downloadSuccess;
            }
            set
            {
                this.downloadSuccess = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the number of bytes downloaded.
        /// </summary>
        public long BytesDownloaded
        {
            get
            {
                return this.bytesDownloaded;
            }
            set
            {
                this.bytesDownloaded = value;
            }
        }
        
        /// <summary>
        /// Gets or sets how long the download took.
        /// </summary>
        public TimeSpan DownloadDuration
        {
            get
            {
                return this.downloadDuration;
            }
            set
            {
                this.downloadDuration = value;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the cached file is valid.
        /// </summary>
        public bool CacheValid
        {
            get
            {
                return this.cacheValid;
            }
            set
            {
                this.cacheValid = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the reason given by the validation.
        /// </summary>
        public string ValidationReason
        {
            get
            {
                return this.validationReason;
            }
            set
            {
                this.validationReason = value;
            }
        }
        
        /// <summary>
        /// Gets or sets when the entry was recorded.
        /// </summary>
        public DateTime Timestamp
        {
            get
            {
                return this.timestamp;
            }
            set
            {
                this.timestamp = value;
            }
        }
    }
}
