/*
 * Severity levels for a log entry, with Info as the default value.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public enum SDImportExportLogItemType
    {
        Info,
        Warning,
        Error,
        Igoring
    }
}
