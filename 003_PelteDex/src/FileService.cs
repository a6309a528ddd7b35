/*
 * Wraps file-system, CSV, JSON and HTTP HEAD operations behind an API that reports failure through
 * return values instead of exceptions. Each public member forwards to an internal Core method that
 * catches exceptions, logs them through the injected logger and returns a sentinel such as false,
 * -1, DateTime.MinValue, an empty string, table or array, or default(T). The logger is the only
 * state the instance holds, so calls share nothing else and need no set order. Write paths first
 * create any missing parent directory. The WriteFileAtomically overloads stage content in a ".tmp"
 * sibling and then swap it over the target.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Utils;

/// <summary>
/// Implementation of IFileService interface for file operations
/// </summary>
internal sealed class FileService : IFileService
{
    /// <summary>
    /// The logger is the only shared state. Most Core methods log progress at Debug and failures at
    /// Error through it, and nothing guards against its calls throwing.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// A null logger is rejected here because every Core method calls the logger without checking
    /// for null. The constructor is internal, so instances can only be created from within the
    /// assembly.
    /// </summary>
    internal FileService(ILogger logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    #region File Operations Implementation

    /// <summary>
    /// This public member and the ones below it only forward to their Core counterparts, which do
    /// the logging and turn errors into sentinel values.
    /// </summary>
    public bool IsFileLocked(FileInfo file)
    {
        return IsFileLockedCore(file);
    }

    public DataTable ConvertCsvToDataTable(string path)
    {
        return ConvertCsvToDataTableCore(path);
    }

    public async Task<bool> WriteTextAsync(string filePath, string content, CancellationToken ct = default)
    {
        return await WriteTextCoreAsync(filePath, content, ct);
    }

    public async Task<string> ReadTextAsync(string filePath, CancellationToken ct = default)
    {
        return await ReadTextCoreAsync(filePath, ct);
    }

    public bool CopyFile(string sourceFilePath, string targetFilePath, bool overwrite)
    {
        return CopyFileCore(sourceFilePath, targetFilePath, overwrite);
    }

    public bool MoveFile(string sourceFilePath, string targetFilePath)
    {
        return MoveFileCore(sourceFilePath, targetFilePath);
    }

    public bool DeleteFile(string filePath)
    {
        return DeleteFileCore(filePath);
    }

    /// <summary>
    /// EnsureFolderExists and EnsureDirectoryExists both route to CreateDirectoryIfMissing, so they
    /// behave the same way.
    /// </summary>
    public bool EnsureFolderExists(string path)
    {
        return CreateDirectoryIfMissing(path);
    }

    public bool DeleteDirectory(string path, bool recursive)
    {
        return DeleteDirectoryCore(path, recursive);
    }

    public long GetFileSize(string filePath)
    {
        return GetFileSizeCore(filePath);
    }

    public DateTime GetLastWriteTime(string filePath)
    {
        return GetLastWriteTimeCore(filePath);
    }

    public bool IsValidPath(string path)
    {
        return IsValidPathCore(path);
    }

    public string SanitizeFileName(string fileName)
    {
        return SanitizeFileNameCore(fileName);
    }

    public async Task<bool> WriteBytesAsync(string filePath, byte[] data, CancellationToken ct = default)
    {
        return await WriteBytesCoreAsync(filePath, data, ct);
    }

    public async Task<byte[]> ReadBytesAsync(string filePath, CancellationToken ct = default)
    {
        return await ReadBytesCoreAsync(filePath, ct);
    }

    public bool EnsureDirectoryExists(string path)
    {
        return CreateDirectoryIfMissing(path);
    }

    #endregion

    #region Serialization Helpers (simple)

    public bool SaveAsJson(object config, string filePath)
    {
        return SaveJsonCore(config, filePath);
    }

    /// <summary>
    /// Both overloads use the same "&lt;filePath&gt;.tmp" staging name, so concurrent text and byte
    /// writes to one target would share the temp file.
    /// </summary>
    public bool WriteFileAtomically(string filePath, string content)
    {
        return WriteTextAtomicallyCore(filePath, content);
    }

    public bool WriteFileAtomically(string filePath, byte[] data)
    {
        return WriteBytesAtomicallyCore(filePath, data);
    }

    #endregion

    #region Internal Implementation Methods

    /// <summary>
    /// Probes for a lock by opening the file with FileShare.None. Any other open handle, even a
    /// read-only one, makes that open fail, so the result reflects every other user of the file,
    /// not only writers.
    /// </summary>
    internal bool IsFileLockedCore(FileInfo file)
    {
        // Declared outside the try so the finally block can close a stream opened by a successful
        // probe. It stays null on the early return and on every failure path.
        FileStream stream = null;
        
        try
        {
            // Kiểm tra file có tồn tại không
            if (!file.Exists)
            {
                _logger.Debug($"File không tồn tại: {file.FullName}");
                // A missing file is reported as not locked, so false alone does not show that the
                // file exists.
                return false;
            }

            // Thử mở file với quyền read để kiểm tra lock
            stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            _logger.Debug($"File có thể mở được: {file.FullName}");
            return false;
        }
        catch (IOException)
        {
            // Nếu không thể mở file, có nghĩa là file bị lock
            _logger.Debug($"File bị lock: {file.FullName}");
            // IOException covers sharing violations, which is the case the probe is meant to
            // detect.
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi kiểm tra lock file {file.FullName}", ex);
            // Any other failure, such as UnauthorizedAccessException, is also reported as locked.
            // A file the process may not read therefore returns true.
            return true; // An toàn hơn là coi như file bị lock
        }
        finally
        {
            stream?.Close();
        }
    }

    internal DataTable ConvertCsvToDataTableCore(string path)
    {
        var dt = new DataTable();
        
        try
        {
            _logger.Debug($"Đang convert CSV file: {path}");
            
            if (!File.Exists(path))
            {
                _logger.Warning($"CSV file không tồn tại: {path}");
                // A missing file, an empty header and an exception all produce a table with no
                // columns or only partial contents. Callers tell these apart from real data only
                // by Columns.Count or Rows.Count.
                return dt;
            }

            using (var sr = new StreamReader(path))
            {
                // Đọc header
                var headerLine = sr.ReadLine();
                if (string.IsNullOrEmpty(headerLine))
                {
                    _logger.Warning($"CSV file không có header: {path}");
                    return dt;
                }

                // Parse column names
                string[] headers = headerLine.Split(',');
                foreach (var header in headers)
                {
                    // DataTable rejects duplicate column names, so a header such as "a,a" throws
                    // here. The catch block then returns the table with only the columns added
                    // before the throw.
                    dt.Columns.Add(header.Trim());
                }

                // Đọc dữ liệu
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    
                    // Blank lines are skipped, so Rows.Count can be lower than the number of data
                    // lines.
                    if (!string.IsNullOrEmpty(line))
                    {
                        string[] rows = System.Text.RegularExpressions.Regex.Split(line, ",");
                        var dr = dt.NewRow();
                        // The loop is bounded by both arrays. Extra fields beyond the header count
                        // are dropped, and missing trailing fields stay DBNull. Example: with
                        // three columns, "x,y" fills two cells, and "x,y,z,w" ignores "w".
                        for (int i = 0; i < headers.Length && i < rows.Length; i++)
                        {
                            dr[i] = rows[i].Trim().Trim('"');
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }

            _logger.Debug($"Đã convert xong CSV. Rows: {dt.Rows.Count}, Columns: {dt.Columns.Count}");
            return dt;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi convert CSV file {path}", ex);
            // Rows added before the failure stay in the returned table, so a parse error can yield
            // a partly filled result.
            return dt;
        }
    }

    /// <summary>
    /// Creates the parent directory, then truncates and rewrites the file as UTF-8 with a
    /// byte-order mark. For a bare name such as "a.txt", GetDirectoryName returns an empty string
    /// and the file lands in the current directory. A failure partway can leave a partial file;
    /// WriteTextAtomicallyCore avoids that.
    /// </summary>
    internal async Task<bool> WriteTextCoreAsync(string filePath, string content, CancellationToken ct = default)
    {
        try
        {
            _logger.Debug($"Đang ghi text file: {filePath}");

            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                await writer.WriteAsync(content);
            }

            _logger.Debug($"Đã ghi xong text file: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi ghi text file {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// A missing file, an empty file and a read failure all return string.Empty. The StreamReader
    /// honours a byte-order mark if one is present, otherwise it decodes as UTF-8.
    /// </summary>
    internal async Task<string> ReadTextCoreAsync(string filePath, CancellationToken ct = default)
    {
        try
        {
            _logger.Debug($"Đang đọc text file: {filePath}");

            if (!File.Exists(filePath))
            {
                _logger.Warning($"File không tồn tại: {filePath}");
                return string.Empty;
            }

            using (var reader = new StreamReader(filePath, Encoding.UTF8))
            {
                var content = await reader.ReadToEndAsync();
                _logger.Debug($"Đã đọc xong text file: {filePath}");
                return content;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi đọc text file {filePath}", ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// Missing destination folders are created before copying. With overwrite false, an existing
    /// target makes File.Copy throw, and the method returns false.
    /// </summary>
    internal bool CopyFileCore(string sourceFilePath, string targetFilePath, bool overwrite)
    {
        string destDir = null;
        try
        {
            _logger.Debug($"Đang copy file: {sourceFilePath} -> {targetFilePath}");

            if (!File.Exists(sourceFilePath))
            {
                _logger.Warning($"Source file không tồn tại: {sourceFilePath}");
                return false;
            }

            destDir = Path.GetDirectoryName(targetFilePath);
            if (!string.IsNullOrEmpty(destDir) && !Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            File.Copy(sourceFilePath, targetFilePath, overwrite);
            _logger.Debug($"Đã copy thành công: {sourceFilePath} -> {targetFilePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi copy file {sourceFilePath} -> {targetFilePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// File.Move is called without an overwrite option, so an existing target file causes failure.
    /// The destination directory may already have been created by then.
    /// </summary>
    internal bool MoveFileCore(string sourceFilePath, string targetFilePath)
    {
        string destDir = null;
        try
        {
            _logger.Debug($"Đang move file: {sourceFilePath} -> {targetFilePath}");

            if (!File.Exists(sourceFilePath))
            {
                _logger.Warning($"Source file không tồn tại: {sourceFilePath}");
                return false;
            }

            destDir = Path.GetDirectoryName(targetFilePath);
            if (!string.IsNullOrEmpty(destDir) && !Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            File.Move(sourceFilePath, targetFilePath);
            _logger.Debug($"Đã move thành công: {sourceFilePath} -> {targetFilePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi move file {sourceFilePath} -> {targetFilePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Deleting a file that does not exist counts as success, so repeated calls return true. False
    /// means an existing file could not be removed.
    /// </summary>
    internal bool DeleteFileCore(string filePath)
    {
        try
        {
            _logger.Debug($"Đang xóa file: {filePath}");

            if (!File.Exists(filePath))
            {
                _logger.Debug($"File không tồn tại: {filePath}");
                return true;
            }

            File.Delete(filePath);
            _logger.Debug($"Đã xóa thành công file: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi xóa file {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// A missing directory counts as success. With recursive false, a non-empty directory makes
    /// Directory.Delete throw, and the method returns false.
    /// </summary>
    internal bool DeleteDirectoryCore(string path, bool recursive)
    {
        try
        {
            _logger.Debug($"Đang xóa directory: {path} (recursive: {recursive})");

            if (!Directory.Exists(path))
            {
                _logger.Debug($"Directory không tồn tại: {path}");
                return true;
            }

            Directory.Delete(path, recursive);
            _logger.Debug($"Đã xóa thành công directory: {path}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi xóa directory {path}", ex);
            return false;
        }
    }

    /// <summary>
    /// Directory.CreateDirectory also creates every missing intermediate folder, so a path such as
    /// "a/b/c" works even when "a" is absent.
    /// </summary>
    internal bool CreateDirectoryIfMissing(string path)
    {
        try
        {
            _logger.Debug($"Đang đảm bảo directory tồn tại: {path}");
            
            if (Directory.Exists(path))
            {
                _logger.Debug($"Directory đã tồn tại: {path}");
                return true;
            }

            Directory.CreateDirectory(path);
            _logger.Debug($"Đã tạo thành công directory: {path}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi tạo directory {path}", ex);
            return false;
        }
    }

    /// <summary>
    /// Returns -1 rather than 0 for a missing file or an error, so an existing empty file (0) can
    /// be told apart.
    /// </summary>
    internal long GetFileSizeCore(string filePath)
    {
        try
        {
            if (!File.Exists(filePath))
            {
                _logger.Debug($"File không tồn tại: {filePath}");
                return -1;
            }

            var fileInfo = new FileInfo(filePath);
            return fileInfo.Length;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi lấy kích thước file {filePath}", ex);
            return -1;
        }
    }

    /// <summary>
    /// DateTime.MinValue marks a missing file or an error. Otherwise the time is local time, as
    /// File.GetLastWriteTime returns it.
    /// </summary>
    internal DateTime GetLastWriteTimeCore(string filePath)
    {
        try
        {
            if (!File.Exists(filePath))
            {
                _logger.Debug($"File không tồn tại: {filePath}");
                return DateTime.MinValue;
            }

            return File.GetLastWriteTime(filePath);
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi lấy thời gian modify file {filePath}", ex);
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Checks only syntax, in three stages: not blank, no invalid path characters, and accepted by
    /// Path.GetFullPath. The path does not need to exist, and any exception counts as invalid.
    /// </summary>
    internal bool IsValidPathCore(string path)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            var invalidChars = Path.GetInvalidPathChars();
            if (path.IndexOfAny(invalidChars) >= 0)
                return false;

            Path.GetFullPath(path); // Sẽ throw exception nếu path không hợp lệ
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Replaces each character from Path.GetInvalidFileNameChars with '_', then trims spaces and
    /// dots from the ends. Example on Windows: "a:b?.txt." becomes "a_b_.txt". The invalid set
    /// depends on the platform, and on Unix it is much smaller. Input that ends up empty, such as
    /// "...", becomes "unnamed".
    /// </summary>
    internal string SanitizeFileNameCore(string fileName)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(fileName))
                return "unnamed";

            var invalidChars = Path.GetInvalidFileNameChars();
            foreach (var invalidChar in invalidChars)
            {
                fileName = fileName.Replace(invalidChar, '_');
            }

            // Remove leading/trailing spaces và dots
            fileName = fileName.Trim().Trim('.');
            
            // Đảm bảo không empty
            if (string.IsNullOrWhiteSpace(fileName))
                fileName = "unnamed";

            return fileName;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi sanitize filename: {fileName}", ex);
            return "unnamed";
        }
    }

    /// <summary>
    /// FileMode.Create truncates an existing file or creates a new one. The 4096-byte buffer and
    /// async flag enable overlapped I/O. A null data array throws inside the try, so the method
    /// returns false.
    /// </summary>
    internal async Task<bool> WriteBytesCoreAsync(string filePath, byte[] data, CancellationToken ct = default)
    {
        try
        {
            _logger.Debug($"Đang ghi bytes vào file: {filePath}");

            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
            {
                await fileStream.WriteAsync(data, 0, data.Length, ct);
            }

            _logger.Debug($"Đã ghi xong {data.Length} bytes vào file: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi ghi bytes vào file {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// A missing file and a failure both return an empty array, the same as an empty file.
    /// </summary>
    internal async Task<byte[]> ReadBytesCoreAsync(string filePath, CancellationToken ct = default)
    {
        try
        {
            _logger.Debug($"Đang đọc bytes từ file: {filePath}");

            if (!File.Exists(filePath))
            {
                _logger.Warning($"File không tồn tại: {filePath}");
                return new byte[0];
            }

            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            {
                // The buffer is sized from the length at open time. A file too large for one array
                // throws here and yields an empty array through the catch.
                var buffer = new byte[fileStream.Length];
                int totalRead = 0;
                int bytesRead;
                // ReadAsync may return fewer bytes than requested, so the loop accumulates until
                // the buffer is full or a read returns 0. Example: 10000 bytes might arrive as
                // 4096, 4096 and 1808.
                while (totalRead < buffer.Length && (bytesRead = await fileStream.ReadAsync(buffer, totalRead, buffer.Length - totalRead, ct)) > 0)
                    totalRead += bytesRead;
                // If the file shrank after opening, the loop stops early and the array is trimmed
                // to the bytes actually read. Bytes added after opening are not read.
                if (totalRead < buffer.Length)
                    Array.Resize(ref buffer, totalRead);
                
                _logger.Debug($"Đã đọc xong {buffer.Length} bytes từ file: {filePath}");
                return buffer;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi đọc bytes từ file {filePath}", ex);
            return new byte[0];
        }
    }

    /// <summary>
    /// Serializes with Newtonsoft.Json using indented formatting and writes UTF-8 with a byte-order
    /// mark straight to the target, without the temp-file step. A null config is written as the
    /// JSON literal null.
    /// </summary>
    internal bool SaveJsonCore(object config, string filePath)
    {
        try
        {
            _logger.Debug($"Đang save JSON với Newtonsoft.Json: {filePath}");
            
            // Tạo thư mục nếu chưa tồn tại
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            
            // Serialize và save
            var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.Indented);
            File.WriteAllText(filePath, jsonString, Encoding.UTF8);
            
            _logger.Debug($"Đã save JSON config với Newtonsoft.Json: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi save JSON {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Returns default(T) for a missing file, a parse error or a file containing null. That is null
    /// for reference types and zero values for structs, so these cases look the same to the caller.
    /// </summary>
    internal T LoadJsonCore<T>(string filePath)
    {
        try
        {
            _logger.Debug($"Đang load JSON với Newtonsoft.Json: {filePath}");
            
            if (!File.Exists(filePath))
            {
                _logger.Warning($"File không tồn tại: {filePath}");
                return default(T);
            }

            var jsonString = File.ReadAllText(filePath, Encoding.UTF8);
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonString);
            
            _logger.Debug($"Đã load JSON với Newtonsoft.Json: {filePath}");
            return result;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi load JSON {filePath}", ex);
            return default(T);
        }
    }

    /// <summary>
    /// Writes the full content to "&lt;filePath&gt;.tmp" in the same folder, then swaps it into
    /// place. Readers therefore see either the old file or the complete new one. Example:
    /// "cfg.json" is staged as "cfg.json.tmp". A leftover temp file from an earlier run is simply
    /// overwritten.
    /// </summary>
    internal bool WriteTextAtomicallyCore(string filePath, string content)
    {
        try
        {
            _logger.Debug($"Đang write file atomically với Newtonsoft.Json: {filePath}");

            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            string tempPath = filePath + ".tmp";
            File.WriteAllText(tempPath, content, Encoding.UTF8);

            // An existing target is swapped in place by File.Replace, so it stays intact if that
            // step fails. A missing target is created by renaming the temp file.
            if (File.Exists(filePath)) File.Replace(tempPath, filePath, null);
            else File.Move(tempPath, filePath);

            _logger.Debug($"Atomic JSON write done: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi WriteFileAtomically JSON: {filePath}", ex);
            // Attempt cleanup
            string tempPath = filePath + ".tmp";
            // Cleanup runs only after a failure and is best effort. If the delete also fails, only
            // a warning is logged, and the method still returns false.
            if (File.Exists(tempPath)) 
            {
                try { File.Delete(tempPath); } 
                catch (Exception cleanupEx) { _logger.Warning($"Failed to cleanup temp file: {tempPath} - {cleanupEx.Message}"); }
            }
            return false;
        }
    }

    /// <summary>
    /// Same temp-then-swap scheme as WriteTextAtomicallyCore, using File.WriteAllBytes for the
    /// staging step.
    /// </summary>
    internal bool WriteBytesAtomicallyCore(string filePath, byte[] data)
    {
        try
        {
            _logger.Debug($"Đang write bytes atomically: {filePath}");

            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            string tempPath = filePath + ".tmp";
            File.WriteAllBytes(tempPath, data);

            if (File.Exists(filePath)) File.Replace(tempPath, filePath, null);
            else File.Move(tempPath, filePath);

            _logger.Debug($"Atomic bytes write done: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Lỗi khi WriteFileAtomically bytes: {filePath}", ex);
            // Attempt cleanup
            string tempPath = filePath + ".tmp";
            if (File.Exists(tempPath)) 
            {
                try { File.Delete(tempPath); } 
                catch (Exception cleanupEx) { _logger.Warning($"Failed to cleanup temp file: {tempPath} - {cleanupEx.Message}"); }
            }
            return false;
        }
    }

    /// <summary>
    /// Sends a synchronous HEAD request and returns true only for status 200. HttpWebRequest throws
    /// WebException for 4xx and 5xx responses, and the catch turns that into false. Other 2xx codes
    /// such as 204 also give false. Schemes that do not produce an HttpWebRequest, such as file or
    /// ftp, return false before any request is sent.
    /// </summary>
    internal bool CheckRemoteUrl(string url)
    {
        try
        {
            _logger.Debug($"Đang kiểm tra remote URL tồn tại: {url}");

            if (string.IsNullOrWhiteSpace(url))
            {
                _logger.Debug($"URL rỗng hoặc null");
                return false;
            }

            var request = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            if (request == null)
            {
                _logger.Debug("Không thể tạo HttpWebRequest cho URL");
                return false;
            }

            request.Method = "HEAD"; // Chỉ cần kiểm tra header, không cần download content

            // GetResponse blocks the caller until a response arrives or the request times out.
            using (var response = request.GetResponse() as System.Net.HttpWebResponse)
            {
                var exists = response?.StatusCode == System.Net.HttpStatusCode.OK;
                _logger.Debug($"Remote URL {url} có tồn tại không: {exists}, Status: {response?.StatusCode}");
                return exists;
            }
        }
        catch (Exception ex)
        {
            // Unreachable URLs, malformed URLs and error statuses are all logged at Debug level,
            // not Error, because a missing URL is a normal false result here.
            _logger.Debug($"Remote URL {url} không tồn tại hoặc không thể truy cập: {ex.Message}");
            return false;
        }
    }

    #endregion

    #region Interface Implementation for DRY v25.1

    public bool RemoteUrlExists(string url)
    {
        return CheckRemoteUrl(url);
    }

    #endregion
}
