namespace PelteDex.PluginSettings.Core.Services
{
    /// <summary>
    /// Service for persistent storage of settings
    /// </summary>
    public interface ISettingsStorageService
    {
        /// <summary>
        /// Loads settings of the specified type
        /// </summary>
        T Load<T>(string key) where T : class, new();

        /// <summary>
        /// Saves settings of the specified type
        /// </summary>
        void Save<T>(string key, T value) where T : class;

        /// <summary>
        /// Loads a string value from settings
        /// </summary>
        string LoadValue(string key);

        /// <summary>
        /// Saves a string value to settings
        /// </summary>
        void SaveValue(string key, string value);

        /// <summary>
        /// Loads a boolean value from settings
        /// </summary>
        bool LoadBool(string key, bool defaultValue = false);

        /// <summary>
        /// Saves a boolean value to settings
        /// </summary>
        void SaveBool(string key, bool value);

        /// <summary>
        /// Checks if a setting key exists
        /// </summary>
        bool Exists(string key);

        /// <summary>
        /// Deletes a setting by key
        /// </summary>
        void Delete(string key);
    }
}
