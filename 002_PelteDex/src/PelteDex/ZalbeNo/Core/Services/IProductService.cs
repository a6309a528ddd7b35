/*
 * Declares product retrieval for update checks. It offers API and Azure PIA loaders with cache and
 * refresh flags, a filter for updatable items, and matching of Revit elements against products.
 * Results come back through ref parameters such as the online Config, a log dictionary and a
 * not-found list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.Revit.DB;
using TelnoBex;
using TelnoBex.Classes;

namespace PelteDex.ZalbeNo.Core.Services
{
    /// <summary>
    /// Interface for loading products and finding updatable items
    /// </summary>
    public interface IProductService
    {
        BindingList<ProductNew> GetProductData(Token token, object products, object config, bool useCache, ref Config onlineConfig, string logMethod);
        BindingList<ProductNew> GetProductsAzurePIA(bool useCache, bool forceRefresh, ref Dictionary<string, string> log);
        BindingList<ProductNew> GetAllUpdatableItems(BindingList<ProductNew> fullListOfProducts);
        BindingList<ProductNew> GetItemsFromAPI(List<Element> securityDevices, BindingList<ProductNew> products, ref List<string> notFoundList);
        List<string> CheckAvailabilityFromAPI(List<Element> securityDevices, BindingList<ProductNew> products);
        void GetProducts(bool useCache, ref BindingList<ProductNew> products, ref Config onlineConfig, ref Dictionary<string, string> log);
        /// <summary>
        /// Shares its name with the returning overload but fills products by ref, with forceRefresh
        /// optional.
        /// </summary>
        void GetProductsAzurePIA(bool useCache, ref BindingList<ProductNew> products, ref Dictionary<string, string> log, bool forceRefresh = false);
    }
}
