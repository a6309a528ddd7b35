/*
 * Holds a file's last-update time, size in bytes and version number.
 */
using System;

internal sealed class FileMetadata
{
    public DateTime LastUpdated { get; set; }

    public long FileSizeBytes { get; set; }

    public int Version { get; set; }
}
