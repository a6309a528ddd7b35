namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    /// <summary>
    /// Event names of the telemetry entries the add-in writes besides the integrity log.
    /// </summary>
    public static class LogType
    {
        /// <summary>
        /// Warnings collected while the product list was loaded into memory.
        /// </summary>
        public const string Memory = "Memory";
    }
}
