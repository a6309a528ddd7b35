using System;
using System.ComponentModel;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for managing offline mode operations in the Product Browser
    /// </summary>
    public interface IOfflineModeService
    {
        /// <summary>
        /// Switches the application between online and offline mode
        /// </summary>
        /// <param name="offlineMode">True to switch to offline mode, false for online mode</param>
        /// <param name="localProducts">Local products collection to use in offline mode</param>
        /// <param name="onlineProducts">Online products collection to use in online mode</param>
        /// <returns>Tuple with the selected products and rootDir</returns>
        (BindingList<ProductNew> products, string rootDir) SwitchOfflineMode(bool offlineMode, BindingList<ProductNew> localProducts, BindingList<ProductNew> onlineProducts);

        
        /// <summary>
        /// Loads local product files from the configured offline directory
        /// </summary>
        /// <param name="rootDir">The root directory containing local product files</param>
        /// <param name="onlineProducts">Online products for icon reference</param>
        /// <param name="isOfflineMode">Whether the application is in offline mode</param>
        /// <returns>Collection of local products</returns>
        BindingList<ProductNew> LoadOfflineContent(string rootDir, BindingList<ProductNew> onlineProducts, bool isOfflineMode);

        /// <summary>
        /// Updates button states based on the current mode
        /// </summary>
        /// <param name="offlineMode">True if in offline mode, false for online mode</param>
        /// <returns>Tuple containing offline button enabled state and online button enabled state</returns>
        (bool offlineButtonEnabled, bool onlineButtonEnabled) UpdateButtonStates(bool offlineMode);
    }
}
