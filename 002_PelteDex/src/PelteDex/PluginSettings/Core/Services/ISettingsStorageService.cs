/*
 * Declares key-based settings storage with load and save calls for objects, strings and booleans,
 * plus Exists and Delete.
 */
namespace PelteDex.PluginSettings.Core.Services
{
    /// <summary>
    /// Interface for settings storage service
    /// </summary>
    public interface ISettingsStorageService
    {
        /// <summary>
        /// T must be a class with a public parameterless constructor.
        /// </summary>
        T Load<T>(string key) where T : class, new();
        void Save<T>(string key, T value) where T : class;
        string LoadValue(string key);
        void SaveValue(string key, string value);
        bool LoadBool(string key, bool defaultValue = false);
        void SaveBool(string key, bool value);
        bool Exists(string key);
        void Delete(string key);
    }
}
