/*
 * Serves product lists through IProductService by handing each request to ProductLoader,
 * ProductDownloader or SymbolMatcher. The void overloads hand results back through ref parameters,
 * the others return them. The internal LoadProducts path gathers its own inputs, loads products
 * with a token from API.GetToken, then merges items from the PIA API when the loaded list carries
 * no PIA data.
 */
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using log4net;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using TelnoBex.PIAAPI.API;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;

namespace PelteDex.ZalbeNo.Core.Services
{
    /// <summary>
    /// Service for retrieving and managing product data
    /// </summary>
    public class ProductService : IProductService
    {
        /// <summary>
        /// Unlike LoadProducts, the caller supplies the token and the raw products and config
        /// objects; onlineConfig is by ref so the loader can hand back a config.
        /// </summary>
        public BindingList<ProductNew> GetProductData(Token token, object products, object config, bool useCache, ref Config onlineConfig, string logMethod)
        {
            return ProductLoader.LoadProducts(
                token, products, config, useCache, ref onlineConfig, logMethod);
        }

        /// <summary>
        /// Makes the same ProductDownloader call as FetchProductsAzurePia, but returns the list
        /// instead of assigning a ref parameter.
        /// </summary>
        public BindingList<ProductNew> GetProductsAzurePIA(bool useCache, bool forceRefresh, ref Dictionary<string, string> log)
        {
            return ProductDownloader.LoadProducts(useCache, false, ref log, forceRefresh);
        }

        public BindingList<ProductNew> GetAllUpdatableItems(BindingList<ProductNew> fullListOfProducts)
        {
            return SymbolMatcher.SelectMatchingProducts(fullListOfProducts);
        }

        public void GetProducts(bool useCache, ref BindingList<ProductNew> products, ref Config onlineConfig, ref Dictionary<string, string> log)
        {
            LoadProducts(useCache, ref products, ref onlineConfig, ref log);
        }

        public void GetProductsAzurePIA(bool useCache, ref BindingList<ProductNew> products, ref Dictionary<string, string> log, bool forceRefresh = false)
        {
            FetchProductsAzurePia(useCache, ref products, ref log, forceRefresh);
        }

        internal void LoadProducts(bool useCache, ref BindingList<ProductNew> products, ref Config onlineConfig, ref Dictionary<string, string> log)
        {
            object productsData = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.v);
            object configData = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.w);
            // logMethod holds the declaring type's full name, not the method name, and is null if
            // either lookup yields null.
            var currentMethod = System.Reflection.MethodBase.GetCurrentMethod();
            string logMethod = currentMethod?.DeclaringType?.FullName;
            products = ProductLoader.LoadProducts(API.GetToken(), productsData, configData, useCache, ref onlineConfig, logMethod);
            // Filtering out null Properties first keeps the PIADATA check from throwing; PIA items
            // are fetched only when the list is empty or no product has PIADATA.
            if (products.Count == 0 || products.Where(x => x.Properties != null).FirstOrDefault(x => x.Properties.PIADATA != null) == null)
            {
                List<ItemCompact> itemCompactz = TelnoBex.PIAAPI.PIAAPI.GetItems(ref log);
                HelperFunctions.AddPIADataToProductsList(itemCompactz, ref products);
            }
        }

        internal void FetchProductsAzurePia(bool useCache, ref BindingList<ProductNew> products, ref Dictionary<string, string> log, bool forceRefresh)
        {
            products = ProductDownloader.LoadProducts(useCache, false, ref log, forceRefresh);
        }
    }
}
