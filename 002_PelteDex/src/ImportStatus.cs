/// <summary>
/// Outcome of a site designer import or export run, kept by ImportExportLog2.Status (no caller
/// reads or sets a value other than the default).
/// </summary>
internal enum ImportStatus
{
    None
}
