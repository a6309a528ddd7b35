/*
 * Declares storage of browser settings. It keeps a favorite-product name list with add and remove,
 * plus bulk load and save. It also reads and writes raw registry values by path and value name.
 * Getters and setters cover the default system and the local folder.
 */
using System.Collections.Generic;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for reading and storing browser settings
    /// </summary>
    public interface ISettingsService
    {
        List<string> GetFavoriteProducts();
        void SaveFavoriteProduct(string productName);
        void RemoveFavoriteProduct(string productName);
        void LoadSettings();
        void SaveSettings();
        object GetRegistryValue(string path, string valueName);
        void SetRegistryValue(string path, string valueName, object value);
        string GetDefaultSystem();
        void SetDefaultSystem(string system);
        string GetLocalFolder();
        void SetLocalFolder(string path);
    }
}
