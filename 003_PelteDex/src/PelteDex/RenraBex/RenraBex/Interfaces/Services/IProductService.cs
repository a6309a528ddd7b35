using System.Collections.Generic;
using System.ComponentModel;
using TelnoBex;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Product management service
    /// </summary>
    internal interface IProductService
    {
        /// <summary>
        /// Gets or sets the products collection
        /// </summary>
        BindingList<ProductNew> Products { get; set; }

        /// <summary>
        /// Initializes the product collection with data
        /// </summary>
        /// <returns>BindingList containing initial product data</returns>
        BindingList<ProductNew> InitializeProducts();

        /// <summary>
        /// Loads products from API or cache
        /// </summary>
        /// <param name="config">Configuration object</param>
        /// <param name="subscriptions">Optional subscriptions</param>
        /// <returns>BindingList containing loaded products</returns>
        BindingList<ProductNew> LoadProductsFromApiOrCache(Config config, object subscriptions = null);

        /// <summary>
        /// Loads products from Azure PIA
        /// </summary>
        /// <param name="useRedisCache">Whether to use Redis cache</param>
        /// <param name="onlyLoadableFamilies">Whether to load only loadable families</param>
        /// <param name="dictOut">Dictionary for diagnostic output</param>
        /// <returns>BindingList containing products from PIA</returns>
        BindingList<ProductNew> LoadProductsFromAzurePIA(bool useRedisCache, bool onlyLoadableFamilies, ref Dictionary<string, string> dictOut);

        /// <summary>
        /// Enriches products with PIA data
        /// </summary>
        /// <param name="products">List of products to enrich</param>
        /// <param name="dictOut">Dictionary for diagnostic output</param>
        void EnrichProductsWithPiaData(ref List<ProductNew> products, ref Dictionary<string, string> dictOut);

        /// <summary>
        /// Gets all products from the collection
        /// </summary>
        /// <returns>List of all products</returns>
        List<ProductNew> GetAllProductsWithSystemFilter();

        /// <summary>
        /// Gets a specific product by its ID
        /// </summary>
        /// <param name="productId">The product ID to search for</param>
        /// <returns>The product with the specified ID, or null if not found</returns>
        ProductNew GetProductById(long productId);

        /// <summary>
        /// Removes a product from the collection by its ID
        /// </summary>
        /// <param name="collection">The product collection</param>
        /// <param name="productId">The product ID to remove</param>
        void RemoveProductById(BindingList<ProductNew> collection, long productId);

        /// <summary>
        /// Gets the product URL from backup
        /// </summary>
        /// <param name="product">The product to get URL for</param>
        /// <returns>The product URL string</returns>
        string GetProductUrlFromBackup(ProductNew product);

        /// <summary>
        /// Switches offline mode for data store
        /// </summary>
        /// <param name="offlineMode">Whether to enable offline mode</param>
        void SwitchOfflineMode(bool offlineMode);

        /// <summary>
        /// Reconfigures data sources for updates
        /// </summary>
        void ReconfigureDataSources();

        // Favorite management

        /// <summary>
        /// Adds a product to the favorites list
        /// </summary>
        /// <param name="product">The product to add to favorites</param>
        void AddProductToFavorites(ProductNew product);

        /// <summary>
        /// Removes a product from the favorites list
        /// </summary>
        /// <param name="product">The product to remove from favorites</param>
        void RemoveProductFromFavorites(ProductNew product);

        /// <summary>
        /// Toggles the favorite state of a product
        /// </summary>
        /// <param name="product">The product to toggle favorite state for</param>
        void ToggleProductFavorite(ProductNew product);

        /// <summary>
        /// Synchronizes favorite states between Products collection and local database
        /// </summary>
        void SyncFavoriteStates();

        /// <summary>
        /// Displays suggested updates for a product
        /// </summary>
        /// <param name="productInFocus">The product to show updates for</param>
        void DisplaySuggestedUpdate(ProductNew productInFocus);

        /// <summary>
        /// Adds resolution descriptions to a collection
        /// </summary>
        /// <param name="resCollection">The resolution collection to update</param>
        void AddResolutionDescriptions(ref List<string> resCollection);
    }
}
