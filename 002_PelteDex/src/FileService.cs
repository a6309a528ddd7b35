using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using Newtonsoft.Json;
using System.Threading;
using System.Text.RegularExpressions;

/// <summary>
/// Implementation of file service that handles local file system operations
/// Provides methods for file system interactions, I/O, JSON and CSV processing
/// </summary>
internal sealed class FileService : IFileService
{
    /// <summary>
    /// Every Core method catches all exceptions, logs them and returns a fallback value (false,
    /// empty, -1, DateTime.MinValue or default), so callers must check results instead of catching.
    /// </summary>
    private readonly ILogger _logger;

    internal FileService(ILogger logger)
    {
        // Every method logs, including from its catch blocks, so a null logger is rejected here
        // instead of failing later.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Checks if a file is currently locked by another process (e.g. Revit).
    /// </summary>
    /// <param name="file">The file to check.</param>
    /// <returns>True if locked, otherwise false.</returns>
    public bool IsFileLocked(FileInfo file)
    {
        return CheckFileLocked(file);
    }

    /// <summary>
    /// Reads a CSV file and converts it into a DataTable object.
    /// </summary>
    /// <param name="filePath">Path to the CSV file.</param>
    /// <returns>DataTable containing the CSV data.</returns>
    public DataTable ConvertCsvToDataTable(string filePath)
    {
        return ReadCsvTable(filePath);
    }

    /// <summary>
    /// Asynchronously writes text content to a file with cancellation support
    /// </summary>
    /// <param name="filePath">Path where the file will be written</param>
    /// <param name="content">Text content to write</param>
    /// <param name="cancellationToken">Cancellation token to abort the operation</param>
    /// <returns>True if write succeeded, false otherwise</returns>
    public async Task<bool> WriteTextAsync(string filePath, string content, CancellationToken cancellationToken)
    {
        return await WriteTextCore(filePath, content, cancellationToken);
    }

    /// <summary>
    /// Asynchronously reads all text content from a file with cancellation support
    /// </summary>
    /// <param name="filePath">Path to the file to read</param>
    /// <param name="cancellationToken">Cancellation token to abort the operation</param>
    /// <returns>File content as string</returns>
    public async Task<string> ReadTextAsync(string filePath, CancellationToken cancellationToken)
    {
        return await ReadTextCore(filePath, cancellationToken);
    }

    /// <summary>
    /// Copies a file from source to destination path
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation
    /// </remarks>
    /// <param name="sourcePath">Source file path</param>
    /// <param name="destPath">Destination file path</param>
    /// <param name="overwrite">Flag for overwriting an existing destination file</param>
    /// <returns>Operation result</returns>
    public bool CopyFile(string sourcePath, string destPath, bool overwrite)
    {
        return CopyFileCore(sourcePath, destPath, overwrite);
    }

    /// <summary>
    /// Move a local file to specified destination path
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation
    /// </remarks>
    /// <param name="sourcePath">Source file path</param>
    /// <param name="destPath">Destination file path</param>
    /// <returns>Operation result</returns>
    public bool MoveFile(string sourcePath, string destPath)
    {
        return MoveFileCore(sourcePath, destPath);
    }

    /// <summary>
    /// Deletes a file specified by path if exists
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation
    /// </remarks>
    /// <param name="filePath">Path of the file to be delete</param>
    /// <returns>Operation result</returns>
    public bool DeleteFile(string filePath)
    {
        return DeleteFileCore(filePath);
    }

    /// <summary>
    /// Ensures the given folder exists, creating it if needed
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation
    /// </remarks>
    /// <param name="directoryPath">Directory path to verify and/or create</param>
    /// <returns>Operation result</returns>
    public bool EnsureFolder(string directoryPath)
    {
        return EnsureDirectoryCore(directoryPath);
    }

    /// <summary>
    /// Deletes a directory at specified path
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation.
    /// </remarks>
    /// <remarks>
    /// The method will return true if the directory is deleted or does not exist and false otherwise.
    /// </remarks>
    /// <param name="directoryPath">Path of the directory to delete</param>
    /// <param name="recursive">Flag for recursive delete (i.e allow subdirectories to be deleted or not)</param>
    /// <returns>Operation result</returns>
    public bool DeleteDirectory(string directoryPath, bool recursive)
    {
        return DeleteDirectoryCore(directoryPath, recursive);
    }

    /// <summary>
    /// Gets the size of a file in bytes
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation.
    /// The method will return -1 if the operation produced any error
    /// </remarks>
    /// <param name="filePath">Path of the file to check</param>
    /// <returns>Size of the file in bytes or -1 if the operation produced any error</returns>
    public long GetFileSize(string filePath)
    {
        return GetFileSizeCore(filePath);
    }

    /// <summary>
    /// Gets the last modified datetime of a file
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation.
    /// The method will return DateTime.MinValue if the operation produced any error
    /// </remarks>
    /// <param name="filePath">Path of the file to check</param>
    /// <returns>Last modified datetime of the file or DateTime.MinValue if the operation produced any error</returns>
    public DateTime GetLastWriteTime(string filePath)
    {
        return GetLastWriteTimeCore(filePath);
    }

    /// <summary>
    /// Validate the given file or directory path
    /// </summary>
    /// <param name="path">File/directory path to validate</param>
    /// <returns>Result of the check</returns>
    public bool IsValidPath(string path)
    {
        return IsValidPathCore(path);
    }

    /// <summary>
    /// Builds a valid file name from the given name
    /// </summary>
    /// <param name="name">Input name</param>
    /// <returns>Valid file name</returns>
    public string SanitizeFileName(string name)
    {
        return SanitizeFileNameCore(name);
    }

    /// <summary>
    /// Asynchronously writes binary content to a file with cancellation support
    /// </summary>
    /// <param name="filePath">Path where the file will be written</param>
    /// <param name="content">Bytes to write</param>
    /// <param name="cancellationToken">Cancellation token to abort the operation</param>
    /// <returns>True if write succeeded, false otherwise</returns>
    public async Task<bool> WriteBytesAsync(string filePath, byte[] content, CancellationToken cancellationToken)
    {
        return await WriteBytesCore(filePath, content, cancellationToken);
    }

    /// <summary>
    /// Asynchronously reads all bytes from a file with cancellation support
    /// </summary>
    /// <param name="filePath">Path to the file to read</param>
    /// <param name="cancellationToken">Cancellation token to abort the operation</param>
    /// <returns>File content as bytes</returns>
    public async Task<byte[]> ReadBytesAsync(string filePath, CancellationToken cancellationToken)
    {
        return await ReadBytesCore(filePath, cancellationToken);
    }

    /// <summary>
    /// Ensures the given directory exists, creating it if needed
    /// </summary>
    /// <remarks>
    /// This method does not throw any excpetions, you need to check the result of the operation
    /// </remarks>
    /// <param name="directoryPath">Directory path to verify and/or create</param>
    /// <returns>Operation result</returns>
    public bool EnsureDirectoryExists(string directoryPath)
    {
        // Same core as EnsureFolder; the two methods behave identically.
        return EnsureDirectoryCore(directoryPath);
    }

    /// <summary>
    /// Serializes an object to JSON and saves it to a file
    /// </summary>
    /// <param name="data">Object to serialize</param>
    /// <param name="filePath">Path where the file will be written</param>
    /// <returns>Operation result</returns>
    public bool SaveAsJson(object data, string filePath)
    {
        return WriteJsonFile(data, filePath);
    }

    public T LoadFromJson<T>(string filePath)
    {
        return ReadJsonFile<T>(filePath);
    }

    /// <summary>
    /// Writes text to a file through a temporary file
    /// </summary>
    /// <param name="filePath">Path where the file will be written</param>
    /// <param name="content">Text content to write</param>
    /// <returns>Operation result</returns>
    public bool WriteFileAtomically(string filePath, string content)
    {
        return WriteTextAtomically(filePath, content);
    }

    /// <summary>
    /// Writes bytes to a file through a temporary file
    /// </summary>
    /// <param name="filePath">Path where the file will be written</param>
    /// <param name="content">Bytes to write</param>
    /// <returns>Operation result</returns>
    public bool WriteFileAtomically(string filePath, byte[] content)
    {
        return WriteBytesAtomically(filePath, content);
    }

    internal bool CheckFileLocked(FileInfo file)
    {
        FileStream stream = null;
        bool isLocked;

        try
        {
            // A missing file counts as not locked.
            if (!file.Exists)
            {
                _logger.Debug("File not found: " + file.FullName);
                return false;
            }

            try
            {
                // FileShare.None fails if any other process holds the file open in any mode, so an
                // IOException here means another handle exists, not that the content is
                // unreadable.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
                _logger.Debug("File is not locked: " + file.FullName);
                isLocked = false;
            }
            catch (IOException)
            {
                _logger.Debug("File is locked: " + file.FullName);
                isLocked = true;
            }
            finally
            {
                // The probe stream is closed at once, so the check itself does not keep the file
                // locked.
                if (stream != null)
                    stream.Close();
            }
        }
        catch (Exception ex)
        {
            // Any other failure, such as missing permissions, also returns true.
            _logger.Error("Error checking lock of file " + file.FullName, ex);
            isLocked = true;
        }

        return isLocked;
    }

    /// <summary>
    /// Reads a CSV file and converts it into a DataTable, using the first line as column headers.
    /// </summary>
    internal DataTable ReadCsvTable(string filePath)
    {
        DataTable dataTable = new DataTable();

        try
        {
            _logger.Debug($"Starting to convert CSV to DataTable: {filePath}");

            if (!File.Exists(filePath))
            {
                _logger.Warning($"CSV file does not exist: {filePath}");
                return dataTable;
            }

            using (StreamReader reader = new StreamReader(filePath))
            {
                string headerLine = reader.ReadLine();
                // A missing or empty first line returns a table with no columns, the same result
                // as a missing file or a read error.
                if (string.IsNullOrEmpty(headerLine))
                {
                    _logger.Warning($"CSV file is empty: {filePath}");
                    return dataTable;
                }

                // The header line is split on every comma without the quote rule used for data
                // lines, so the column count is the raw comma count of the first line plus one. A
                // duplicate header name makes Columns.Add throw, and the catch then returns the
                // table with only the columns added so far.
                string[] headers = headerLine.Split(',');
                foreach (string header in headers)
                {
                    dataTable.Columns.Add(header.Trim());
                }

                // Blank lines are skipped rather than added as empty rows.
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Splits only on commas followed by an even number of double quotes up to
                        // the end of the line, that is, commas outside quoted fields. Example:
                        // a,"b,c",d gives three values a, "b,c" and d, and the trims below turn
                        // the middle one into b,c.
                        string[] values = Regex.Split(line, @",(?=(?:[^""]*""[^""]*"")*[^""]*$)");
                        DataRow row = dataTable.NewRow();
                        for (int i = 0; i < headers.Length && i < values.Length; i++)
                        {
                            // Whitespace is trimmed before the quotes, so spaces inside the quotes
                            // survive: a field "x " becomes x followed by a space.
                            row[i] = values[i].Trim().Trim('"');
                        }
                        dataTable.Rows.Add(row);
                    }
                }
            }

            _logger.Debug($"Successfully converted CSV to DataTable with {dataTable.Rows.Count} rows and {dataTable.Columns.Count} columns");
            return dataTable;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error converting CSV to DataTable: {filePath}", ex);
            return dataTable;
        }
    }

    /// <summary>
    /// Asynchronously writes text content to a file
    /// </summary>
    internal async Task<bool> WriteTextCore(string filePath, string content, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug($"Starting async file write to {filePath}");

            // Ensure directory exists
            string directory = Path.GetDirectoryName(filePath);
            // GetDirectoryName gives an empty string for a bare file name and null for a root
            // path, and CreateDirectory throws on both, hence the guard.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // append is false, so an existing file is replaced. Encoding.UTF8 writes a byte order
            // mark at the start of the file.
            using (StreamWriter writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8))
            {
                await writer.WriteAsync(content);
            }

            _logger.Debug($"Successfully wrote file: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error writing file {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Asynchronously reads all text content from a file
    /// </summary>
    internal async Task<string> ReadTextCore(string filePath, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug($"Starting reading file as string: {filePath}");

            if (!File.Exists(filePath))
            {
                _logger.Warning($"File does not exist: {filePath}");
                // A missing file, an empty file and a read error all return an empty string, so
                // callers cannot tell them apart.
                return string.Empty;
            }

            // Encoding.UTF8 is only the fallback; a byte order mark in the file still selects its
            // own encoding.
            using (StreamReader reader = new StreamReader(filePath, System.Text.Encoding.UTF8))
            {
                string result = await reader.ReadToEndAsync();
                _logger.Debug($"Successfully read file as string: {filePath}");
                return result;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error reading file as string: {filePath}", ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// Copies a file from source to destination path
    /// </summary>
    internal bool CopyFileCore(string sourcePath, string destPath, bool overwrite)
    {
        try
        {
            _logger.Debug($"Starting file copy from {sourcePath} to {destPath}");

            if (!File.Exists(sourcePath))
            {
                _logger.Warning($"Source file does not exist: {sourcePath}");
                return false;
            }

            // Ensure destination directory exists
            string destDir = Path.GetDirectoryName(destPath);
            if (!string.IsNullOrEmpty(destDir) && !Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            // With overwrite false, an existing destination throws IOException, which returns
            // false.
            File.Copy(sourcePath, destPath, overwrite);

            _logger.Debug($"Copied file {sourcePath} to {destPath}");

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error copying file from {sourcePath} to {destPath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Move a local file to specified destination path
    /// </summary>
    internal bool MoveFileCore(string sourcePath, string destPath)
    {
        try
        {
            _logger.Debug($"Starting move file {sourcePath} to {destPath}");

            if (!File.Exists(sourcePath))
            {
                _logger.Warning($"Source file does not exist: {sourcePath}");
                return false;
            }

            string destDirectoryPath = Path.GetDirectoryName(destPath);
            if (!string.IsNullOrEmpty(destDirectoryPath) && !Directory.Exists(destDirectoryPath))
                Directory.CreateDirectory(destDirectoryPath);

            // File.Move without an overwrite flag throws when destPath exists, so an existing
            // target returns false and the source stays in place.
            File.Move(sourcePath, destPath);

            _logger.Debug($"Moved file {sourcePath} to {destPath}");

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error moving file {sourcePath} to {destPath}", ex);
            return false;
        }
    }

    internal bool DeleteFileCore(string filePath)
    {
        try
        {
            _logger.Debug($"Starting delete file {filePath}");

            // A file that is already gone counts as success, so repeated deletes return true.
            if (!File.Exists(filePath))
            {
                _logger.Debug($"File {filePath} already deleted");
                return true;
            }

            File.Delete(filePath);

            _logger.Debug($"File {filePath} deleted successfully");

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error deleting file {filePath}", ex);
            return false;
        }
    }

    internal bool EnsureDirectoryCore(string directoryPath)
    {
        try
        {
            _logger.Debug($"Starting create directory {directoryPath}");

            // Check if exists
            if (Directory.Exists(directoryPath))
            {
                _logger.Debug($"Directory {directoryPath} already exists");
                return true;
            }

            // Create directory on disk
            Directory.CreateDirectory(directoryPath);

            _logger.Debug($"Directory {directoryPath} created successfully");

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error creating directory {directoryPath}", ex);
            return false;
        }
    }

    internal bool DeleteDirectoryCore(string directoryPath, bool recursive)
    {
        try
        {
            _logger.Debug($"Starting deleting directory {directoryPath} (recursive: {recursive})");

            if (!Directory.Exists(directoryPath))
            {
                _logger.Debug($"Directory {directoryPath} not exists");
                return true;
            }

            // With recursive false, a non-empty directory throws IOException and returns false. A
            // missing directory returns true.
            Directory.Delete(directoryPath, recursive);

            _logger.Debug($"Directory {directoryPath} deleted");

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error deleting directory {directoryPath}", ex);
            return false;
        }
    }

    internal long GetFileSizeCore(string filePath)
    {
        try
        {
            if (!File.Exists(filePath))
            {
                _logger.Debug($"File not found: {filePath}");
                // -1 keeps a missing or unreadable file apart from a real zero-length file.
                return -1;
            }

            FileInfo fileInfo = new FileInfo(filePath);
            return fileInfo.Length;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error reading size of file {filePath}", ex);
            return -1;
        }
    }

    internal DateTime GetLastWriteTimeCore(string filePath)
    {
        try
        {
            // File.GetLastWriteTime does not throw for a missing file but returns a fixed
            // placeholder time; this check maps that case to DateTime.MinValue instead. The
            // returned time is local.
            if (!File.Exists(filePath))
            {
                _logger.Debug($"File not found: {filePath}");
                return DateTime.MinValue;
            }

            return File.GetLastWriteTime(filePath);
        }
        catch (Exception ex)
        {
            _logger.Error($"Error reading last modified datetime of file {filePath}", ex);
            return DateTime.MinValue;
        }
    }

    internal bool IsValidPathCore(string path)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;

            // The result is discarded; only whether GetFullPath throws matters. The path does not
            // have to exist.
            Path.GetFullPath(path);

            return true;
        }
        catch
        {
            return false;
        }
    }

    internal string SanitizeFileNameCore(string name)
    {
        try
        {
            // "download" is the fallback for null or blank input and for names left empty after
            // cleaning.
            if (string.IsNullOrWhiteSpace(name))
                return "download";

            string fileName = name;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }

            // Example: with ':' and '?' invalid, "  my:file?.txt. " becomes "  my_file_.txt. ",
            // then "my_file_.txt." after Trim() and "my_file_.txt" after Trim('.'). A name made
            // only of dots ends up empty and falls back to "download".
            fileName = fileName.Trim().Trim('.');

            if (string.IsNullOrWhiteSpace(fileName))
                fileName = "download";

            return fileName;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error sanitizing filename from {name}", ex);
            return "download";
        }
    }

    /// <summary>
    /// Writes binary content to a file asynchronously with cancellation support
    /// </summary>
    internal async Task<bool> WriteBytesCore(string filePath, byte[] content, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug($"Starting async file write to {filePath}");

            // Ensure directory exists
            string directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // FileMode.Create truncates an existing file, FileShare.None keeps others from opening
            // it during the write, and the last argument turns on asynchronous I/O. A null array
            // fails after the file has already been created or truncated, and returns false.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
            {
                // A cancelled write throws, returns false and can leave the file truncated or
                // partly written.
                await fileStream.WriteAsync(content, 0, content.Length, cancellationToken);
            }

            _logger.Debug($"Successfully wrote {content.Length} bytes to file: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error writing file {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Reads file content asynchronously with cancellation support
    /// </summary>
    internal async Task<byte[]> ReadBytesCore(string filePath, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug($"Starting async file read from {filePath}");

            if (!File.Exists(filePath))
            {
                _logger.Warning($"File not found: {filePath}");
                // A missing file, an empty file and a read error all yield an empty array.
                return new byte[0];
            }

            using (FileStream sourceStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            {
                // The buffer is sized from the file length at the moment of opening.
                byte[] buffer = new byte[sourceStream.Length];
                int totalRead = 0;
                int bytesRead;
                while (totalRead < buffer.Length && (bytesRead = await sourceStream.ReadAsync(buffer, totalRead, buffer.Length - totalRead, cancellationToken)) > 0)
                    totalRead += bytesRead;
                if (totalRead < buffer.Length)
                    Array.Resize(ref buffer, totalRead);

                _logger.Debug($"Successfully read {buffer.Length} bytes from file: {filePath}");
                return buffer;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error reading file {filePath}", ex);
            return new byte[0];
        }
    }

    /// <summary>
    /// Deserializes JSON from file to an object
    /// </summary>
    internal T ReadJsonFile<T>(string filePath)
    {
        try
        {
            _logger.Debug($"Starting reading JSON file: {filePath}");

            if (!File.Exists(filePath))
            {
                _logger.Warning($"JSON file does not exist: {filePath}");
                // default(T) is null for reference types and the zero value for value types. A
                // missing file and a parse error give the same result.
                return default(T);
            }

            string json = File.ReadAllText(filePath, System.Text.Encoding.UTF8);
            T result = JsonConvert.DeserializeObject<T>(json);

            _logger.Debug($"Successfully read JSON file: {filePath}");

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error reading JSON file: {filePath}", ex);
            return default(T);
        }
    }

    /// <summary>
    /// Serializes an object to JSON and saves it to a file
    /// </summary>
    internal bool WriteJsonFile(object data, string filePath)
    {
        try
        {
            _logger.Debug($"Starting saving JSON file: {filePath}");

            // Ensure directory exists
            string directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // A null data object serializes to the text null rather than failing.
            string json = JsonConvert.SerializeObject(data, Formatting.Indented);
            File.WriteAllText(filePath, json, System.Text.Encoding.UTF8);

            _logger.Debug($"Successfully saved JSON file: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error saving JSON file: {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Writes text to a temporary file and then moves it over the target file
    /// </summary>
    internal bool WriteTextAtomically(string filePath, string content)
    {
        try
        {
            _logger.Debug($"Starting atomic text write to {filePath}");

            // Ensure directory exists
            string directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // The temporary file sits beside the target, so the Move below is a rename within the
            // same directory. Any leftover .tmp from an earlier run is overwritten here.
            string tempPath = filePath + ".tmp";
            File.WriteAllText(tempPath, content, System.Text.Encoding.UTF8);

            // The content is fully on disk before the old file is touched, so a failure while
            // writing the temporary file leaves the target unchanged. An existing target is swapped
            // in place by File.Replace, so it stays intact if that step fails.
            if (File.Exists(filePath))
                File.Replace(tempPath, filePath, null);
            else
                File.Move(tempPath, filePath);

            _logger.Debug($"Successfully wrote text atomically to {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error writing text atomically to {filePath}", ex);

            // Recomputed because the try block's variable is out of scope here. A cleanup failure
            // is only logged, so the method still returns false and the .tmp file may remain.
            string tempPath = filePath + ".tmp";
            if (File.Exists(tempPath))
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch (Exception cleanupEx)
                {
                    _logger.Warning($"Failed to delete temporary file {tempPath}: {cleanupEx.Message}");
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Writes bytes to a temporary file and then moves it over the target file
    /// </summary>
    internal bool WriteBytesAtomically(string filePath, byte[] content)
    {
        try
        {
            _logger.Debug($"Starting atomic binary write to {filePath}");

            // Ensure directory exists
            string directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Same write-temp-then-move order as WriteTextAtomically, with the same reasons.
            string tempPath = filePath + ".tmp";
            File.WriteAllBytes(tempPath, content);

            if (File.Exists(filePath))
                File.Replace(tempPath, filePath, null);
            else
                File.Move(tempPath, filePath);

            _logger.Debug($"Successfully wrote bytes atomically to {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error writing bytes atomically to {filePath}", ex);

            // As in WriteTextAtomically, cleanup errors are logged and do not change the false
            // result.
            string tempPath = filePath + ".tmp";
            if (File.Exists(tempPath))
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch (Exception cleanupEx)
                {
                    _logger.Warning($"Failed to delete temporary file {tempPath}: {cleanupEx.Message}");
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Checks if a remote URL exists by making a HEAD request
    /// </summary>
    internal bool CheckRemoteUrl(string url)
    {
        try
        {
            _logger.Debug($"Starting to check if remote URL exists: {url}");

            if (string.IsNullOrWhiteSpace(url))
            {
                _logger.Debug($"URL is null or empty");
                return false;
            }

            // WebRequest.Create throws on a malformed URL, which the catch turns into false.
            // Schemes that do not produce an HttpWebRequest, such as file or ftp, return false
            // here.
            HttpWebRequest httpRequest = WebRequest.Create(url) as HttpWebRequest;
            if (httpRequest == null)
            {
                _logger.Debug($"Failed to create HTTP request for URL: {url}");
                return false;
            }

            // HEAD asks for status and headers only, so no body is downloaded.
            httpRequest.Method = "HEAD";

            // GetResponse throws WebException for error statuses such as 404 or 500, so those end
            // in the catch. Redirects are followed by default and only a final 200 counts; other
            // success codes such as 204 return false.
            using (var response = httpRequest.GetResponse() as HttpWebResponse)
            {
                bool exists = response != null && response.StatusCode == HttpStatusCode.OK;
                _logger.Debug($"Remote URL check: {url} (exists={exists}, status={response?.StatusCode})");
                return exists;
            }
        }
        catch (Exception ex)
        {
            // Logged at Debug rather than Error: an unreachable URL is an ordinary false result of
            // this check.
            _logger.Debug($"Remote URL check failed for {url}: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Checks if a remote URL exists
    /// </summary>
    /// <param name="url">URL to check</param>
    /// <returns>True if the URL answers with OK, false otherwise</returns>
    public bool RemoteUrlExists(string url)
    {
        return CheckRemoteUrl(url);
    }
}
