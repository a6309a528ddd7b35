/*
 * Declares product loading and management for the browser. It offers a settable Products list and
 * loaders that build BindingLists from an API, a cache or Azure PIA data. It also covers lookup
 * and removal by numeric id, favorite handling, offline switching and data-source reconfiguration.
 * Several methods take a log dictionary or a list by ref, so implementations can replace or extend
 * the caller's instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for loading and managing products
    /// </summary>
    public interface IProductService
    {
        BindingList<ProductNew> Products { get; set; }
        BindingList<ProductNew> InitializeProducts();
        BindingList<ProductNew> LoadProductsFromApiOrCache(Config config, object products = null);
        BindingList<ProductNew> LoadProductsFromAzurePIA(bool useCache, bool onlyLoadableFamilies, ref Dictionary<string, string> log);
        void EnrichProductsWithPiaData(ref List<ProductNew> products, ref Dictionary<string, string> log);
        List<ProductNew> GetAllProductsWithSystemFilter();
        ProductNew GetProductById(long id);
        void RemoveProductById(BindingList<ProductNew> products, long id);
        string GetProductUrlFromBackup(ProductNew product);
        void SwitchOfflineMode(bool offlineMode);
        void AddProductToFavorites(ProductNew product);
        void RemoveProductFromFavorites(ProductNew product);
        void ToggleProductFavorite(ProductNew product);
        void SyncFavoriteStates();
        void DisplaySuggestedUpdate(ProductNew preselectedProduct);
        void AddResolutionDescriptions(ref List<string> resolutionsList);
        void ReconfigureDataSources();
    }
}
