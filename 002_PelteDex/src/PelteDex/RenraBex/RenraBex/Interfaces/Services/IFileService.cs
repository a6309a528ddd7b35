using System.Data;
using System.IO;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for file-related operations
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Checks if a file is locked and cannot be accessed
        /// </summary>
        /// <param name="file">File to check</param>
        /// <returns>True if file is locked, false otherwise</returns>
        bool IsFileLocked(FileInfo file);

        /// <summary>
        /// Converts a CSV file to a DataTable
        /// </summary>
        /// <param name="filePath">Path to the CSV file</param>
        /// <returns>DataTable containing the CSV data</returns>
        DataTable ConvertCsvToDataTable(string filePath);

        /// <summary>
        /// Ensures a directory exists, creating it if necessary
        /// </summary>
        /// <param name="path">Directory path to check/create</param>
        /// <returns>True if directory exists or was created successfully</returns>
        bool EnsureDirectoryExists(string path);

        /// <summary>
        /// Serializes an object to a JSON file
        /// </summary>
        /// <param name="obj">Object to serialize</param>
        /// <param name="filePath">Path to save the JSON file</param>
        /// <returns>True if serialization succeeded, false otherwise</returns>
        bool SaveAsJson(object obj, string filePath);

        /// <summary>
        /// Deserializes a JSON file to an object
        /// </summary>
        /// <typeparam name="T">Type to deserialize to</typeparam>
        /// <param name="filePath">Path to the JSON file</param>
        /// <returns>Deserialized object</returns>
        T LoadFromJson<T>(string filePath);

        /// <summary>
        /// Writes text to a file in a safe way that handles locking issues
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <param name="content">Content to write</param>
        /// <returns>True if write succeeded, false otherwise</returns>
        bool WriteFileAtomically(string filePath, string content);

        /// <summary>
        /// Writes binary data to a file in a safe way that handles locking issues
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <param name="content">Binary content to write</param>
        /// <returns>True if write succeeded, false otherwise</returns>
        bool WriteFileAtomically(string filePath, byte[] content);
        
        /// <summary>
        /// Checks if a remote URL resource exists
        /// </summary>
        /// <param name="url">URL to check</param>
        /// <returns>True if resource exists</returns>
        bool RemoteUrlExists(string url);
    }
}
