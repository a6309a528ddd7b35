namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    /// <summary>
    /// Enum defining different types of integrity log entries
    /// </summary>
    public enum IntegrityLogType
    {
        /// <summary>
        /// Hash verification log entry
        /// </summary>
        HashCheck,
        
        /// <summary>
        /// File existence check log entry
        /// </summary>
        FileExistence,
        
        /// <summary>
        /// Design standard validation log entry
        /// </summary>
        DesignStandardCheck,
        
        /// <summary>
        /// Download operation log entry
        /// </summary>
        Download,
        
        /// <summary>
        /// Cache validation log entry
        /// </summary>
        CacheValidation,
        
        /// <summary>
        /// General information log entry
        /// </summary>
        Info,
        
        /// <summary>
        /// Warning log entry
        /// </summary>
        Warning,
        
        /// <summary>
        /// Error log entry
        /// </summary>
        Error
    }
}
